/*
 * Runs a Unity panel that shows one general's worn equipment in numbered slots beside a scrolling
 * grid of unworn inventory items. It also sends put-on, take-off and quick-wear requests through
 * the equipment proxy. OnEnable builds the grid handlers, the slot objects and the position filter
 * buttons once; after that, SetData and SortEquipmentList lead to RefreshView. RefreshView
 * rebuilds the worn map, the per-position "better item not worn" map and the filtered list, then
 * reloads the grid and slots. The members share selectPostion (0 means no filter, otherwise a slot
 * number), the two showing ids that decide which detail panels stay open, and a pool of grid item
 * objects. Slot numbers start at 1 and are cast directly to EquipmentPostion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

//武将装备
public class GeneralEquipment : MonoBehaviour {

	/// <summary>
	/// Its count, create, return and fill handlers are all assigned in InitGridView and read
	/// equipmentList.
	/// </summary>
	public GridView equipmentGridView;

	/// <summary>
	/// parentItem1 hosts the detail panel for the worn item and parentItem2 the panel for the
	/// inventory item; clicks on either mask close panels through OnMaskClick.
	/// </summary>
	public GameObject parentItem1;
	public GameObject mask1;
	public GameObject parentItem2;
	public GameObject mask2;
	public GameObject selectPositionMask;

	/// <summary>
	/// One slot object is instantiated under each entry, and entry i-1 becomes slot number i in
	/// slots.
	/// </summary>
	public List<GameObject> parentSlots;

	/// <summary>
	/// Button i in these lists stands for position i+1.
	/// </summary>
	public List<UISprite> positionShow;
	public List<UISprite> positionShowBG;


    /// <summary>
    /// Keyed from 1 upward; the loops over it stop at the first locked slot, so no slot after it is
    /// refreshed.
    /// </summary>
    public Dictionary<int,GeneralEquipmentSlot> slots = new Dictionary<int, GeneralEquipmentSlot>();


	public GameObject equipmentItemTemplate;
	public GameObject equipmentDetailTemplate;

	public GameObject generalEquipmentSlotTemplate;

	/// <summary>
	/// Grid items handed back by the grid wait here deactivated and are reused before any new one
	/// is instantiated.
	/// </summary>
	private Queue<GameObject> mItemPool = new Queue<GameObject>();
	/// <summary>
	/// Both detail panels are created on first use, not in Start.
	/// </summary>
	private EquipmentDetail equipmentWear;
	public EquipmentDetail equipmentOther;

	private List<Equipment> equipmentList = new List<Equipment>();

	/// <summary>
	/// Maps a position to the item this general wears there; the code checks it for null before
	/// every use.
	/// </summary>
	private  Dictionary<EquipmentPostion, Equipment> equipmentWearing;
	/// <summary>
	/// Position to the id of an unworn item that beats what is worn there, or that fills an empty
	/// position.
	/// </summary>
	private Dictionary<EquipmentPostion,string> bestEquipmentNotWear = new Dictionary<EquipmentPostion, string>();

	/// <summary>
	/// 0 means no position filter; any other value is both a slot key and a position number.
	/// </summary>
	private int selectPostion = 0;

	public GameObject btnQuickWear;
	public UILabel labelQuickWear;
	public UILabel noEquipmentTip;

	public Color disableColor;
	public Color enableColor;

	/// <summary>
	/// The grid content uses += so other click handlers on it stay in place, while the other
	/// objects get a single handler each.
	/// </summary>
	void Start () {
		UIEventListener.Get(this.mask1).onClick = OnMaskClick; 
		UIEventListener.Get(this.mask2).onClick = OnMaskClick;
		UIEventListener.Get(this.selectPositionMask).onClick = OnMaskClick;
		UIEventListener.Get(this.equipmentGridView.Content.gameObject).onClick += OnMaskClick;
		UIEventListener.Get (this.btnQuickWear).onClick = OnQuickWearClick;

		this.labelQuickWear.text = DI18n.T ("button.equipment.quick_wear");
		this.noEquipmentTip.text = DI18n.T ("dialog.equipment.none");
	}

	/// <summary>
	/// Stops the one-time setup in OnEnable from running twice, which would instantiate the slots
	/// again and add duplicate keys to slots.
	/// </summary>
	private bool isInited = false;

	/// <summary>
	/// An empty string means the panel is hidden; RefreshView and RefreshEquipmentInfo reopen a
	/// non-empty one with forceUpdate so it shows fresh data.
	/// </summary>
	private string showingWearId = string.Empty;
	private string showingOtherId = string.Empty;

	void OnEnable()
	{
		// Slots must exist before SetSelectPosition(0), because it reads slots[i+1].isLocked to
		// colour the filter buttons.
		if (!this.isInited) {
			InitGridView ();

			InitEquipmentSlot ();

			InitPositionShowFilter ();

			SetSelectPosition (0);

			this.isInited = true;
		} 
		// SetData on an inactive object only stores the general, so the sort and refresh are done
		// here when the panel next appears.
		if(this.mGeneral != null)
		{
			SortEquipmentList ();
		}
	}

	void OnDisable()
	{
		// Closes both panels and clears the filter, so the next opening starts unfiltered.
		HideWearEquipmentDetail ();
		HideOtherEquipmentDetail ();


		SetSelectPosition (0);
	}

	private GeneralProxy.GeneralFinalInfo mGeneralInfo;
	private General mGeneral;
	public void SetData(General general, GeneralProxy.GeneralFinalInfo generalInfo)
	{
		// Choosing the same general again does nothing, which keeps the current filter and any
		// open panels.
		if (this.mGeneral != null && this.mGeneral.id == general.id)
			return;
		this.mGeneral = general;
		this.mGeneralInfo = generalInfo;

		if (!gameObject.activeInHierarchy)
			return;
		this.SetSelectPosition (0);
		this.SortEquipmentList ();
	}

	/// <summary>
	/// Passes the sort keys in this order to the proxy, which sorts its own list; the unfiltered
	/// grid then shows items in the order the proxy gives them.
	/// </summary>
	private void SortEquipmentList()
	{
		List<EquipmentSorting> sortings = new List<EquipmentSorting>();
		sortings.Add(EquipmentSorting.Quality);
		sortings.Add(EquipmentSorting.Star);
		sortings.Add(EquipmentSorting.Level);
		sortings.Add(EquipmentSorting.NewOld);
		sortings.Add (EquipmentSorting.CreatTime);
		App.ProxyMgr.EquipmentProxy.SortEquipmentList (sortings);
		this.RefreshView ();
	}

	/// <summary>
	/// 刷新整个界面
	/// </summary>
	public void RefreshView()
	{
		// Returns early before setup, while hidden, or before any general has been set.
		if (!this.isInited || !gameObject.activeInHierarchy || this.mGeneral == null)
			return;
		
		this.RefreshData ();


		this.equipmentGridView.ReloadData ();

		this.noEquipmentTip.gameObject.SetActive (equipmentList.Count <= 0);

		this.RefreshEquipmentSlot ();

		if (!string.IsNullOrEmpty (this.showingWearId)) {
			ShowWearEquipmentDetail (App.ProxyMgr.EquipmentProxy.GetEquipment (this.showingWearId), true);
		}
		if (!string.IsNullOrEmpty (this.showingOtherId)) {
			ShowOtherEquipmentDetail (App.ProxyMgr.EquipmentProxy.GetEquipment (this.showingOtherId), true);
		}
	}

	/// <summary>
	/// 只刷新武将装备数据
	/// </summary>
	public void RefreshEquipmentInfo()
	{
		// A lighter refresh, used by the lock callbacks: it rebuilds only the inventory list and
		// grid and leaves the worn map, the better-item map and the slots as they are.
		if (!this.isInited)
			return;

		this.RefreshEquipmentList ();

		if (!string.IsNullOrEmpty (this.showingWearId)) {
			ShowWearEquipmentDetail (App.ProxyMgr.EquipmentProxy.GetEquipment (this.showingWearId), true);
		}
		if (!string.IsNullOrEmpty (this.showingOtherId)) {
			ShowOtherEquipmentDetail (App.ProxyMgr.EquipmentProxy.GetEquipment (this.showingOtherId), true);
		}
	}

	//刷新武将的装备信息及所有装备信息
	private void RefreshData()
	{
		// The worn map is read again from the proxy on each refresh and may come back null.
		this.equipmentWearing = App.ProxyMgr.EquipmentProxy.GetEquipmentGeneralWear(mGeneral.id);

		//通过这个方法获取每个位置是否有最优装备没穿
		this.bestEquipmentNotWear.Clear();
		Dictionary<EquipmentPostion, Equipment> bestEquipments = App.ProxyMgr.EquipmentProxy.GetBestEquipmentNotWear ();
		// Walks slot numbers from 1 and stops at the first locked slot; each slot number is cast
		// to a position.
		for (int i = 1; i <= this.slots.Count; i ++) {
			if (slots [i].isLocked) {
				break;
			}
			EquipmentPostion pos = (EquipmentPostion)i;
			if (bestEquipments.ContainsKey (pos)) {
				if (this.equipmentWearing == null || !this.equipmentWearing.ContainsKey (pos)) {
					this.bestEquipmentNotWear.Add (pos, bestEquipments [pos].id);
				} else {
					// Quality decides first, then star, then level. For example, worn quality 3
					// star 2 level 10 against best quality 3 star 2 level 12 is flagged on level,
					// and best 3 star 3 level 1 beats worn 3 star 2 level 50 on star.
					if (bestEquipments [pos].quality > this.equipmentWearing [pos].quality || 
						(bestEquipments[pos].quality == this.equipmentWearing[pos].quality && bestEquipments[pos].star > this.equipmentWearing[pos].star) ||
						(bestEquipments[pos].quality == this.equipmentWearing[pos].quality && bestEquipments[pos].star == this.equipmentWearing[pos].star && bestEquipments[pos].level > this.equipmentWearing[pos].level)
					) {
						this.bestEquipmentNotWear.Add (pos, bestEquipments [pos].id);
					}
				}
			}
		}

		this.equipmentList.Clear();
		//获取背包里的装备信息
		List<Equipment> all;
		// With a filter only that position is listed; either way, items already equipped are left
		// out.
		if (this.selectPostion > 0) {
			all = App.ProxyMgr.EquipmentProxy.FilterByPosition (this.selectPostion);
		} else {
			all = App.ProxyMgr.EquipmentProxy.EquipmentList;
		}
		for (int i = 0; i < all.Count; i ++) {
			if (!all [i].isEquiped) {
				this.equipmentList.Add (all [i]);
			}
		}
	}

	//刷新背包装备显示信息
	private void RefreshEquipmentList()
	{
		this.equipmentList.Clear();
		//获取背包里的装备信息
		List<Equipment> all;
		if (this.selectPostion > 0) {
			all = App.ProxyMgr.EquipmentProxy.FilterByPosition (this.selectPostion);
		} else {
			all = App.ProxyMgr.EquipmentProxy.EquipmentList;
		}
		for (int i = 0; i < all.Count; i ++) {
			if (!all [i].isEquiped) {
				this.equipmentList.Add (all [i]);
			}
		}
		this.noEquipmentTip.gameObject.SetActive (equipmentList.Count <= 0);
		this.equipmentGridView.ReloadData ();
	}

	//初始化gridview
	private void InitGridView()
	{
		equipmentGridView.getItemCountHandler = delegate () {
			return equipmentList.Count;
		};
		// Reuses a pooled object when one exists; only a new instance gets Init(true). The click
		// handler is assigned again each time, so it is never added twice.
		equipmentGridView.getItemHandler = delegate(int row, int col) {
			GameObject g;
			if (mItemPool.Count > 0) {
				g = mItemPool.Dequeue();
			}
			else {
				g = GameObject.Instantiate(equipmentItemTemplate);
				g.GetComponent<EquipmentItem>().Init(true);
			}
			g.SetActive(true);
			UIEventListener.Get(g).onClick = OnItemClicked;
			
			return g;
		};
		equipmentGridView.returnItemHandler = delegate(GameObject go, int row, int col) {
			go.SetActive(false);
			mItemPool.Enqueue(go);
		};
		// The index comes from the row and column, so it matches equipmentList only as long as the
		// list is not changed between ReloadData and this call.
		equipmentGridView.updateItemDataHandler = delegate(GameObject go, int row, int col) {
			go.transform.localScale = new Vector3(0.8f,0.8f,1f);
			
			int index = equipmentGridView.RowColToIndex(row, col);
			
			EquipmentItem eq = go.GetComponent<EquipmentItem>();
			
			eq.SetData(equipmentList[index],false);

			// Highlights the item whose detail is open in the right-hand panel.
			if (this.showingOtherId == this.equipmentList [index].id) {
				eq.IsHighlighted = true;
			} else {
				eq.IsHighlighted = false;
			}
			// Only the one item recorded for its position gets the notify mark; other unworn items
			// for that same position do not.
			if (this.bestEquipmentNotWear.ContainsKey (this.equipmentList [index].position) &&
			    this.bestEquipmentNotWear [this.equipmentList [index].position] == this.equipmentList [index].id) {
				eq.HasNotify = true;
			} else {
				eq.HasNotify = false;
			}

			eq.IsNew = App.ProxyMgr.EquipmentProxy.IsNewEquipment (this.equipmentList [index].id);

			// In the first-time guide, the first item of a filtered list becomes the target for
			// the select-button step.
			if (index == 0 && this.selectPostion != 0 && AppEnv.IsTriggerFTE) {
				FTEMask.AddTrigger ("EquipmentSelectButton", go);
			}
		};
	}

	//某一个装备被点中
	private void OnItemClicked (GameObject go)
	{
		// Clears the new flag, opens the item's detail, and opens the worn item of the same
		// position beside it for comparison. The reload redraws the highlight and new marks.
		EquipmentItem eq = go.GetComponent<EquipmentItem> ();

		App.ProxyMgr.EquipmentProxy.UncheckNewFlag (eq.Equipment.id);

		ShowOtherEquipmentDetail (eq.Equipment);

		EquipmentPostion pos = eq.Equipment.position;
		if (this.equipmentWearing != null && this.equipmentWearing.ContainsKey (pos)) {
			ShowWearEquipmentDetail (this.equipmentWearing [pos]);
		} else {
			HideWearEquipmentDetail ();
		}

		this.equipmentGridView.ReloadData ();
	}

	//初始化装备槽
	private void InitEquipmentSlot()
	{
		// Slot numbers run from 1 to parentSlots.Count; a number that is not an EquipmentPostion
		// value gets the lock display.
		for(int i = 1; i <= this.parentSlots.Count; ++ i) {
			GameObject slot = GameObject.Instantiate(this.generalEquipmentSlotTemplate);
			Utils.AddChildAndReset(parentSlots[i-1], slot, true);
			Utils.SetActive(slot, true);
			UIEventListener.Get(slot).onClick = OnSlotClick;

			GeneralEquipmentSlot Generalslot = slot.GetComponent<GeneralEquipmentSlot>();
			Generalslot.Init();

			if (Enum.IsDefined (typeof(EquipmentPostion), i)) {
				Generalslot.ShowNullStatue (i, false);
			} else {
				Generalslot.ShowLockstate();
			}

			this.slots.Add(i, Generalslot);

		}
	}

	//刷新装备槽
	private void RefreshEquipmentSlot()
	{
		// Looks up worn items by the slot's own position, but passes the slot number i to
		// ShowNullStatue.
		for (int i = 1; i <= this.slots.Count; ++i) {
			int position = slots [i].GetPosition ();

			if (this.slots [i].isLocked) {
				break;
			}

			if (this.equipmentWearing != null && this.equipmentWearing.ContainsKey ((EquipmentPostion)position)) {
				this.slots [i].SetData (this.equipmentWearing [(EquipmentPostion)position]);
			} else {
				this.slots [i].ShowNullStatue (i, this.bestEquipmentNotWear.ContainsKey ((EquipmentPostion)position));
			}
		}
	}

	//点了某个装备槽
	public void OnSlotClick (GameObject go)
	{
		// A slot whose position is not a defined EquipmentPostion only shows the "not open" toast.
		GeneralEquipmentSlot eqslot = go.GetComponent<GeneralEquipmentSlot>();
		if (!Enum.IsDefined (typeof(EquipmentPostion), eqslot.GetPosition ())) {
			App.GUIMgr.ShowTextToaster(DI18n.T("popup.equipment.not_open"), -1f, false);
			return;
		}
		int currIndex = eqslot.GetPosition();

		List<Equipment> temp = new List<Equipment>();
		List<Equipment> all = App.ProxyMgr.EquipmentProxy.FilterByPosition(currIndex);
		
		for(int i = 0; i < all.Count; i++)
		{
			if(!all[i].isEquiped)
			{
				temp.Add(all[i]);
			}
		}
		
		// When nothing unworn fits and the slot is empty, a toast is shown and the current list
		// and selection stay unchanged.
		if(temp.Count <= 0 && eqslot.mEquipment == null)
		{
			App.GUIMgr.ShowTextToaster(DI18n.T("popup.equipment.none"), -1f, false);
			return;
		}

		// Replaces the grid list with this position's unworn items. The worn detail opens for the
		// slot's item, and the grid scrolls back to the start.
		this.equipmentList = temp;

		if (eqslot.mEquipment != null) {
			ShowWearEquipmentDetail (eqslot.mEquipment);
		} else {
			HideWearEquipmentDetail ();
		}

		this.noEquipmentTip.gameObject.SetActive (equipmentList.Count <= 0);

		this.SetSelectPosition (eqslot.GetPosition ());
		this.equipmentGridView.ReloadData ();
		this.equipmentGridView.ResetPosition ();
	}

	//在左边显示武将装备详情（已穿戴的装备）
	private void ShowWearEquipmentDetail(Equipment equipment, bool forceUpdate = false)
	{
		// Skips work when the same item is already shown, unless forceUpdate asks for a redraw
		// with new data.
		if (!forceUpdate && this.showingWearId == equipment.id) {
			return;
		}
		this.showingWearId = equipment.id;
		// Created once; its take-off, smelt and lock buttons call back into this panel, and a lock
		// change triggers RefreshEquipmentInfo.
		if(this.equipmentWear == null) 
		{
			GameObject g = GameObject.Instantiate(equipmentDetailTemplate);
			Utils.AddChildAndReset(parentItem1, g, true);
			Utils.SetActive(g, true);
			this.equipmentWear = g.GetComponent<EquipmentDetail>();
			this.equipmentWear.CallbackTakeOff = this.PutOffEquipment;
			this.equipmentWear.CallbackSmelt = this.OnSelectSmelt;
            this.equipmentWear.CallbackLock = () =>
                {
                    this.RefreshEquipmentInfo();
                };
			this.equipmentWear.Init();
		}

		Utils.SetActive(this.parentItem1, true);
		// BackGroundType One marks the worn item's panel, and Two marks the inventory item's
		// panel.
		this.equipmentWear.SetData(equipment, EquipmentDetail.ShowType.WithEquipCtrl, EquipmentDetail.BackGroundType.One, 0, false);
	}

	//隐藏武将装备详情（已穿戴的装备）
	private void HideWearEquipmentDetail()
	{
		this.showingWearId = string.Empty;
		Utils.SetActive(this.parentItem1, false);
	}

	//显示武将装备详情（未装备的装备）
	private void ShowOtherEquipmentDetail(Equipment equipment, bool forceUpdate = false)
	{
		if (!forceUpdate && this.showingOtherId == equipment.id) {
			return;
		}
		this.showingOtherId = equipment.id;
		if(this.equipmentOther == null)
		{
			GameObject g = GameObject.Instantiate(equipmentDetailTemplate);
			Utils.AddChildAndReset(parentItem2, g, true);
			Utils.SetActive(g, true);
			this.equipmentOther = g.GetComponent<EquipmentDetail>();
			this.equipmentOther.CallbackPutOn = this.PutOnEquipment;
			this.equipmentOther.CallbackSmelt = this.OnSelectSmelt;
            
            this.equipmentOther.CallbackLock = () =>
                {
                    this.RefreshEquipmentInfo();
                };
			this.equipmentOther.Init();

			// The first-time guide trigger for the put-on button is registered only when this
			// panel is first created.
			if (AppEnv.IsTriggerFTE) {
				FTEMask.AddTrigger ("EquipmentPutonButton", this.equipmentOther.buttonPutOn.gameObject);
			}
		}

		Utils.SetActive(this.parentItem2, true);
		this.equipmentOther.SetData(equipment, EquipmentDetail.ShowType.WithEquipCtrl, EquipmentDetail.BackGroundType.Two, 0, false);
	}


	//隐藏武将装备详情（未装备的装备）
	private void HideOtherEquipmentDetail()
	{
		this.showingOtherId = string.Empty;
		// Reloads the grid so the highlight on the item that was open is cleared.
		this.equipmentGridView.ReloadData ();
		Utils.SetActive(this.parentItem2, false);
	}

	//初始化装备位置选择按钮
	private void InitPositionShowFilter()
	{
		for (int i = 0; i < positionShow.Count; i++)
		{
			// A fresh local for each loop pass gives every button its own position; a C# for-loop
			// variable is shared across passes, so capturing i would give every button the final
			// value.
			int index = i + 1;
			UIEventListener.Get(positionShow[i].gameObject).onClick = delegate(GameObject go) {
				OnPositionShowFilterClick(index);
			};
		}
	}

	//点击了装备位置选择按钮
	private void OnPositionShowFilterClick(int index)
	{
		// Like a slot click, but it closes both panels first and shows the empty tip instead of a
		// toast when nothing fits.
		if (!Enum.IsDefined (typeof(EquipmentPostion), index)) {
			App.GUIMgr.ShowTextToaster (DI18n.T ("popup.equipment.not_open"), -1f, false);
			return;
		}

		HideWearEquipmentDetail ();
		HideOtherEquipmentDetail ();

		List<Equipment> temp = new List<Equipment>();
		List<Equipment> all = App.ProxyMgr.EquipmentProxy.FilterByPosition(index);

		for(int i = 0; i < all.Count; i++)
		{
			if(!all[i].isEquiped)
			{
				temp.Add(all[i]);
			}
		}

		this.equipmentList = temp;
		this.noEquipmentTip.gameObject.SetActive (equipmentList.Count <= 0);
		this.equipmentGridView.ReloadData ();
		this.equipmentGridView.ResetPosition ();

		if (this.selectPostion != 0) {
			this.slots [this.selectPostion].SetSelect (false);
		}
		this.selectPostion = index;
		this.selectPositionMask.SetActive (index != 0);

		for(int i = 0; i < positionShow.Count; i++)
		{
			if(i+1 == this.selectPostion)
			{
                positionShow[i].color = enableColor;
                positionShowBG[i].color = enableColor;
			}
			else
			{
                positionShow[i].color = disableColor;
                positionShowBG[i].color = disableColor;
			}
		}

	}

	//设置推荐的装备位置
	private void SetSelectPosition(int position)
	{
		// Clears the old slot's selection before storing the new position, then selects the new
		// slot; the mask is active only while a position is chosen.
		if (this.selectPostion != 0) {
			this.slots [this.selectPostion].SetSelect (false);
		}
		this.selectPostion = position;
		this.selectPositionMask.SetActive (position != 0);

		if (this.selectPostion != 0) {
			this.slots [this.selectPostion].SetSelect (true);
		}

		//设置左下角的选择框
		if (this.selectPostion == 0) {
			for (int i = 0; i < positionShow.Count; i++) {
				if (this.slots [i + 1].isLocked) {
					this.positionShow [i].color = disableColor;
					this.positionShowBG [i].color = disableColor;
				} else {
                    this.positionShow[i].color = enableColor;
                    this.positionShowBG[i].color = enableColor;
				}
			}
		} else {
			for (int i = 0; i < positionShow.Count; i++) {
				if (i + 1 == this.selectPostion) {
                    this.positionShow[i].color = enableColor;
                    this.positionShowBG[i].color = enableColor;
				} else {
                    this.positionShow[i].color = disableColor;
                    this.positionShowBG[i].color = disableColor;
				}
			}
		}
	}

	//空白处
	public void  OnMaskClick (GameObject go)
	{
		// Closes whichever panels are open; if a filter was set, it also clears it and does a full
		// refresh.
		if (!string.IsNullOrEmpty (this.showingOtherId)) {
			this.HideOtherEquipmentDetail ();
		}

		if(!string.IsNullOrEmpty(this.showingWearId))
		{
			this.HideWearEquipmentDetail ();
		}

		if (this.selectPostion > 0) {
			this.SetSelectPosition (0);
			this.RefreshView ();
		}
	}

	//请求穿戴装备
	private void PutOnEquipment(Equipment eq)
	{
		// Finds the march team that holds this general; changes are allowed only when the general
		// is in no team or the team is idle.
		MarchTeam march = null;
		List<MarchTeam> teams = App.ProxyMgr.MarchTeamProxy.GetAllMarchTeam();

		for (int i = 0; i < teams.Count; i++) {
			MarchTeam team = teams [i];

			for (int j = 0; j < team.generalList.Count; j++) {
				General general = team.generalList [j];

				if (general.id != this.mGeneral.id)
					continue;
				march = teams [i];
				break;
			}

			if (march != null)
				break;
		}

		if (march == null || MarchTeamProxy.IsTeamInIdle(march.status)) {
			// Panels close before the request is sent; the view is refreshed only in the success
			// callback.
			this.HideWearEquipmentDetail ();
			this.HideOtherEquipmentDetail ();

			SocketMgr.SuccessCallback putonSuccess = delegate() {
				this.RefreshView ();
			};
			App.ProxyMgr.EquipmentProxy.RqPutOn (eq.id, this.mGeneral.id, putonSuccess);

			// The sound plays when the request is sent, not when it succeeds.
			App.SoundMgr.Play ("se_equipment_equip", -1, 0);
		} else {
			App.GUIMgr.ShowTextToaster (DI18n.T ("errors.marchteam_can_not_be_edited"));
		}
	}

	//请求脱下装备
	private void PutOffEquipment(Equipment eq)
	{
		// Same team check as putting on; a successful take-off also clears the position filter
		// before the refresh.
		MarchTeam march = null;
		List<MarchTeam> teams = App.ProxyMgr.MarchTeamProxy.GetAllMarchTeam();
	
		for (int i = 0; i < teams.Count; i++) {
			MarchTeam team = teams [i];
	
			for (int j = 0; j < team.generalList.Count; j++) {
				General general = team.generalList [j];
	
				if (general.id != this.mGeneral.id)
					continue;
				march = teams [i];
				break;
			}
	
			if (march != null)
				break;
		}
	
		if (march == null || MarchTeamProxy.IsTeamInIdle(march.status)) {
			this.HideWearEquipmentDetail ();
			this.HideOtherEquipmentDetail ();
	
			SocketMgr.SuccessCallback takeoffSuccess = delegate() {
				if (this.selectPostion > 0) {
					this.SetSelectPosition (0);
				}
				this.RefreshView ();
			};
			App.ProxyMgr.EquipmentProxy.RqPutOff (eq.id, this.mGeneral.id, takeoffSuccess);
		} else {
			App.GUIMgr.ShowTextToaster (DI18n.T ("errors.marchteam_can_not_be_edited"));
		}
	}



	/// <summary>
	/// 选择一个装备去熔炼
	/// </summary>
	/// <param name="equipment">Equipment.</param>
	private void OnSelectSmelt (Equipment equipment)
	{
		// Closes both panels, then closes the event menu; only after that closes does the
		// equipment dialog open, with the source type, the equipment id and the general id.
		this.HideWearEquipmentDetail ();
		this.HideOtherEquipmentDetail ();
		MainChrome.AfterCloseCallback callback = delegate() {
			EquipmentDialog.SourceType equipType = EquipmentDialog.SourceType.FromGeneral;
			Tupple<EquipmentDialog.SourceType, string, string> param = new Tupple<EquipmentDialog.SourceType, string, string>();
			param.Item1 = equipType;
			param.Item2 = equipment.id;
			param.Item3 = this.mGeneral.id;
			App.GUIMgr.OpenDialog (GUIDialogId.Equipment, param, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
		};
		App.GUIMgr.MainChrome.CloseEventMenu (callback);
	}

	/// <summary>
	/// Same team check as putting on, then sends the ids stored in bestEquipmentNotWear in one
	/// request.
	/// </summary>
	public void OnQuickWearClick(GameObject go)
	{
		MarchTeam march = null;
		List<MarchTeam> teams = App.ProxyMgr.MarchTeamProxy.GetAllMarchTeam();
	
		for (int i = 0; i < teams.Count; i++) {
			MarchTeam team = teams [i];
	
			for (int j = 0; j < team.generalList.Count; j++) {
				General general = team.generalList [j];
	
				if (general.id != this.mGeneral.id)
					continue;
				march = teams [i];
				break;
			}
	
			if (march != null)
				break;
		}
	
		if (march == null || MarchTeamProxy.IsTeamInIdle(march.status)) {
			// The better-item map is built in RefreshData, so an empty map means a failure toast
			// and no request.
			if (this.bestEquipmentNotWear.Count <= 0) {
				App.GUIMgr.ShowTextToaster (DI18n.T ("popup.quick_wear.failed"));
				return;
			}
			List<string> quickWears = new List<string> ();

			// Takes positions from 1 upward and stops at the first number that is not an
			// EquipmentPostion value.
			for (int i = 1; i <= this.parentSlots.Count; i++) {
				if (!Enum.IsDefined (typeof(EquipmentPostion), i))
					break;
				if (this.bestEquipmentNotWear.ContainsKey ((EquipmentPostion)i)) {
					quickWears.Add (this.bestEquipmentNotWear [(EquipmentPostion)i]);
				}
			}

			// On success it closes both panels, clears the filter, refreshes, and shows the
			// success toast.
			SocketMgr.SuccessCallback quickWearSuccess = delegate() {
				this.HideWearEquipmentDetail ();
				this.HideOtherEquipmentDetail ();
				this.SetSelectPosition (0);
				this.RefreshView ();

				App.GUIMgr.ShowTextToaster (DI18n.T ("popup.quick_wear.ok"));
			};
			App.ProxyMgr.EquipmentProxy.RqQuickWear (this.mGeneral.id, quickWears, quickWearSuccess);
		} else {
			App.GUIMgr.ShowTextToaster (DI18n.T ("errors.marchteam_can_not_be_edited"));
		}
	}

}
