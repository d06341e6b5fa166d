/*
 * Mediator lifecycle hooks: register, open with an untyped parameter, opened, before-remove,
 * remove.
 */
using UnityEngine;

public interface IMediator
{
    void OnRegister();
    void OnOpen(object param);
    void OnOpened();
    void OnBeforeRemove();
    void OnRemove();
}
