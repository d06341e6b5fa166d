/*
 * Drives the panel for placing an alliance territory building. Init reads the fund and gold cost
 * from the alliance_building config, raising both for an alliance flag by the number of flags that
 * already exist, writes them to the labels and wires the buttons. UpdateButtonState shows a
 * three-button layout (fund, gold, cancel) to leaders and vice leaders placing a flag and a
 * two-button layout otherwise, then enables buttons by affordability and by placement checks in
 * the map's territory data. A create click calls onHandleClickCreate, which requests the building
 * at the build helper's current position. Init must run before UpdateButtonState, which reads
 * buildname, needFund and needGold.
 */
using System;

using UnityEngine;
using GDSKit;
using proto_structs;

public class TerritoryBuildUI : MonoBehaviour
{

	private string buildname;
	private int needFund;
	private int needGold;
	/// <summary>
	/// Number of existing alliance flags at Init, forwarded to RequestCreateTerritory; for other
	/// buildings it keeps whatever an earlier Init left, 0 by default.
	/// </summary>
	private int count=0;
	/// <summary>
	/// Flag index from the territory proxy, forwarded with count; set only when the building is a
	/// flag.
	/// </summary>
	private int index=0;

	public UIButton btnThreeFund;
	public UILabel lblThreeFund;
	public UIButton btnThreeGold;
	public UILabel lblThreeGold;
	public UIButton btnThreeCancel;
	public GameObject threeBtnBack;

	public UIButton btnTwoFund;
	public UILabel lblTwoFund;
	public UIButton btnTwoGold;
	public UILabel lblTwoGold;
	public UIButton btnTwoCancel;
	public GameObject twoBtnBack;

	public UILabel lblTipsInfo;

	public UILabel lbBuildTime;

	/// <summary>
	/// Label tint when the cost can be paid; notenoughColor marks a cost that cannot.
	/// </summary>
	static Color enoughColor = new Color(1f, 0.972549f, 0.7921569f);
	static Color notenoughColor = Color.red;

	#region UI event handler
	public void Init (string name)
	{
		buildname = name; 
		GDSKit.alliance_building data = alliance_building.GetInstance (buildname);
		if (App.ProxyMgr.AllianceTerritoryProxy.IsAllianceFlag (buildname)) {
			count = App.ProxyMgr.AllianceTerritoryProxy.GetAllianceFlagCount ();
			index = App.ProxyMgr.AllianceTerritoryProxy.GetAllianceFlagIndex ();
			// Each existing flag makes the next one dearer: with need_fund 1000, need_gold 100 and
			// 2 flags, the cost is 1000 + 2*400 = 1800 fund and 100 + 2*40 = 180 gold.
			needFund = data.need_fund + count * 400;
			needGold = data.need_gold + count * 40;
		} else {
			needFund = data.need_fund;
			needGold = data.need_gold;
		}

		lblThreeFund.text = needFund.ToString ();
		lblTwoFund.text = needFund.ToString ();

		lblThreeGold.text = needGold.ToString ();
		lblTwoGold.text = needGold.ToString ();

		lbBuildTime.text = TimeFormatter.FormatH2M2S2Trim(data.cocon_limit);

		// Runs after the costs are set because the affordability checks compare against needFund
		// and needGold.
		UpdateButtonState ();

		// Fund buttons of both layouts send useGold false and gold buttons send true, so both
		// layouts share one create path.
		UIEventListener.Get (btnThreeFund.gameObject).onClick = delegate (GameObject go) {
			onHandleClickCreate (false);
		};

		UIEventListener.Get (btnTwoFund.gameObject).onClick = delegate (GameObject go) {
			onHandleClickCreate (false);
		};

		UIEventListener.Get (btnThreeGold.gameObject).onClick = delegate (GameObject go) {
			onHandleClickCreate (true);
		};

		UIEventListener.Get (btnTwoGold.gameObject).onClick = delegate (GameObject go) {
			onHandleClickCreate (true);
		};

		// Cancel only ends the build flow; no request is sent.
		UIEventListener.Get (btnThreeCancel.gameObject).onClick = delegate (GameObject go) {
			App.EventMgr.Post (EventId.AllianceTerritoryEndBuild, null);
		};

		UIEventListener.Get (btnTwoCancel.gameObject).onClick = delegate (GameObject go) {
			App.EventMgr.Post (EventId.AllianceTerritoryEndBuild, null);
		};
	}

	public void UpdateButtonState ()
	{
		// Without a map view there is no build position to check, so the panel is left as it is.
		if (MapView.Current == null)
			return;
		// The tip is shown by default and hidden only when every placement check passes and the
		// cost is affordable.
		lblTipsInfo.gameObject.SetActive (true);

		Coord pos = MapView.Current.Lod0.territoryBuildHelper.currentBuildPos;
		GDSKit.alliance_building data = alliance_building.GetInstance (buildname);
		bool result = false;
		if (App.ProxyMgr.AllianceTerritoryProxy.IsAllianceFlag (buildname)) {
			// Leaders and vice leaders placing a flag may pay either with alliance fund or with
			// their own gold, so they get the three-button layout.
			if (App.ProxyMgr.PlayerProxy.player.allianceTitle == AllianceTitle.ALLIANCE_TITLE_LEADER
				|| App.ProxyMgr.PlayerProxy.player.allianceTitle == AllianceTitle.ALLIANCE_TITLE_VICE_LEADER) {

				btnThreeFund.gameObject.SetActive (true);
				btnThreeGold.gameObject.SetActive (true);
				btnThreeCancel.gameObject.SetActive (true);

				btnTwoFund.gameObject.SetActive (false);
				btnTwoGold.gameObject.SetActive (false);
				btnTwoCancel.gameObject.SetActive (false);

				threeBtnBack.SetActive (true);
				twoBtnBack.SetActive (false);

				bool enough1 = false;
				bool enough2 = false;
				// Without alliance info the fund cost cannot be checked, so the fund button stays
				// enabled and counts as affordable.
				if (App.ProxyMgr.AllianceProxy.allianceInfo != null) {
					btnThreeFund.isEnabled = App.ProxyMgr.AllianceProxy.allianceInfo.gold >= (ulong)needFund;
					enough1 = App.ProxyMgr.AllianceProxy.allianceInfo.gold >= (ulong)needFund;
				} else {
					btnThreeFund.isEnabled = true;
					enough1 = true;
				}
				btnThreeGold.isEnabled = App.ProxyMgr.PlayerProxy.player.gold >= (ulong)needGold;
				enough2 = App.ProxyMgr.PlayerProxy.player.gold >= (ulong)needGold;
				// Placement counts as affordable if either payment is possible.
				result = enough1 || enough2;
				lblThreeFund.color = enough1 ? enoughColor : notenoughColor;
				lblThreeGold.color = enough2 ? enoughColor : notenoughColor;
			} else {
				// Other members placing a flag can only pay with their own gold, shown in the
				// two-button layout.
				btnThreeFund.gameObject.SetActive (false);
				btnThreeGold.gameObject.SetActive (false);
				btnThreeCancel.gameObject.SetActive (false);

				btnTwoFund.gameObject.SetActive (false);
				btnTwoGold.gameObject.SetActive (true);
				btnTwoCancel.gameObject.SetActive (true);

				threeBtnBack.SetActive (false);
				twoBtnBack.SetActive (true);

				btnTwoGold.isEnabled = App.ProxyMgr.PlayerProxy.player.gold >= (ulong)needGold;
				result = App.ProxyMgr.PlayerProxy.player.gold >= (ulong)needGold;
				lblTwoGold.color = result ? enoughColor : notenoughColor;
			}
		} else {
			// Buildings other than flags are paid only with alliance fund, in the two-button
			// layout.
			btnThreeFund.gameObject.SetActive (false);
			btnThreeGold.gameObject.SetActive (false);
			btnThreeCancel.gameObject.SetActive (false);

			btnTwoFund.gameObject.SetActive (true);
			btnTwoGold.gameObject.SetActive (false);
			btnTwoCancel.gameObject.SetActive (true);

			threeBtnBack.SetActive (false);
			twoBtnBack.SetActive (true);

			if (App.ProxyMgr.AllianceProxy.allianceInfo != null) {
				btnTwoFund.isEnabled = App.ProxyMgr.AllianceProxy.allianceInfo.gold >= (ulong)needFund;
				result = App.ProxyMgr.AllianceProxy.allianceInfo.gold >= (ulong)needFund;
			} else {
				btnTwoFund.isEnabled = true;
				result = true;
			}
			lblTwoFund.color = result ? enoughColor : notenoughColor;
		}

		// Placement checks run in order and the first failure sets its message and disables all
		// four buttons, overriding affordability; a cost shortfall alone only sets the message,
		// since the unaffordable buttons were already disabled above.
		if (App.ProxyMgr.MapProxy.territoryData.IsBuildInOtherCamp (pos, buildname)) {
			lblTipsInfo.text = DI18n.T ("dialog.unable_construct.out_of_realm");
			btnThreeFund.isEnabled = false;
			btnTwoFund.isEnabled = false;
			btnThreeGold.isEnabled = false;
			btnTwoGold.isEnabled = false;
		} else if (App.ProxyMgr.MapProxy.territoryData.IsBuildTilesCanBuild (pos, buildname) == false) {
			lblTipsInfo.text = DI18n.T ("dialog.unable_construct.wrong_locate");
			btnThreeFund.isEnabled = false;
			btnTwoFund.isEnabled = false;
			btnThreeGold.isEnabled = false;
			btnTwoGold.isEnabled = false;
		} else if (App.ProxyMgr.MapProxy.territoryData.IsBuildTerritoryConectedSelfTerritory (pos, buildname) == false) {
			lblTipsInfo.text = DI18n.T ("dialog.unable_construct.not_bounded");
			btnThreeFund.isEnabled = false;
			btnTwoFund.isEnabled = false;
			btnThreeGold.isEnabled = false;
			btnTwoGold.isEnabled = false;
		} else if (App.ProxyMgr.MapProxy.territoryData.IsBuildTerritoryInOtherTerritory (pos, buildname) == true) {
			lblTipsInfo.text = DI18n.T ("dialog.unable_construct.overlap");
			btnThreeFund.isEnabled = false;
			btnTwoFund.isEnabled = false;
			btnThreeGold.isEnabled = false;
			btnTwoGold.isEnabled = false;
		} else if (result == true) {
			lblTipsInfo.gameObject.SetActive (false);
		} else {
			lblTipsInfo.text = DI18n.T ("dialog.unable_construct.expend_not_enough");
		}
	}

	/// <summary>
	/// The request uses the build name read from the map's build helper (the local variable), while
	/// the main hall check uses the field set by Init.
	/// </summary>
	void onHandleClickCreate (bool useGold)
	{
		if (MapView.Current != null) {
			string buildname = MapView.Current.Lod0.territoryBuildHelper.currentBuildName;
			Coord pos = MapView.Current.Lod0.territoryBuildHelper.currentBuildPos;

			// Any building other than main_hall needs a completed main hall; without one a popup
			// is shown and the build flow ends with no request.
			if(!this.buildname.Equals("main_hall"))
			{
				AllianceTerritory land = App.ProxyMgr.AllianceTerritoryProxy.GetTerritoryStatusByType("main_hall");
				if(land==null || !land.completed)
				{
					App.GUIMgr.OpenConfirmation(DI18n.T("popup.need_main_hall"), null);
					App.EventMgr.Post (EventId.AllianceTerritoryEndBuild, null);
					return;
				}
			}
			// The position is cast to uint, and the flag count and index captured in Init go along
			// with the request.
			App.ProxyMgr.AllianceTerritoryProxy.RequestCreateTerritory (buildname, (uint)pos.x, (uint)pos.y, useGold, count, index);
		}

		// Reached after a request is sent or when there is no map view, so the build flow always
		// ends after a click.
		App.EventMgr.Post (EventId.AllianceTerritoryEndBuild, null);
	}
	#endregion
}
