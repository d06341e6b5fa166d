using UnityEngine;

/// <summary>
/// 드래그 & 드롭을 처리하는 컨테이너.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class DraggableContainer : Draggable
{

}
