/*
 * Drag-and-drop contract: takes drag, drop and press input, and accepts handlers typed by
 * DragDropController.
 */
using UnityEngine;

public interface IDraggable
{
    void OnDrag(Vector2 delta);

    void OnDrop(GameObject go);

    void OnPress(bool press);

    bool OnDragStarted(Vector2 delta);

    void SetDragHandler(DragDropController.DragHandler onDragHdl);

    void SetDropHandler(DragDropController.DropHandler onDropHdl);
}
