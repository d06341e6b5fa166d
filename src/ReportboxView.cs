/*
 * Drives a recycled report list. InitListView installs the ListView callbacks and loads the row
 * template asynchronously. Rows are taken from a pool or cloned, tracked in _activeItems while
 * visible, and returned to the pool when scrolled away. SetData replaces the reports and reloads,
 * but a reload is skipped until the template has loaded. Edit mode lives in curState and
 * prepare2Delete, which row setup reads so that recycled rows show the right tick and layout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using proto_structs;

public class ReportboxView : GUIView {
	public UIButton btnEdit;			
	public UIButton btnDelete;			
	public UIButton btnDeleteAll;		
	public ListView reportList;
    private GameObject _reportItemTemplate;
    public GameObject deleteMenu;
    public UILabel lblNoReports; 
    public UILabel lblEdit;
    public UILabel lblDelete;
    public UILabel lblDeleteAll;
    public Color disableTextColor;
    public Color disableIconColor;

    public UIEventListener.VoidDelegate readHandler;
    public System.Action requestNewReportHandler;
    public UIEventListener.VoidDelegate prepare2deleteHandler;

    public MailboxViewState curState = MailboxViewState.EDIT_OUT;
    public List<MailVo> reports = new List<MailVo>();
    public List<MailVo> prepare2Delete = new List<MailVo>();
    public int itemHeight = 150;

    private List<ReportItem> _activeItems = new List<ReportItem>(); 
    private Queue<GameObject> _pool = new Queue<GameObject>();

    void Start() {
        lblNoReports.text = DI18n.T("dialog.no_reports");
        lblEdit.text = DI18n.T("button.edit");
        lblDelete.text = DI18n.T("button.delete");
        lblDeleteAll.text = DI18n.T("button.delete_all");

        // Subscribed here and removed in OnDestroy, so a destroyed view is not called back.
        GetComponent<GUIAnchor>().sizeChangedHandler += this.OnSizeChanged;
    }   

    void OnDestroy() {
        GetComponent<GUIAnchor>().sizeChangedHandler -= this.OnSizeChanged;
        // Unload assets
        if (_reportItemTemplate != null)
        {
            App.ResMgr.Unload("ReportItemTemplate", typeof(GameObject));
        }
    }

    /// <summary>
    /// Waits one frame before reloading, so the reload runs after this frame's size change.
    /// </summary>
    IEnumerator LateAdjust() {
        yield return null;
        UpdateReportList();
    }

    void OnSizeChanged(Vector2 size) {
        App.TaskMgr.Exec(LateAdjust());
    }

    /// <summary>
    /// Has to run before the list can show rows, because it installs the ListView callbacks and
    /// starts the template load.
    /// </summary>
    public void Init() {
        InitListView();
    }

    public void RefreshActiveItems() {
        foreach (ReportItem item in this._activeItems) {
            item.Refresh();
        }
    }
	
	private void InitListView() {
		reportList.getItemHandler = delegate(int index) {
            GameObject go = null;
            // Pooled rows already carry their click handlers, so handlers are attached only to
            // fresh clones; attaching them again on reuse would fire them twice.
            if (_pool.Count > 0){
                go = _pool.Dequeue();
            }
            else{
                // Cloning uses _reportItemTemplate, which only the async load sets;
                // UpdateReportList does not reload before that.
                go = Object.Instantiate(_reportItemTemplate) as GameObject;
                ReportItem rpItem = go.GetComponent<ReportItem>(); 
                UIEventListener.Get(go).onClick += readHandler;
                UIEventListener.Get(rpItem.tglSelect.gameObject).onClick += prepare2deleteHandler;
            }
			
			ReportItem item = go.GetComponent<ReportItem>(); 
            go.SetActive(true);
            this._activeItems.Add(item);
			return go;
		};
		
		reportList.dragEndFromBottom = delegate() {
			if (this.requestNewReportHandler != null) {
                this.requestNewReportHandler();
            }
		};
		
		// Hidden rows go back to the pool and leave _activeItems, so edit-mode changes reach only
		// the visible rows.
		reportList.returnItemHandler = delegate(GameObject item, int index) {
			item.SetActive(false);
            this._pool.Enqueue(item);
            ReportItem rptItem = item.GetComponent<ReportItem>(); 
            this._activeItems.Remove(rptItem);
		};
		
		reportList.getItemCountHandler = delegate() {
            // A null reports list counts as zero rows.
            return this.reports == null ? 0 : this.reports.Count;
		};
		
		reportList.getItemHeightHandler = delegate(int index) {
            return this.itemHeight;
		};
		
		reportList.updateItemDataHandler = delegate(GameObject item, int index) {
			ReportItem rptItem = item.GetComponent<ReportItem>();
			rptItem.SetData(reports[index]);
            // Outside the EDIT_OUT state a reused row restores its tick from prepare2Delete and
            // switches to the edit layout immediately.
            if (this.curState != MailboxViewState.EDIT_OUT) {
                rptItem.tglSelect.value = this.prepare2Delete.Contains(this.reports[index]);
                rptItem.ChangeToEditImmediately();
            }
            else {
                rptItem.Reset();
            }
		};
		
		App.ResMgr.LoadAsync<GameObject>(this, "ReportItemTemplate",
		    delegate(GameObject obj) {
				this._reportItemTemplate = obj;
                this.UpdateReportList();
		    },
		    delegate(string err) {
		        Debug.LogError("###Load MailItemTemplate failed: " + err);
		    }
	   );
	}
	
	public void UpdateReportList() {
        // Does nothing until both the list and the loaded template exist; the template callback
        // calls this again once loading finishes.
        if (this.reportList == null || this._reportItemTemplate == null) {
            return;
        }
        this.reportList.ReloadData();
	}
    
	/// <summary>
	/// Copies the entries into the existing reports list instead of keeping the caller's list; the
	/// empty-state label shows only for an empty input.
	/// </summary>
	public void SetData(List<MailVo> list) {
        this.lblNoReports.gameObject.SetActive(list.Count == 0);
        this.reports.Clear();
        this.reports.AddRange (list);
        this.UpdateReportList();
	}

    public void UpdateDeleteButton() {
        // Enables Delete when something is selected, copying the icon and text colours from Delete
        // All as the enabled look, and disables it with a greyed icon when the selection empties.
        // The isEnabled checks make repeated calls in the same state do nothing.
        if (this.prepare2Delete.Count > 0 && !this.btnDelete.isEnabled) {
            this.btnDelete.isEnabled = true;
            this.btnDelete.transform.FindChild("icon").GetComponent<UISprite>().color = this.btnDeleteAll.transform.FindChild("icon").GetComponent<UISprite>().color;
            this.btnDelete.transform.FindChild("txt").GetComponent<UILabel>().color = this.btnDeleteAll.transform.FindChild("txt").GetComponent<UILabel>().color;
        }
        else if (this.prepare2Delete.Count == 0 && this.btnDelete.isEnabled) {
            this.btnDelete.isEnabled = false;
            this.btnDelete.transform.FindChild("icon").GetComponent<UISprite>().color = this.disableIconColor;
        }
    }

    /// <summary>
    /// Switches only the visible rows; rows set up later get the edit layout in
    /// updateItemDataHandler when curState is not EDIT_OUT.
    /// </summary>
    public void PlayOpenEditAnim() {
        for (int i = 0; i < _activeItems.Count; i++) {
            this._activeItems[i].ChangeToEdit();
        }
        this.UpdateDeleteButton();
        this.deleteMenu.SetActive(true);
    }

    /// <summary>
    /// Leaves prepare2Delete and curState unchanged.
    /// </summary>
    public void CloseEdit() {
        for (int i = 0; i < _activeItems.Count; i++) {
            this._activeItems[i].Reset();
        }
        this.deleteMenu.SetActive(false);
    }
}
