/*
 * Fills the detail panel for one equipment item: icon, name, level, the general wearing it, base
 * and random attributes, smelt progress, special buffs and the action buttons a ShowType allows.
 * Init must run once before SetData, because it creates the equipment icon and wires the buttons.
 * SetData compares the new item with the last one shown to flag level or star gains and can
 * preview a target level or a one-star rise. It lays out attribute rows from a pool shared by both
 * grids, then resizes the panel to fit. Most button clicks pass the current equipment to the
 * owner's callbacks; share opens the chat share dialog and lock sends a lock-state request.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EquipmentDetail : MonoBehaviour
{
	/// <summary>
	/// Panel height with no attribute rows; SetData adds the base-row and special-row heights to
	/// it.
	/// </summary>
	private const float panelHeightWithOutAttr = 520;
	/// <summary>
	/// Height of each base or random attribute row, also the step between their positions.
	/// </summary>
	private const float attrItemHeight = 50f;
	/// <summary>
	/// Gap added above every special buff row.
	/// </summary>
	private const float specialAttrInterval = 20f;
	
	public enum ShowType {
		WithEquipCtrl,
		NoEquipCtrl,
		OnlyLock,
		Share
	}
	public enum BackGroundType {
		One,
		Two
	}

	public UISprite			bg;
	public UILabel 			labelEquipmentName;
	public UILabel 			labelEquipmentLv;
	public UILabel 			labelMaxLv;
	public GameObject		parentEqiupmentItem;
	public GameObject		parentGeneralItem;
	public UILabel 			labelIsEquipped;
	public UILabel 			labelTypeDesc;
	public GameObject		aimLvBG;
	public UILabel			aimLvLabel;
	public GameObject		lvUpArrow;

	public UISprite			spriteLock;

	public GameObject 		gridBaseAttr;

	public UILabel			labelSmeltDegreeDesc;
	public UILabel			labelSmeltDegreeValue;

	public GameObject 		gridSpecialAttr;

	public UIButton			buttonSmelt;
	public UILabel			labelBtnSmelt;
	public UIButton			buttonPutOn;
	public UILabel			labelBtnPutOn;
	public UIButton 		buttonShare;
	public UILabel			labelBtnShare;
	public UIButton			buttonTakeOff;
	public UILabel			labelBtnTakeOff;

	public UIPanel			panel;

	public UIWidget contentCon;
	public UIWidget bgCon;
	public UIWidget baseAttrCon;
	public UIWidget smeltCon;
	public UIWidget specialAttrCon;
	public UIWidget buttonCon;

 	public GameObject 		transSpecialAttrItemTemp;
	public GameObject 		equipmentIconTemp;
	public GameObject 		generalIconTemp;

	private EquipmentItem 	equipmentIcon;
	private GeneralItem		generalItem;
	/// <summary>
	/// Pool of row items indexed by display order. Base and special rows share it, and unused tail
	/// items are hidden, not destroyed.
	/// </summary>
	private List<EquipmentDetailAttrItem>	cacheAttrItems = new List<EquipmentDetailAttrItem>();

	private proto_structs.Equipment currentEquipment;

	/// <summary>
	/// Set by SetData when the same equipment id arrives with a higher level or star than the one
	/// shown before. Base rows receive them as a flag, and the star flag marks newly gained buffs.
	/// </summary>
	private bool isUpgradeLevel = false;
	private bool isUpgradeStar = false;

	private const string bg1 = "equipment_detailbg1";
	private const string bg2 = "equipment_detailbg2";

	private const string lockState = "icon_equipdetail_locked";
	private const string unlockState = "icon_equipdetail_unlock";

	public Action<proto_structs.Equipment> CallbackSmelt;
	public Action<proto_structs.Equipment> CallbackPutOn;
	public Action<proto_structs.Equipment> CallbackTakeOff;
	public Action CallbackLock;

	public void Init()
	{
		GameObject eqIconObj = GameObject.Instantiate(equipmentIconTemp) as GameObject;
		Utils.AddChildAndReset(parentEqiupmentItem, eqIconObj);
		equipmentIcon = eqIconObj.GetComponent<EquipmentItem>();
		// The icon is display only: lock state, long press and toggle are all switched off.
		equipmentIcon.Init (false);
		equipmentIcon.ShowLockState = false;
		eqIconObj.GetComponent<UILongPressButton>().enabled = false;
		eqIconObj.GetComponent<UIToggle>().enabled = false;		

		labelSmeltDegreeDesc.text = DI18n.T("dialog.equipment.melting_level");
		labelBtnSmelt.text = DI18n.T("button.melting");
		labelBtnPutOn.text = DI18n.T("button.wear");
		labelBtnTakeOff.text = DI18n.T("button.take_off");
		labelBtnShare.text = DI18n.T("button.share");
		labelIsEquipped.text = DI18n.T("common.not_equiped");

		UIEventListener.Get(buttonSmelt.gameObject).onClick = OnBtnSmeltClicked;
		UIEventListener.Get(buttonPutOn.gameObject).onClick = OnBtnPutOnClicked;
		UIEventListener.Get(buttonShare.gameObject).onClick = OnBtnShareClicked;
		UIEventListener.Get(buttonTakeOff.gameObject).onClick = OnBtnTakeOffClicked;
		UIEventListener.Get(spriteLock.gameObject).onClick = OnBtnLockClicked;
	}

	public void SetData(proto_structs.Equipment currentEq,  ShowType showType = ShowType.OnlyLock, BackGroundType bgType=BackGroundType.Two, int aimLv = 0, bool mustRiseStar = false)
	{
		if(bgType == BackGroundType.One) {
			bg.spriteName = bg1;
		}else {
			bg.spriteName = bg2;
		}
		// A gain counts only when the previous item has the same id; the first call or a different
		// item clears both flags.
		if(currentEquipment != null
		   && currentEquipment.id == currentEq.id
		   && currentEquipment.level < currentEq.level) {
			isUpgradeLevel = true;
		}else {
			isUpgradeLevel = false;
		}
		if(currentEquipment != null
		   && currentEquipment.id == currentEq.id
		   && currentEquipment.star < currentEq.star) {
			isUpgradeStar = true;
		}else {
			isUpgradeStar = false;
		}
		currentEquipment = currentEq;

		int index = 0;		// 索引持续增加	

		// 根据基础属性算出来的形象以及展示
		EquipmentCacheData currentEQData;
		EquipmentCacheData aimEqData = null;
		// Share builds cache data with GenEquipmentCacheData; other modes fetch it with
		// GetEquipmentCacheData.
		if(showType == ShowType.Share) {
			currentEQData = App.ProxyMgr.EquipmentProxy.GenEquipmentCacheData(currentEq);
		}else {
			currentEQData = App.ProxyMgr.EquipmentProxy.GetEquipmentCacheData(currentEq);
		}

		// For a preview, currentEq is briefly set to the target level and, with mustRiseStar, one
		// star higher capped at 10, then used to build aimEqData. It is put back, level from
		// currentEQData.level and star from the saved copy, before anything else reads it.
		if(aimLv > currentEq.level || mustRiseStar) {
			int backUpStar = currentEq.star;

			currentEq.level = aimLv;
			if(mustRiseStar) {
				currentEq.star = Math.Min(currentEq.star + 1, 10);
			}
			aimEqData = App.ProxyMgr.EquipmentProxy.GenEquipmentCacheData(currentEq);
			currentEq.level = currentEQData.level;
			if(mustRiseStar) {
				currentEq.star = backUpStar;
			}
		}

		equipmentIcon.SetData(currentEq);
		if(string.IsNullOrEmpty(currentEQData.prefixKey)) {
			labelEquipmentName.text = Utils.GetQualityColorString( currentEq.quality ) + DI18n.T(currentEQData.nameKey);
		}else{
			labelEquipmentName.text = Utils.GetQualityColorString( currentEq.quality ) + DI18n.T(currentEQData.prefixKey) + " " + DI18n.T(currentEQData.nameKey);
		}

		// With a target level the target label shows; otherwise the arrow shows only for a level
		// gain since the last call.
		if(aimLv > currentEq.level) {
			aimLvBG.SetActive(true);
			lvUpArrow.SetActive(false);
			labelEquipmentLv.text = "Lv " + currentEq.level.ToString();
			aimLvLabel.text = aimLv.ToString ();
		}else {
			aimLvBG.SetActive(false);
			labelEquipmentLv.text = "Lv " + currentEq.level.ToString();
			lvUpArrow.SetActive(isUpgradeLevel);
		}

		if(showType == ShowType.Share) {	// 等级分享不展现满级信息
			labelMaxLv.gameObject.SetActive(false);
		}else {
			labelMaxLv.gameObject.SetActive(true);
			labelMaxLv.text = "Max " + App.ProxyMgr.EquipmentProxy.GetLimitedLevel().ToString();
		}

		if(showType == ShowType.Share) {
			Utils.SetActive(labelIsEquipped.gameObject, false);
			Utils.SetActive(parentGeneralItem, false);
		}else if(!currentEq.isEquiped) {
			Utils.SetActive(labelIsEquipped.gameObject, true);
			Utils.SetActive(parentGeneralItem, false);
		}else {
			Utils.SetActive(labelIsEquipped.gameObject, false);
			Utils.SetActive(parentGeneralItem, true);
			if(generalItem == null) {
				GameObject giObj = GameObject.Instantiate(generalIconTemp) as GameObject;
				Utils.AddChildAndReset(parentGeneralItem, giObj);
				generalItem = giObj.GetComponent<GeneralItem>();
			}

			// The wearer is found through equipedOn. Its team number is position plus 1, so 0
			// means it belongs to no march team.
			proto_structs.General g = App.ProxyMgr.GeneralProxy.GetGeneral(currentEq.equipedOn);
			GeneralProxy.GeneralFinalInfo generalFinalInfo = App.ProxyMgr.GeneralProxy.GetGeneralFinalInfo(g.name);
			uint belongMarchTeamNum = 0;
			// 寻找武将所归属队列
			List<proto_structs.MarchTeam> teamArr = App.ProxyMgr.MarchTeamProxy.GetAllMarchTeam();
			for(int i = 0; i < teamArr.Count; ++i) {
				proto_structs.MarchTeam team = teamArr[i];

				for(int j = 0; j < team.generalList.Count; ++j) {
					proto_structs.General teamG = team.generalList[j];
					if(teamG.id == g.id) {
						belongMarchTeamNum = team.position + 1;
						// Setting i to the count ends the outer loop once the general is found.
						i = teamArr.Count;
						break;
					}
				}
			}

			generalItem.SetData(g, generalFinalInfo, belongMarchTeamNum);			
		}

		labelTypeDesc.text = DI18n.T("common.equipment." + currentEq.position.ToString().ToLower());
		spriteLock.spriteName = currentEq.isLock ? lockState: unlockState;

		//attr部分
		if(aimEqData != null) {
			// index runs through base, random and special rows in order, so each row takes the
			// next pooled item.
			AddBaseAttrItem(index++, currentEQData.basePropertie.type, currentEQData.basePropertie.value, aimEqData.basePropertie.value);
		}else {
			AddBaseAttrItem(index++, currentEQData.basePropertie.type, currentEQData.basePropertie.value);
		}
		if(currentEQData.randomProperties != null) {
			for(int i = 0; i < currentEQData.randomProperties.Count; ++i) {
				if(aimEqData != null) {
					// aimEqData's random properties are read at the same index, pairing each
					// current value with its previewed value.
					AddBaseAttrItem(index++, currentEQData.randomProperties[i].type, currentEQData.randomProperties[i].value, aimEqData.randomProperties[i].value);
				}else {
					AddBaseAttrItem(index++, currentEQData.randomProperties[i].type, currentEQData.randomProperties[i].value);
				}
			}
		}

		// At 10 stars smelting shows 0/0. Below that, the needed smelt count comes from the evolve
		// row for the next star, quality and position.
		if(currentEq.star == 10) {
			labelSmeltDegreeValue.text = "[FFF8CA]0[F0C067]/0";
		}else {
			GDSKit.equipment_evlove evolveGDS = GDSKit.equipment_evlove.GetInstance(currentEq.star+1, currentEq.quality, (int)currentEq.position);
			labelSmeltDegreeValue.text = "[FFF8CA]" + currentEq.smelt + "[F0C067]/" + evolveGDS.smelt_times;
		}

		// Holds one unlock star per special buff slot, in slot order.
		List<int> specialBuffUnlockStar = App.ProxyMgr.EquipmentProxy.GetSpecialBuffNumber(currentEq.quality);
		float totalHeight = 0f;

		if(currentEQData.specialBuffs != null)
		{
			for(int i = 0; i < currentEQData.specialBuffs.Count; ++i) {
				// A buff whose unlock star equals the current star is flagged as newly gained only
				// when the star rose since the last call.
				if(isUpgradeStar && specialBuffUnlockStar[i] == currentEq.star) {
					AddSpecialAttrItem(index++, ref totalHeight, currentEQData.specialBuffs[i], -1, false, true);
				}else {
					AddSpecialAttrItem(index++, ref totalHeight, currentEQData.specialBuffs[i], -1, false, false);
				}
			}
		}

		// Each slot still locked adds a tip row. With mustRiseStar, the slot unlocked by the next
		// star is marked as about to unlock.
		for(int i = 0; i < specialBuffUnlockStar.Count; ++i) {
			if(currentEq.star < specialBuffUnlockStar[i]) {

				if(mustRiseStar && currentEq.star + 1 == specialBuffUnlockStar[i]) {
					AddSpecialAttrItem(index++, ref totalHeight, null, specialBuffUnlockStar[i], true);
				}else {
					AddSpecialAttrItem(index++, ref totalHeight, null, specialBuffUnlockStar[i]);
				}

			}
		}

		if(showType == ShowType.WithEquipCtrl) {
			Utils.SetActive(buttonShare.gameObject, true);
			Utils.SetActive(buttonSmelt.gameObject, true);
			if(currentEq.isEquiped) {
				Utils.SetActive(buttonPutOn.gameObject, false);
				Utils.SetActive(buttonTakeOff.gameObject, true);
			}else {
				Utils.SetActive(buttonPutOn.gameObject, true);
				Utils.SetActive(buttonTakeOff.gameObject, false);
			}
			Utils.SetActive(spriteLock.gameObject, true);
		}else if(showType == ShowType.NoEquipCtrl) {
			Utils.SetActive(buttonShare.gameObject, true);
			Utils.SetActive(buttonSmelt.gameObject, true);
			Utils.SetActive(buttonPutOn.gameObject, false);
			Utils.SetActive(buttonTakeOff.gameObject, false);
			Utils.SetActive(spriteLock.gameObject, true);
		}else if(showType == ShowType.Share) {
			Utils.SetActive(buttonShare.gameObject, false);
			Utils.SetActive(buttonSmelt.gameObject, false);
			Utils.SetActive(buttonPutOn.gameObject, false);
			Utils.SetActive(buttonTakeOff.gameObject, false);
			Utils.SetActive(spriteLock.gameObject, false);
		}
		// OnlyLock is checked separately and shows only the lock sprite.
		if(showType == ShowType.OnlyLock) {
			Utils.SetActive(buttonShare.gameObject, false);
			Utils.SetActive(buttonSmelt.gameObject, false);
			Utils.SetActive(buttonPutOn.gameObject, false);
			Utils.SetActive(buttonTakeOff.gameObject, false);
			Utils.SetActive(spriteLock.gameObject, true);
		}

		// Pooled items beyond the rows just used are moved back under this object and hidden.
		for(int i = index; i < cacheAttrItems.Count; ++i) {
			Utils.AddChildAndReset(this.gameObject, cacheAttrItems[i].gameObject);
			Utils.SetActive(cacheAttrItems[i].gameObject, false);
		}

		// Height is 520, plus the special rows with 10 spare, plus one 50 row for the base
		// attribute and one for each random property. With 3 random properties and 140 of special
		// rows: 520 + 150 + 200 = 870.
		panel.SetRect(0, 0, panel.width, panelHeightWithOutAttr + (totalHeight + 10f) + attrItemHeight * (currentEq.randomProperties.Count + 1));
		baseAttrCon.height = (int)(attrItemHeight * (currentEq.randomProperties.Count + 1));
		specialAttrCon.height = (int)(totalHeight + 10f);

		// Anchors are refreshed after the sizes change so each section follows the new heights.
		contentCon.UpdateAnchors();
		bgCon.UpdateAnchors();
		baseAttrCon.UpdateAnchors();
		smeltCon.UpdateAnchors();
		specialAttrCon.UpdateAnchors();
		buttonCon.UpdateAnchors();
	}

	/// <summary>
	/// Returns the pooled item at index, or instantiates and appends one. SetData passes
	/// consecutive indices from 0, so the list grows one item at a time.
	/// </summary>
	private EquipmentDetailAttrItem GetAttrItem(int index) {
		if(cacheAttrItems.Count > index){
			return cacheAttrItems[index];
		}
		GameObject newItem = GameObject.Instantiate(transSpecialAttrItemTemp) as GameObject;
		EquipmentDetailAttrItem item = newItem.GetComponent<EquipmentDetailAttrItem>();
		cacheAttrItems.Add(item);

		return item;
	}

	private void AddBaseAttrItem(int index, proto_structs.EquipmentPropertyType type, int value, int aimValue = 0) {
		EquipmentDetailAttrItem item = GetAttrItem(index);
		Utils.SetActive(item.gameObject, true);
		Utils.AddChildAndReset(gridBaseAttr.gameObject, item.gameObject);
		// Rows are centred in 50-unit slots going down, so index 2 sits at -125.
		item.transform.localPosition = new Vector3(0, -(index * attrItemHeight + attrItemHeight / 2f), 0);

		// aimValue stays 0 when there is no preview.
		item.SetBaseData(type, value, aimValue, isUpgradeLevel || isUpgradeStar);
	}

	private void AddSpecialAttrItem(int index, 
		ref float totalHeight,
		EquipmentCacheData.EquipmentSpecialBuffCache buff = null, 
		int nextUnlockStar = -1, 
		bool willUnlock = false, 
		bool newGet = false
	) {
		EquipmentDetailAttrItem item = GetAttrItem(index);
		Utils.SetActive(item.gameObject, true);
		Utils.AddChildAndReset(gridSpecialAttr, item.gameObject);
		
		// A positive nextUnlockStar makes this a locked-slot tip and buff is ignored; otherwise
		// buff is shown.
		if(nextUnlockStar > 0) {
			item.SetUnlockNextSpecialBuffTip(nextUnlockStar, willUnlock);
		}else {
			item.SetSpecialBuff(buff, newGet);
		}

		// Rows vary in height, so position comes from the running total: with a total of 0 and a
		// 60-high row, the row sits at -50 and the total becomes 80.
		float height = item.GetItemHeight();

		item.transform.localPosition = new Vector3(0, -(totalHeight + specialAttrInterval + height / 2f), 0);
		totalHeight += (specialAttrInterval + height);
	}

	/// <summary>
	/// Clears the click handlers Init set on the four buttons.
	/// </summary>
	public void Dispose() {
		UIEventListener.Get(buttonSmelt.gameObject).onClick = null;
		UIEventListener.Get(buttonPutOn.gameObject).onClick = null;
		UIEventListener.Get(buttonShare.gameObject).onClick = null;
		UIEventListener.Get(buttonTakeOff.gameObject).onClick = null;
	}

	private void OnBtnSmeltClicked(GameObject go) {
		if(CallbackSmelt != null) {
			CallbackSmelt(currentEquipment);
		}
	}

	private void OnBtnPutOnClicked(GameObject go) {
		if(CallbackPutOn != null) {
			CallbackPutOn(currentEquipment);
		}
	}

	private void OnBtnShareClicked(GameObject go) {
		// The share carries an empty id and description and only the current equipment.
		proto_structs.ChatShareInfo chatShareInfo = new proto_structs.ChatShareInfo();
		chatShareInfo.shareId = string.Empty;
		chatShareInfo.shareDesc = string.Empty;
		chatShareInfo.equipmentInfo = this.currentEquipment;

		App.GUIMgr.OpenDialog(GUIDialogId.ChatShareDialog, new Tupple<proto_structs.ChatMsgType, proto_structs.ChatShareInfo>(proto_structs.ChatMsgType.SHARE_EQUIPMENT, chatShareInfo));
	}

	private void OnBtnTakeOffClicked(GameObject go) {
		if(CallbackTakeOff != null) {
			CallbackTakeOff(currentEquipment);
		}
	}

	private void OnBtnLockClicked(GameObject go) {

		// Asks the server for the opposite of the current lock state. currentEquipment.isLock is
		// not changed here, and CallbackLock runs only on success.
		proto_structs.RqChangeEquipmentLockState requestData = RequestVO.Create<proto_structs.RqChangeEquipmentLockState>();
		requestData.eqid = currentEquipment.id;
		requestData.isLock = !currentEquipment.isLock;

		SocketMgr.SuccessCallback successCallback = delegate 
		{
			if(CallbackLock != null) {
				CallbackLock();
			}
		};

		App.SocketMgr.SendProto(
			common.RequestId.H_PUT_CHANGE_EQUIPMENT_LOCK_STATE,
			requestData.rqData.seqNum,
			requestData, 
			true,
			successCallback
		);
	}
}
