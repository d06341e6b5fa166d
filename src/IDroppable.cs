/*
 * Contract for a target that receives a dropped IDraggable plus an untyped parameter.
 */
using UnityEngine;

public interface IDroppable
{
    void Dropped(IDraggable go, object param);
}
