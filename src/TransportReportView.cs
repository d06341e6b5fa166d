/*
 * Shows a resource-transport report between the viewing player and another player. The viewer is
 * always drawn on the left and the other player on the right. The arrow and texts depend on who
 * sent the goods. Banner and drop-item prefabs load asynchronously, so SetData only stores the
 * banner strings and resource amounts. UpdateBanner and UpdateDropItems run both at the end of
 * SetData and inside each load callback, so whichever finishes last draws them. SetCoordModel must
 * run before SetData, which writes into the coordinate objects it creates.
 */
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class TransportReportView : GUIView
{
    private const string RES_KEY_ALLIANCE_BANNER = "AllianceBanner";
    private const string RES_KEY_DROPITEM = "DropItem";

    public UILabel lblTitleSuccessTips;	 
    public UILabel lblTransportTime;	 
    public UILabel lblTitleSuccess;
    public GameObject objLeftArrow; 	
    public GameObject objRightArrow;
    public UISprite leftPlayerIcon;
    public UISprite leftCampIcon;
    public UILabel leftPlayerLevel;
    public UILabel leftPlayerName;	
    public GameObject leftPlayerFlagRoot;
    public GameObject leftCoordAnchor;
    public UISprite rightPlayerIcon;
    public UISprite rightCampIcon;
    public UILabel rightPlayerLevel;
    public UILabel rightPlayerName;
    public GameObject rightPlayerFlagRoot;
    public GameObject rightCoordAnchor;
    public UISprite arrowLeftToRight;
    public UISprite arrowRightToLeft;
    public UILabel lblReportInfo;
    public GameObject[] objItem;

    /// <summary>
    /// Three slots filled in order with food, wood and silver.
    /// </summary>
    private DropItem[] mDropItems = new DropItem[3];

    private string mLeftPlayerId;
    private string mRightPlayerId;

    //allianceIcon
    private AllianceBanner mLeftPlayerFlag;
    private string mLeftBannerFlagStr = string.Empty;
    private AllianceBanner mRightPlayerFlag;
    private string mRightBannerFlagStr = string.Empty;

    private BattleReportCoord mLeftCoord;
    private BattleReportCoord mRightCoord;
    private GameObject mBattleCoordModel;

    /// <summary>
    /// -1 means no report has been applied yet; UpdateDropItems draws nothing while any amount is
    /// negative.
    /// </summary>
    private int mFood = -1;
    private int mWood = -1;
    private int mSilver = -1;

    public Color colCoord;

    /// <summary>
    /// Each load callback calls its own update, so the view fills in correctly whether SetData runs
    /// before or after the load finishes.
    /// </summary>
    public void Init()
    {
		App.ResMgr.LoadAsync<GameObject>(this, RES_KEY_ALLIANCE_BANNER, obj => {
            GameObject bannerGo1 = Object.Instantiate(obj) as GameObject;
			mLeftPlayerFlag = bannerGo1.GetComponent<AllianceBanner>();
			Utils.AddChildAndReset(leftPlayerFlagRoot, mLeftPlayerFlag.gameObject);

            GameObject bannerGo2 = Object.Instantiate(obj) as GameObject;
			mRightPlayerFlag = bannerGo2.GetComponent<AllianceBanner>();
			Utils.AddChildAndReset(rightPlayerFlagRoot, mRightPlayerFlag.gameObject);

			UpdateBanner();
		});

		App.ResMgr.LoadAsync<GameObject>(this, RES_KEY_DROPITEM, obj => {            
			for(int a = 0; a < mDropItems.Length; a++)
			{
				mDropItems[a] = (Object.Instantiate(obj) as GameObject).GetComponent<DropItem>();
				Utils.AddChildAndReset(objItem[a], mDropItems[a].gameObject);
			}

			UpdateDropItems();
		});
    }

    private void OnDestroy()
    {
        // Each prefab key is unloaded only if its load callback has produced instances.
        if (HasDropItemLoaded())
        {
            App.ResMgr.Unload(RES_KEY_DROPITEM, typeof(GameObject));
        }

        if (mLeftPlayerFlag != null || mRightPlayerFlag != null)
        {
            App.ResMgr.Unload(RES_KEY_ALLIANCE_BANNER, typeof(GameObject));
		}
    }

    /// <summary>
    /// Creates the left and right coordinate objects; it must precede SetData.
    /// </summary>
    public void SetCoordModel(GameObject coordModel)
    {
        mBattleCoordModel = coordModel;
		mLeftCoord = InstanctiateCoordObject(leftCoordAnchor);
		mRightCoord = InstanctiateCoordObject(rightCoordAnchor);
    }

	private void UpdateBanner()
	{
		if (mLeftPlayerFlag != null && !string.IsNullOrEmpty(mLeftBannerFlagStr))
		{
            mLeftPlayerFlag.SetFlagStr(mLeftBannerFlagStr);
		}

		if (mRightPlayerFlag != null && !string.IsNullOrEmpty(mRightBannerFlagStr))
		{
            mRightPlayerFlag.SetFlagStr(mRightBannerFlagStr);
		}
	}

	/// <summary>
	/// True only when every slot holds an instance; an empty array counts as not loaded.
	/// </summary>
	private bool HasDropItemLoaded()
	{
		if (mDropItems.Length == 0)
        {
			return false;
        }

		for(int a = 0; a < mDropItems.Length; a++)
        {
			if (mDropItems[a] == null)
            {
                return false;
            }
        }

		return true;
	}

	private void UpdateDropItems()
	{
		if (!HasDropItemLoaded())
        {
			return;
        }

        // Waits for SetData to supply all three amounts; a value of zero still counts as set.
        if (mFood < 0 || mWood < 0 || mSilver < 0)
        {
            return;
        }

		mDropItems[0].SetData(DropItemVO.CreatDropItemVO(ItemType.ITEM_FOOD, "", mFood, DropItemVO.DropStyle.CountBelowIcon, true, false));
		mDropItems[1].SetData(DropItemVO.CreatDropItemVO(ItemType.ITEM_WOOD, "", mWood, DropItemVO.DropStyle.CountBelowIcon, true, false));
		mDropItems[2].SetData(DropItemVO.CreatDropItemVO(ItemType.ITEM_SILVER, "", mSilver, DropItemVO.DropStyle.CountBelowIcon, true, false));
	}

    /// <summary>
    /// Sets the data.
    /// </summary>
    /// <param name="data">Data.</param>
    public void SetData(MailVo mailVO)
    {
        var transportReport = mailVO.ReportContent.transportContent;
        lblTitleSuccessTips.text = "[fff8ca]" + transportReport.fromPlayer.playerName + "   [c4b596]" 
            + DI18n.T("report.transport_from_title");
        lblTransportTime.text = TimeFormatter.FormatForMailDisplay(App.ProxyMgr.ApplicationProxy.SecondsSince(mailVO.createdAt));

		RpPlayerInfo left = null;
        RpPlayerInfo right = null;
        // When the viewer sent the goods, they appear on the left with the right arrow and the
        // "arrived" text. Otherwise the receiver (the viewer) is on the left with the left arrow
        // and the "received" text.
        if (transportReport.fromPlayer.playerId == App.ProxyMgr.PlayerProxy.playerId)
        {
            left = transportReport.fromPlayer;
			right = transportReport.toPlayer;

            Dictionary<string, object> fields = new Dictionary<string, object>(); 
            fields.Add("target_playername", transportReport.toPlayer.playerName);
            lblTitleSuccess.text = DI18n.T("report.transport_from_title");
            lblReportInfo.text = DI18n.T("report.transport_arrived", fields);

            Utils.SetActive(objLeftArrow, false);
            Utils.SetActive(objRightArrow, true);
        }
        else
        {
			left = transportReport.toPlayer;
			right = transportReport.fromPlayer;

            Dictionary<string, object> fields = new Dictionary<string, object>(); 
            fields.Add("playername", transportReport.fromPlayer.playerName);
            lblTitleSuccess.text = DI18n.T("report.transport_to_title");
            lblReportInfo.text = DI18n.T("report.transport_received", fields);

            Utils.SetActive(objLeftArrow, true);
            Utils.SetActive(objRightArrow, false);
        }

        //Left Player Info
        mLeftPlayerId = left.playerId;
        leftPlayerIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, left.playerIcon);
        leftPlayerLevel.text = left.playerLevel.ToString();
        // The camp value is used as an index into the camp icon table.
        leftCampIcon.spriteName = RankListProxy.CampIcon[(int)left.camp];
		// A player with an alliance flag gets the tag prefix, e.g. "[ABC]Name", and the flag
		// string is stored for the banner.
		if (!string.IsNullOrEmpty(left.allianceFlag))
        {
			mLeftBannerFlagStr = left.allianceFlag;
			leftPlayerName.text = "[" + left.allianceTag + "]" + left.playerName;
        }
        else
        {
            leftPlayerName.text = left.playerName;
        }
        mLeftCoord.SetData(new Coord((int)left.cityX, (int)left.cityY), colCoord);

        //Right Player Info
		mRightPlayerId = right.playerId;
		rightPlayerIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, right.playerIcon);
		rightPlayerLevel.text = right.playerLevel.ToString();
		rightCampIcon.spriteName = RankListProxy.CampIcon[(int)right.camp];
		if (!string.IsNullOrEmpty(right.allianceFlag))
        {
            mRightBannerFlagStr = right.allianceFlag;
			rightPlayerName.text = "[" + right.allianceTag + "]" + right.playerName;
        }
        else
        {
			rightPlayerName.text = right.playerName;
        }
        mRightCoord.SetData(new Coord((int)right.cityX, (int)right.cityY), colCoord);

		// Amounts are cast to int before being stored; the drop items are drawn from these.
		mFood = (int)transportReport.food;
		mWood = (int)transportReport.wood;
		mSilver = (int)transportReport.silver;

		UpdateBanner();
        UpdateDropItems();
    }

    /// <summary>
    /// Clears the anchor's existing children first, so calling SetCoordModel again does not leave
    /// duplicate coordinate objects.
    /// </summary>
    private BattleReportCoord InstanctiateCoordObject(GameObject anchor)
    {
        GameObject coordObj = Object.Instantiate(mBattleCoordModel) as GameObject;
        coordObj.SetActive(true);
        Utils.DestroyAllChildren(anchor);
        Utils.AddChildAndReset(anchor, coordObj);
        coordObj.GetComponent<GUIAnchor>().SetDirty();

        BattleReportCoord coord = coordObj.GetComponent<BattleReportCoord>();
        coord.onClickHandler = TransportGotoRulerCoord;
        
        return coord;
    }

    /// <summary>
    /// One static handler is shared by both coordinates: it expands the console menu, closes the
    /// report dialog without its close callback, restores the chrome and moves the map.
    /// </summary>
    private static System.Action<Coord> TransportGotoRulerCoord = c =>
    {
        GUIMgr guiMgr = App.GUIMgr;
        
        // collapse chat box and close the report dialog
        guiMgr.MainChrome.consoleMenu.OnExpandClick();
        GUIMgr.GUIDialogCloseRequest request = new GUIMgr.GUIDialogCloseRequest();
        request.dialogId = GUIDialogId.Report;
        request.ignoreCloseCallback = true;
        guiMgr.CloseDialog(request);
        guiMgr.MainChrome.ResumeFromHide();
        App.ProxyMgr.MapProxy.MoveTo(c, null);
    };

    public void OnLeftPlayerIconClicked()
    {
		OnPlayerSelect(mLeftPlayerId);
    }
    
    public void OnRightPlayerIconClicked()
    {
		OnPlayerSelect(mRightPlayerId);
    }

	private void OnPlayerSelect(string playerId)
	{
        // Clicking one's own icon opens the self dialog; any other id opens the rival dialog.
        GUIDialogId dialog = App.ProxyMgr.PlayerProxy.playerId == playerId ? GUIDialogId.RivalSelf : GUIDialogId.Rival;
        App.GUIMgr.OpenDialog(dialog, playerId);
	}
}
