/*
 * Generic mediator module that, on registration, caches the T component from its own GameObject as
 * View and offers empty virtual open, opened and before-remove hooks.
 */
using UnityEngine;

/// <summary>
/// Mediator样板
/// </summary>
public class Mediator<T> : Module, IMediator where T : Component {

    private T _view;

    public T View {
        get { return _view; }
    }

    public override void OnRegister() {
        _view = gameObject.GetComponent<T>();
    }

    public virtual void OnOpen(object param) {
    }

    public virtual void OnOpened() {
    }

    public virtual void OnBeforeRemove() {
    }

}
