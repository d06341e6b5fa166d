/*
 * Shows a troop-transport mail report: the sender's portrait, name, level, camp and banner, an
 * icon for the alliance stronghold target, clickable coordinates for both ends, a success or
 * failure header, and a centred grid of troop items. SetCoordModel must run before SetData,
 * because SetData writes to the two coordinate widgets that SetCoordModel creates. Init loads the
 * banner asynchronously, and both its callback and SetData call SetBanner, so the flag is applied
 * by whichever of the two finishes last. Troop item objects and the pooled stronghold shell are
 * kept between SetData calls and reused; OnDestroy returns the shell to ObjectPoolManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TransportArmyReportView : GUIView
{	
	/// <summary>
	/// Sorted troop list from the last SetData; ShowTroopItems draws one item per entry.
	/// </summary>
	private List<TroopVO> troopItemListData = new List<TroopVO> ();
	public int maxTroopNumPerRow = 5;
	public float troopItemHeight = 160f;
	public float troopItemWidth = 150f;
	public float maxScrollViewHeight = 410f;
	public float scrollViewWidth = 750f;
	public float verticalGap = 10f;
	/// <summary>
	/// Pool key of the shell now under strongHoldAnchor; empty means none is loaded yet.
	/// </summary>
	private string loadBuildName = string.Empty;
	
	/// <summary>
	/// Shells taken from ObjectPoolManager, keyed by pool name, so that OnDestroy can return them.
	/// </summary>
	private Dictionary<string, GameObject> pool_gameobjects_ = new Dictionary<string , GameObject>();
	/// <summary>
	/// Every troop item instantiated so far; items beyond the current count are hidden rather than
	/// destroyed.
	/// </summary>
	private List< GameObject> currShowTroopList = new List<GameObject>();

	private AllianceBanner playerBanner = null;
	private BattleReportCoord playerCoord = null;
	private BattleReportCoord strongholdCoord = null;
	private GameObject mBattleCoordModel;
	public UILabel lblTitleSuccessTips;
	public UILabel lblTransportTime;
	public UILabel lblTitleSuccess;
	public UILabel lbSubject;
	public UISprite sprPlayerIcon;
	public UISprite sprBuildingIcon;
	public UISprite sprCamp;
	public UILabel lbPlayerName;
	public UILabel lbPlayerLevel;
	public UILabel lbBuildName;
	public GameObject coordPlayer;
	public GameObject coordBuilding;
	public GameObject playerBannerRoot;
	public GameObject strongHoldAnchor;
	public GridView troopGridView;
	public GameObject troopItemTemplate;
	public UISprite arrowLeftToRight;
	public UISprite arrowRightToLeft;
	public UISprite sprTitleBg;
	public Color CoordColor;
	public Color sucessArrowColor;
	public Color failArrowColor;
	public Color transportSuccessColor;
	public Color transportFailColor;
	public GameObject troopRootAnchor;
	public ScrollView scrollView;
	private MailVo mVo;
	private GameObject builPrefab;
	
	/// <summary>
	/// If the report has no transport content, nothing is updated and mVo keeps the previous
	/// report.
	/// </summary>
	public void SetData (MailVo mailVO)
	{
		if (mailVO.ReportContent.transTroopContent == null)
		{
			return;
		}
		mVo = mailVO;
		
		troopItemListData = App.ProxyMgr.AllianceTerritoryProxy.GetSortTroopListByUnitList (mVo.ReportContent.transTroopContent.unit);
		proto_structs.RpPlayerInfo playerInfo = mVo.ReportContent.transTroopContent.fromPlayer;
		proto_structs.TransTroopReportContent transportInfo = mVo.ReportContent.transTroopContent;
		sprPlayerIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName (PlayerIconType.Head, playerInfo.playerIcon);
		if (string.IsNullOrEmpty (playerInfo.allianceTag))
		{
			lbPlayerName.text = playerInfo.playerName;
		}
		else
		{
			// With a tag the name reads "[TAG]Name"; with a null or empty tag it is the plain
			// name.
			lbPlayerName.text = '[' + playerInfo.allianceTag + ']' + playerInfo.playerName;
		}
		
		lbPlayerLevel.text = playerInfo.playerLevel.ToString ();
		// The camp enum value is cast to an index into RankListProxy.CampIcon.
		sprCamp.spriteName = RankListProxy.CampIcon [(int)playerInfo.camp];
		playerCoord.SetData (new Coord ((int)playerInfo.cityX, (int)playerInfo.cityY));
		strongholdCoord.SetData (new Coord ((int)transportInfo.toX, (int)transportInfo.toY));
		if (mVo.ReportContent.transTroopContent.transSucceed)
		{
			lblTitleSuccess.text = DI18n.T ("report.send_troop_successfully.success");
			lblTitleSuccessTips.text = DI18n.T ("report.send_troop_successfully.march_arrived");
			lbSubject.text = DI18n.T ("report.send_troop_successfully");
			sprTitleBg.color = transportSuccessColor;
		}
		else
		{
			lblTitleSuccess.text = DI18n.T ("report.send_troop_failed.failed");
			lblTitleSuccessTips.text = DI18n.T ("report.send_troop_successfully.troop_dead");
			lbSubject.text = DI18n.T ("report.send_troop_failed");
			sprTitleBg.color = transportFailColor;
		}
		// The stronghold shell is loaded before the troop grid is built; its pool key is fixed, so
		// only the first call fetches a shell.
		RefreshstrongHoldInfo ();
		
		 lbBuildName.text =  "[" + mVo.ReportContent.transTroopContent.territoryAllianceTag + "]" + AllianceTerritoryProxy.GetAllianceBuildingName (mVo.ReportContent.transTroopContent.territoryType);
		
		
		
		lblTransportTime.text = TimeFormatter.FormatForMailDisplay ( App.ProxyMgr.ApplicationProxy.SecondsSince(mailVO.createdAt));
		arrowLeftToRight.color = mVo.ReportContent.transTroopContent.transSucceed ? sucessArrowColor : failArrowColor;
		playerCoord.SetData (new Coord ((int)mVo.ReportContent.transTroopContent.fromPlayer.cityX , (int)mVo.ReportContent.transTroopContent.fromPlayer.cityY));
		strongholdCoord.SetData (new Coord ((int)mVo.ReportContent.transTroopContent.toX, (int)mVo.ReportContent.transTroopContent.toY));

		// The banner may still be loading here; if so, the Init callback applies the flag once it
		// arrives.
		SetBanner ();
		
		ShowTroopItems (troopItemListData);
	}
	
	public void SetCoordModel (GameObject coordModel)
	{
		mBattleCoordModel = coordModel;
		// Each anchor's old children are destroyed first, so calling this again replaces the
		// coordinate widget rather than adding a second one.
		playerCoord = InstanctiateCoordObject (coordPlayer);
		strongholdCoord = InstanctiateCoordObject (coordBuilding);

	}
	
	public void Init ()
	{
		// The banner is attached and flagged only when the load completes; until then SetBanner
		// does nothing.
		App.ResMgr.LoadAsync<GameObject>(this, "AllianceBanner", (obj)=>{
			GameObject objInstance = GameObject.Instantiate(obj) as GameObject;
			playerBanner = objInstance.GetComponent<AllianceBanner>();
			Utils.AddChildAndReset(playerBannerRoot, playerBanner.gameObject, true , true);
			SetBanner ();
		}, null);
		
	}
	
	private BattleReportCoord InstanctiateCoordObject (GameObject anchor)
	{
		GameObject coordModel = GameObject.Instantiate (mBattleCoordModel) as GameObject;
		coordModel.SetActive (true);
		Utils.DestroyAllChildren (anchor);
		Utils.AddChildAndReset (anchor, coordModel, true, true);
		coordModel.GetComponent<GUIAnchor> ().SetDirty ();
		BattleReportCoord coord = coordModel.GetComponent<BattleReportCoord> ();
		// Clicking a coordinate expands the console menu, closes the report dialog without its
		// close callback, restores the main chrome and moves the map to that coordinate.
		coord.onClickHandler = delegate(Coord c) {
			App.GUIMgr.MainChrome.consoleMenu.OnExpandClick();
			GUIMgr.GUIDialogCloseRequest request = new GUIMgr.GUIDialogCloseRequest ();
			request.dialogId = GUIDialogId.Report;
			request.ignoreCloseCallback = true;
			App.GUIMgr.CloseDialog (request);
			App.GUIMgr.MainChrome.ResumeFromHide ();
			App.ProxyMgr.MapProxy.MoveTo (c);
		};
		return coord;
	}
	
	private void SetBanner ()
	{
		// The banner needs both the async load and a report; this check lets the call be made from
		// either path in any order.
		if (mVo != null && playerBanner != null)
		{
			string s = mVo.ReportContent.transTroopContent.fromPlayer.allianceFlag;
			
			playerBanner.SetFlagStr(s);
		}
	}
	
	private void OnDestroy ()
	{
		// The banner resource is unloaded only if its load completed.
		if (playerBanner != null)
		{
			App.ResMgr.Unload ("AllianceBanner", typeof(GameObject));
		}
		var enumerator = pool_gameobjects_.GetEnumerator ();
		while (enumerator.MoveNext ())
		{
			var dict = enumerator.Current;
			var key = dict.Key;
			var value = dict.Value;
			
			ObjectPoolManager.Instance ().ReturnObject (key, value);
		}
		pool_gameobjects_.Clear ();
	}
	
	private void RefreshstrongHoldInfo ()
	{
		string name = "MapTileAllianceStrongHold";
		
		
		// Because name is constant, this branch never runs once a shell is loaded, and the next
		// check fails, so later reports reuse the same shell.
		if (builPrefab != null && ! name.Equals (loadBuildName))
		{
			Utils.DestroyAllChildren (strongHoldAnchor);
			loadBuildName = string.Empty;
		}
		if (string.IsNullOrEmpty (loadBuildName))
		{
			MapTileShellBase shell = ObjectPoolManager.Instance ().GetObject (name).GetComponent<MapTileShellBase>();
			shell.name = name;
			shell.ShowInUi();
			Utils.MatchSortingOrder (1, shell.gameObject);
			Utils.AddChildAndReset (strongHoldAnchor, shell.gameObject, true, true);
			loadBuildName = name;
			builPrefab = shell.gameObject;
			// The shell is recorded for return to the pool; the loadBuildName guard keeps this Add
			// from meeting a duplicate key.
			pool_gameobjects_.Add (name, shell.gameObject);
		}
	}
	
	public void ShowTroopItems (List< TroopVO> troopList)
	{
		int oldColCount = currShowTroopList.Count;
		int currRowNum = troopList.Count;
		// currRowNum holds the troop count and currColNum the number of rows, rounded up; 12
		// troops at 5 per row give 3 rows.
		int currColNum = currRowNum % maxTroopNumPerRow > 0 ? currRowNum / maxTroopNumPerRow + 1 : currRowNum / maxTroopNumPerRow;
		for (int i = 0; i < currShowTroopList.Count; i++)
		{
			currShowTroopList [i].SetActive (false);
		}
		// Content height is rows × (item height + gap) minus one trailing gap; 3 rows give 3 × 170
		// − 10 = 500.
		SetScrollBound (scrollViewWidth, currColNum * (troopItemHeight + verticalGap) - verticalGap);
		bool isSucc = mVo.ReportContent.transTroopContent.transSucceed;
		for (int i = 0; i < currColNum; i++)
		{
			// Every row is full except the last, which takes the remainder; 12 troops give rows of
			// 5, 5 and 2.
			int currColItemNum = (i == currColNum - 1) ? currRowNum - i * maxTroopNumPerRow : maxTroopNumPerRow;
			// Rows go downward from y = 0, 170 apart with the default sizes.
			float rowGapValue = i * -(troopItemHeight + verticalGap);
			
			for (int j = 0; j < currColItemNum; j++)
			{
				int idx = i * maxTroopNumPerRow + j;
				GameObject currAttackObj = null;
				// Existing items are reused by index, and new ones are instantiated only past the
				// old count.
				if (idx < oldColCount)
				{
					currAttackObj = currShowTroopList [idx];
				} else
				{
					currAttackObj = GameObject.Instantiate (troopItemTemplate) as GameObject;
					Utils.AddChildAndReset (troopRootAnchor, currAttackObj, false, true);
					currShowTroopList.Add (currAttackObj);
				}
				
				currAttackObj.SetActive (true);
				float xOffset = GetTroopItemXPosition (currColItemNum, j);
				currAttackObj.transform.localPosition = new Vector3 (xOffset, rowGapValue, 0);
				currAttackObj.GetComponent<AllianceStrongHoldTroopItem> ().SetData (troopList [idx], isSucc);
			}
		}
	}
	
	/// <summary>
	/// currColNum here is the number of items in the row. The x values make the span from the first
	/// x to the last x plus one item width centred on scrollViewWidth / 2. With 5 items: 0, 150, …,
	/// 600, spanning 0 to 750. With 4 items: 75, 225, 375, 525, spanning 75 to 675. Both are
	/// centred on 375.
	/// </summary>
	private float GetTroopItemXPosition (int currColNum, int index)
	{
		float X_Zero = scrollViewWidth / 2;
		float x = 0;
		if (currColNum % 2 == 0)
		{
			int contentWidth = currColNum / 2;
			x = (index - contentWidth) * troopItemWidth + X_Zero;
		} else
		{
			int contentWidth = currColNum / 2;
			x = (index - contentWidth) * troopItemWidth - 0.5f * troopItemWidth + X_Zero;
		}
		return x;
	}
	
	private void SetScrollBound (float width, float height)
	{
		float barHeight = height;
		//  设置scrollview的震动范围
		Vector3 center = new Vector3 (width / 2, -barHeight / 2, 0);
		Vector3 scrollbarBound = new Vector3 (width, barHeight, 0);
		scrollView.SetBounds (new Bounds (center, scrollbarBound));
		//  设置collider 通过scrollview震动范围设置 collider大小
		BoxCollider collider = NGUITools.AddMissingComponent<BoxCollider> (troopRootAnchor);
		Vector3 containerSize = new Vector3 (width, height, 0);
		Vector3 containerCenter = new Vector3 (width / 2, -height / 2, 0);
		collider.center = containerCenter;
		collider.size = containerSize;
	}
}
