using UnityEngine;

/// <summary>
/// 드롭 대상
/// </summary>
public abstract class Droppable : MonoBehaviour, IDroppable
{
	/// <summary>
	/// Default does nothing; subclasses override to react when a registered draggable is dropped
	/// here.
	/// </summary>
	public virtual void Dropped(IDraggable go, object param)
	{
	}
}
