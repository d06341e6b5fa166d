using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 드래그 & 드롭 제어 클래스
/// </summary>
public class DragDropController
{
    /// <summary>
    /// Lock() sets Locking and Drop() only checks for None, so a locked state is never replaced by
    /// drag or drop handling; only Unlock() or Clear() clears it.
    /// </summary>
    public enum DragState
    {
        Dragging, // 드래깅 중임.
        Locking, // 드래깅을 락을 걸 상황인데 그럴수 없는 상황이라서 드래깅을 멈춰야 할 상황임.
        None, // 드래깅 중이 아님.
    }

    public enum DragType
    {
        Generals, // 장수들 드래그 앤 드롭
    }

	public GameObject cursor = null; // 이 커서를 통해 드래그 & 드롭을 결정함.
    public int customCursorDepth = 1500;

    List<IDraggable> _draggableList = new List<IDraggable>();
    List<IDroppable> _droppableList = new List<IDroppable>();

    public DragState dragState = DragState.None;

    public delegate GameObject GetCustomCursorHandler(IDraggable draggable);
    public GetCustomCursorHandler getCustomCursorHandler = null;

    public delegate void DragHandler(IDraggable sender, Vector2 delta, object param);
    public delegate void DropHandler(IDraggable sender, object param);

    public delegate void NotifyDraggedHandler(IDraggable sender, Vector2 delta, object param);
    public delegate void NotifyDroppedHandler(IDraggable sender, IDroppable receiver, object param);
    public delegate void NotifyLockHandler();

    public event NotifyDraggedHandler notifyDraggedHdl = null;
    public event NotifyDroppedHandler notifyDroppedHdl = null;
    public event NotifyLockHandler notifyLockHdl = null;

    /// <summary>
    /// 모든 드래그 & 드롭 대상들을 정리함.
    /// </summary>
    public void Clear()
    {
        // The lists are copied first because RmvDraggable and RmvDroppable remove from the lists
        // being walked.
        var arrDragList = _draggableList.ToArray();
        var arrDropList = _droppableList.ToArray();

        foreach (var item in arrDragList)
        {
            RmvDraggable(item);
        }

        foreach (var item in arrDropList)
        {
            RmvDroppable(item);
        }

        App.GUIMgr.ClearCustomCursor(); // 화면상에서 커서를 지움.
        Unlock();
    }

    /// <summary>
    /// 드래그 & 드롭을 잠굼
    /// </summary>
    public void Lock()
    {
        dragState = DragState.Locking;
    }

    /// <summary>
    /// 드래그 & 드롭을 잠금을 해제함.
    /// </summary>
    public void Unlock()
    {
        dragState = DragState.None;
    }

    /// <summary>
    /// 드래그 가능한 대상을 추가함.
    /// </summary>
    public void AddDraggable(IDraggable draggable)
    {
        _draggableList.Add(draggable);

        draggable.SetDragHandler((sender, delta, param) =>
        {
            // While locked, drag and drop events are swallowed and only the lock notification
            // fires.
            if (dragState == DragState.Locking)
            {
                if (notifyLockHdl != null) 
                    notifyLockHdl();
                return;
            }

            var result = Drag(sender, delta, param);

            // Listeners hear only about the drag that started a drag session and produced a
            // cursor; later drag events during the same session return false.
            if (result == true && notifyDraggedHdl != null)
            {
                notifyDraggedHdl(sender, delta, param);
            }
        });

        draggable.SetDropHandler((sender, param) =>
        {
            if (dragState == DragState.Locking)
            {
                if (notifyLockHdl != null) 
                    notifyLockHdl();
                return;
            }

            if (dragState == DragState.None)
                return;

            var result = Drop(sender, param);

            if (notifyDroppedHdl != null)
            {
                // The drop notification fires even when no target accepted the drop, with a null
                // receiver.
                notifyDroppedHdl(draggable, result, param);
            }
        });
    }

    /// <summary>
    /// 드래그 가능한 대상을 제거함.
    /// </summary>
    public void RmvDraggable(IDraggable draggable)
    {
        _draggableList.Remove(draggable);
        // Handlers are nulled so a removed draggable no longer calls back into this controller.
        draggable.SetDragHandler(null);
        draggable.SetDropHandler(null);
    }
    
    /// <summary>
    /// 드롭 가능한 대상을 등록함.
    /// </summary>
    public void AddDroppable(IDroppable droppable)
    {
        _droppableList.Add(droppable);
    }

    /// <summary>
    /// 드롭 가능한 대상을 제거함.
    /// </summary>
    public void RmvDroppable(IDroppable droppable)
    {
        _droppableList.Remove(droppable);
    }
    
    /// <summary>
    /// 드래그를 시작하고 드래깅을 함.
    /// </summary>
    private bool Drag(IDraggable sender, Vector2 delta, object param)
    {
        // 이미 드래깅 중이면 무시
        if (dragState == DragState.Dragging)
            return false;

		// The state is set before the cursor lookup, so a drag with no cursor still counts as
		// dragging and later drags are ignored until a drop.
		dragState = DragState.Dragging;

        // Custom cursor 가 존재했는지 체크하기 위한 변수
        bool customCursorExists = false;
        
        // 현재 커서를 가져옴. 이동 중인 커서가 자신의 고유 커서가 있는지 먼저 체크하고, 없으면 외부에서 할당해줘야 함.
        var currentCursor = GetCurrentCursor(sender);

        if(currentCursor != null)
        {
            App.GUIMgr.SetCustomCursor(currentCursor);
            customCursorExists = true;
        }

        return customCursorExists;
    }

    /// <summary>
    /// 드롭을 시작함.
    /// </summary>
    private IDroppable Drop(IDraggable sender, object param)
    {
        // 드롭이 불가능한 상황이면 무시
        if (dragState == DragState.None)
            return null;
        
        // Resetting to None here makes a second drop event for the same drag return null, such as
        // OnDrop followed by OnPress release.
        dragState = DragState.None;

        IDroppable receiver = null;

        // 별도의 커서 처리.
        App.GUIMgr.ClearCustomCursor();

        // 마지막에 부딪힌 대상을 제어 개체인지 체크함.
        RaycastHit hit = UICamera.lastHit;

        if (hit.collider != null && UICamera.IsResponsive(hit.collider.gameObject))
        {
            // Droppable 인터페이스를 포함하고 있다면 이벤트를 발생시킴.
            receiver = hit.collider.GetComponentInParent<IDroppable>();
            
            // A component found under the hit collider is used only if it was registered; a null
            // result is never in the list, so it is skipped here.
            if (_droppableList.Contains(receiver))
            {
                receiver.Dropped(sender, param);
                return receiver; // 드롭에 성공 후 종료함.
            }
        }

        return null;
    }
    
    /// <summary>
    /// 현재 커서 프리팹을 가져옴.
    /// </summary>
    private GameObject GetCurrentCursor(IDraggable draggable)
    {
		// 현재 커서 프로퍼티가 존재하면 그걸 반환함.
		if (cursor != null)
		{
			// A cursor set on the controller is used for every draggable; otherwise the handler
			// makes one for each drag.
			return cursor;
		}

		if (getCustomCursorHandler != null)
        {
            var customCursor = getCustomCursorHandler(draggable);

            if (customCursor == null)
            {
                return null;
            }
            
            var pnl = customCursor.GetOrAddComponent<UIPanel>();
            // The panel sorting order puts the dragged cursor above the other UI panels.
            pnl.sortingOrder = 6000;

            return customCursor;
        }

        return null;
    }
}
