/*
 * Forwards NGUI input events to drag and drop handlers that the controller assigns when the object
 * is registered. OnDrag passes through OnDragStarted, which subclasses can override to veto a
 * drag. A drop is reported on either OnDrop or a release in OnPress; the controller ignores a drop
 * when no drag is active, so the second report does nothing.
 */
using UnityEngine;

/// <summary>
/// 개체들을 드래그할 때 사용하는 객체.
/// </summary>
public abstract class Draggable : MonoBehaviour, IDraggable, IDroppable
{
	protected DragDropController.DragHandler _onDragHdl = null;
	protected DragDropController.DropHandler _onDropHdl = null;

	public object dragParam;
	public object dropParam;

	public virtual void OnDrag(Vector2 delta)
	{
		if (OnDragStarted(delta))
		{
			if (_onDragHdl != null) _onDragHdl(this, delta, dragParam);
		}
	}

	public virtual void OnDrop(GameObject go)
	{
		OnDragStopped();
		if (_onDropHdl != null) _onDropHdl(this, dropParam);
	}

    /// <summary>
    /// OnDragStopped runs on both press and release, but only a release reports a drop.
    /// </summary>
    public virtual void OnPress(bool press)
    {
        OnDragStopped();

		if (!press)
		{
			if (_onDropHdl != null) _onDropHdl(this, dropParam);
		}
    }

	public virtual bool OnDragStarted(Vector2 delta)
	{
		return true;
	}

	public virtual void OnDragStopped()
	{
	}

    public void SetDragHandler(DragDropController.DragHandler onDragHdl)
    {
        _onDragHdl = onDragHdl;
    }

    public void SetDropHandler(DragDropController.DropHandler onDropHdl)
    {
        _onDropHdl = onDropHdl;
    }

	public virtual void Dropped(IDraggable go, object param)
	{
	}
}
