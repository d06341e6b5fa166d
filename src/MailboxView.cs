/*
 * Runs the mailbox screen, feeding a list of MailVo records into a recycling ListView and
 * switching rows between normal and edit (delete-selection) form. InitListView hands the list view
 * its callbacks; GetItem and ReturnItem move row objects between a pool queue and _activeItems,
 * and UpdateItemData binds a row to mails[index]. SetData replaces mails and reloads, while
 * curState and prepare2Delete decide how each bound row looks. Size changes from GUIAnchor trigger
 * a reload one frame later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;
/// <summary>
/// Description : 邮箱界面的MonoBehaviour
/// </summary>
public class MailboxView : GUIView {

	public UIButton btnEdit;
    public UIButton btnWrite;
	public UIButton btnDelete;
	public UIButton btnDeleteAll;
    public UIButton btn_collect_all;
	public ListView mailList;
	public UILabel totalMailCount;
    public GameObject tailObj;
    public GameObject deleteMenu;
    public UILabel lblNoMails;
    public UILabel lblEdit;
    public UILabel lblWrite;
    public UILabel lblDelete;
    public UILabel lblDeleteAll;
    public UILabel lbl_collect_all;
    public Color disableTextColor;
    public Color disableIconColor;
    public GameObject itemTemplate;
    /// <summary>
    /// Any value other than EDIT_OUT makes UpdateItemData show bound rows in edit form with their
    /// toggles restored from prepare2Delete.
    /// </summary>
    public MailboxViewState curState = MailboxViewState.EDIT_OUT; 
    public List<MailVo> mails = new List<MailVo>();
    /// <summary>
    /// UpdateDeleteButton enables the delete button only while this list is non-empty, and
    /// UpdateItemData tests membership with Contains against the mails entries.
    /// </summary>
    public List<MailVo> prepare2Delete = new List<MailVo>();

    /// <summary>
    /// GetItemHeight returns this same value for every index, so changing it resizes all rows on
    /// the next reload.
    /// </summary>
    public int itemHeight = 150;    // 初始设置，后面可调整。单位为像素

    public UIEventListener.VoidDelegate bookmarkHandler;
    public UIEventListener.VoidDelegate readHandler;
    public UIEventListener.VoidDelegate prepare2deleteHandler;
    // 滑到底部继续请求新的邮件的事件
    public System.Action requestNewMailsHandler;

    /// <summary>
    /// Unity start时的初始化。
    /// </summary>
	private void Start() {
        lblNoMails.text = DI18n.T("dialog.no_mails");
        lblEdit.text = DI18n.T("button.edit");
        lblWrite.text = DI18n.T("button.mail");
        lblDelete.text = DI18n.T("button.delete");
        lblDeleteAll.text = DI18n.T("button.delete_all");
        lbl_collect_all.text = DI18n.T("button.collect_all_attachment");
        GetComponent<GUIAnchor>().sizeChangedHandler += OnSizeChanged;
	}

    private void OnDestroy() {
        GetComponent<GUIAnchor>().sizeChangedHandler -= OnSizeChanged;
    }

    /// <summary>
    /// yield return null delays the reload by one frame, so it runs after the size change has been
    /// applied rather than during the anchor callback.
    /// </summary>
    private IEnumerator LateAdjust() {
        yield return null;
        if (mailList != null) {
            mailList.ReloadData();
        }
    }

    private void OnSizeChanged(Vector2 size) {
        App.TaskMgr.Exec(LateAdjust());
    }
	
    /// <summary>
    /// 初始化。
    /// </summary>
    public void Init() {
        InitListView();
	}

    /// <summary>
    /// 设置数据。
    /// </summary>
    /// <param name="list"></param>
    public void SetData(List<MailVo> list) {
        // The count label is read from MailProxy rather than from list.Count, so it can show a
        // total larger than the mails currently loaded.
        lblNoMails.gameObject.SetActive(list.Count == 0);
        mails.Clear();
        mails.AddRange(list);

        totalMailCount.text = App.ProxyMgr.MailProxy.TotalMessageCount(MailCategory.MAIL_CATEGORY_MAILS).ToString();
        mailList.ReloadData();
    }

    /// <summary>
    /// 更新可见的Item的数据。
    /// </summary>
    public void RefreshActiveItems() {
        foreach (MailItem item in _activeItems) {
            if (item != null) {
                item.Refresh();
            }
        }
    }

    /// <summary>
    /// 播放打开编辑的动画。
    /// </summary>
    public void PlayOpenEditAnim() {
        // Only rows currently bound are switched here, and curState is not changed by this method;
        // rows bound later follow curState in UpdateItemData.
        for (int i = 0; i < _activeItems.Count; ++i) {
            _activeItems[i].ChangeToEdit();
        }
        UpdateDeleteButton();

        tailObj.SetActive(false);
        deleteMenu.SetActive(true);
    }
    /// <summary>
    /// 关闭编辑。
    /// </summary>
    public void CloseEdit() {
        for(int i=0; i<_activeItems.Count; ++i) {
            _activeItems[i].Reset();
        }

        tailObj.SetActive(true);
        deleteMenu.SetActive(false);
    }

    /// <summary>
    /// 根据是否存在待删除的邮件来更新删除按钮的可用状态。
    /// </summary>
    public void UpdateDeleteButton() {
        // The isEnabled checks make each branch act only on a real change; enabling copies both
        // colours from btnDeleteAll, while disabling sets only the icon colour.
        if (prepare2Delete.Count > 0 && btnDelete.isEnabled == false) {
            btnDelete.isEnabled = true;
            btnDelete.transform.FindChild("icon").GetComponent<UISprite>().color = btnDeleteAll.transform.FindChild("icon").GetComponent<UISprite>().color;
            btnDelete.transform.FindChild("txt").GetComponent<UILabel>().color = btnDeleteAll.transform.FindChild("txt").GetComponent<UILabel>().color;
        } else if (prepare2Delete.Count == 0 && btnDelete.isEnabled == true) {
            btnDelete.isEnabled = false;
            btnDelete.transform.FindChild("icon").GetComponent<UISprite>().color = disableIconColor;
        }
    }

    #region ListView & ListAdapter
    private void InitListView() {
        mailList.dragEndFromBottom = OnDragEndFromBottom;
        mailList.getItemHandler = GetItem;
        mailList.returnItemHandler = ReturnItem;
        mailList.getItemCountHandler = GetItemCount;
        mailList.getItemHeightHandler = GetItemHeight;
        mailList.updateItemDataHandler = UpdateItemData;

        mailList.ReloadData();
    }

    private void OnDragEndFromBottom() {
        if (requestNewMailsHandler != null) {
            requestNewMailsHandler();
        }
    }


    // for ListAdapter
    private Queue<GameObject> _pool = new Queue<GameObject>();
    private List<MailItem> _activeItems = new List<MailItem>();
    private GameObject GetItem(int index) {
        GameObject obj = null;
        // Handlers are attached only when a row is first instantiated, so a pooled row keeps the
        // delegates it got then; += adds the delegate value at that moment, so reassigning
        // readHandler later does not reach existing rows.
        if (_pool.Count > 0) {
            obj = _pool.Dequeue();
        } else {
            obj = GameObject.Instantiate(itemTemplate) as GameObject;
            MailItem item = obj.GetComponent<MailItem>();
            UIEventListener.Get(obj).onClick += this.readHandler;
			UIEventListener.Get(item.tglSelect.gameObject).onClick += prepare2deleteHandler;
        }

        MailItem mailitem = obj.GetComponent<MailItem>();
        obj.SetActive(true);
        // GetItem adds and ReturnItem removes, so _activeItems holds exactly the rows handed out
        // and not yet returned, which is what RefreshActiveItems, PlayOpenEditAnim and CloseEdit
        // iterate.
        _activeItems.Add(mailitem);
        return obj;
    }

    private void ReturnItem(GameObject item, int index) {
        item.SetActive(false);
        _pool.Enqueue(item);

        MailItem cs_item = item.GetComponent<MailItem>();
        _activeItems.Remove(cs_item);
    }

    private int GetItemCount() {
        // mails starts as an empty list; the guard returns 0 only if it has been set to null.
        if (mails != null) {
            return mails.Count;
        }
        return 0;
    }

    private float GetItemHeight(int index) {
        return itemHeight;
    }

    private void UpdateItemData(GameObject item, int index) {
        MailItem mailitem = item.GetComponent<MailItem>();
        mailitem.SetData(mails[index]);
        // The toggle is set explicitly because a recycled row may still carry the selection of the
        // mail it showed before.
        if (curState != MailboxViewState.EDIT_OUT) {
            mailitem.tglSelect.value = prepare2Delete.Contains(mails[index]);
            mailitem.ChangeToEditImmediately();
        } else {
            mailitem.Reset();
        }
    }
    #endregion
}
