/*
 * Fills one side panel of a mass march, sponsor or target. It shows the player's name, alliance,
 * portrait, camp, level, city coordinate and alliance banner. The side label and colour depend on
 * whether the player shares the local player's alliance. Clicking the coordinate closes the mass
 * list and moves the map there.
 */
using UnityEngine;
using GDSKit;
using proto_structs;

public class MassSideItem : MonoBehaviour
{
	public UILabel labelSide;
	public UILabel labelName;
	public UILabel labelAlliance;
	public GameObject bannerRoot;

	public BattleReportCoord coordItem;

	public UISprite spriteColor;
	public UISprite spritePortrait;
	public UISprite spriteRealm;
	public UILabel labelLevel;

	private AllianceBanner allianceBanner;
	private RpPlayerInfo playerInfo;

	public void Init()
	{
		// Init must run before clicks are expected; Dispose clears the handler again.
		coordItem.onClickHandler = OnCoordClick;
	}

	public void SetData(RpPlayerInfo playerInfo, bool isAttack)
	{
		this.playerInfo = playerInfo;

		bool isAlliance = App.ProxyMgr.AllianceProxy.IsSameAlliance (playerInfo.allianceId);
		if (isAttack)
		{
			labelSide.text = isAlliance ? DI18n.T ("dialog.mass.sponsor_allies") : DI18n.T ("dialog.mass.sponsor_opponent");
		}
		else
		{
			labelSide.text = isAlliance ? DI18n.T ("dialog.mass.target_allies") : DI18n.T ("dialog.mass.target_opponent");
		}
		// One fixed colour for same-alliance players and another for everyone else, matching the
		// allies and opponent texts chosen above.
		spriteColor.color = isAlliance ? Utils.ParseColorStr("006564FF") : Utils.ParseColorStr("632200FF");

		labelName.text = playerInfo.playerName;

		labelAlliance.text = GetAllianceStr (playerInfo);

		// The banner prefab is loaded asynchronously on the first SetData and reused afterwards.
		// Until the load completes, no banner is shown.
		if (allianceBanner == null)
		{
			App.ResMgr.LoadAsync<GameObject> (this, "AllianceBanner", obj =>
				{
					GameObject go = GameObject.Instantiate (obj);
					allianceBanner = go.GetComponent<AllianceBanner> ();
					Utils.AddChildAndReset (bannerRoot, allianceBanner.gameObject);
					allianceBanner.SetFlagStr (playerInfo.allianceFlag);
				}, null);
		}
		else
		{
			allianceBanner.SetFlagStr (playerInfo.allianceFlag);
		}

		coordItem.SetData(new Coord((int)playerInfo.cityX, (int)playerInfo.cityY));

		spritePortrait.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName (PlayerIconType.Head, playerInfo.playerIcon);
		spriteRealm.spriteName = PlayerInfoProxy.GetCampSmallIcon (playerInfo.camp);
		labelLevel.text = playerInfo.playerLevel.ToString ();
	}

	public void SetCoord(int x, int y)
	{
		coordItem.SetData (new Coord (x, y));
	}

	public void Dispose()
	{
		coordItem.onClickHandler = null;
	}

	string GetAllianceStr(RpPlayerInfo playerInfo)
	{
		// Yields "[tag]name" when the player has an alliance name, and an empty string otherwise,
		// so the tag alone is never shown.
		if (!string.IsNullOrEmpty (playerInfo.allianceName))
		{
			return "[" + playerInfo.allianceTag + "]" + playerInfo.allianceName;
		}

		return string.Empty;
	}

	private void OnCoordClick(Coord coord)
	{
		// The close does not wait on failure, so the map still moves even if the dialog could not
		// be closed cleanly.
		App.GUIMgr.CloseDialog (GUIDialogId.MassList, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
		App.ProxyMgr.MapProxy.MoveTo (coord);
	}
}
