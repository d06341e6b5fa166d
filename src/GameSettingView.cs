/*
 * Runs a settings panel made of a category menu on one side and one subview per category, with
 * exactly one subview shown after each pick. Init binds clicks on the four community labels to the
 * public Action fields and then calls InitControl. InitControl filters the categories, sets the
 * fixed localized texts, feeds pooled CategoryItem rows to the ListView and opens the game-setting
 * page. Outside code pushes data in through the Refresh methods, which clone templates and lay
 * them out by running offsets. GetNotiSettingMap builds and caches notification toggles in the
 * same shape that RefreshGameSettings accepts.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using GDSKit;

public class GameSettingView : GUIView
{
	/// <summary>
	/// InitControl walks the values from 0 up to MaxCount, so the menu follows declaration order
	/// and MaxCount must stay last.
	/// </summary>
	public enum CategoryType
	{
		GameSetting = 0,
		Account,
		ContactGM,
		OfficalInfo,
		GiftCode,
		Notifications,
		MaxCount,
	}
	
	/// <summary>
	/// Vertical gap left below each group by RefreshGameSettings.
	/// </summary>
	public	float		gameSettingYInterval	= 30f;
	/// <summary>
	/// Horizontal gap left after each account card by RefreshAccountInfos.
	/// </summary>
	public	float		accountInfoXInterval	= 25f;
	
	//game setting template
	public	GameObject	gameSettingGroupTemplate;
	public	GameObject	accountInfoTemplate;
	
	//drag content
	public	GameObject	scrollRegion;
	public	GameObject	dragContent;
	
	//drag content
	public	GameObject	scrollRegionNotification;
	public	GameObject	dragContentNotification;
	
	//account setting
	public	GameObject	accountInfoRegion;
	
	//giftcode info
	public	GameObject	btnSubmitGiftCode;
	public	UIInput		giftcodeInput;
	public	UILabel		giftcodeInfo;
	
	//text
	public	UILabel	lblAccount;
	public	UILabel	lblOfficalInfoTitle;
	public	UILabel	lblWebsite;
	public	UILabel	lblFacebook;
	public	UILabel	lblTwitter;
	public	UILabel	lblForum;
	public	UILabel lblBtnSubmmitGiftCode;
	public	Color	colOfficalFront;
	public	Color	colOfficalEnd;
	
	//suby views
	public	GameObject	gameSettingSubview;
	public	GameObject	accountSubview;
	public	GameObject	officalInfoSubView;
	public	GameObject	giftcodeInfoSubView;
	public	GameObject 	contactGMSubView;
	public	GameObject	notificationSubView;
	
	//catergory items
	public	CategoryItem categoryItemTemplate;
	public	ListView menuList;
	
	/// <summary>
	/// Icon sprite and i18n key per category, read by updateItemDataHandler. A category shown in
	/// the menu without an entry here throws KeyNotFoundException. MaxCount has no entry but is
	/// never put in categoryList.
	/// </summary>
	private Dictionary<CategoryType, string> categorySpriteMap;
	private Dictionary<CategoryType, string> categoryLableMap;
	
	//item pool
	private Queue<GameObject> 									mItemPool;
	private List<CategoryType>									categoryList;
	/// <summary>
	/// Filled by getItemHandler, so it holds only categories whose rows the list has requested.
	/// Those are the only rows SetCategoryCheck can mark.
	/// </summary>
	private Dictionary<CategoryType, CategoryItem>				categoryItemList;
	/// <summary>
	/// Cache for GetNotiSettingMap, keyed by group name such as "noti.type-3".
	/// </summary>
	private Dictionary<string, List<GameSettingMgr.GameSettingInfo>>	notiSettingMap;
	
	[HideInInspector]
	public Dictionary<string, GameSettingGroup>	_groups;
	[HideInInspector]
	public Dictionary<string, GameSettingGroup>	_groupsNotification;
	
	//btn clicked handler
	public Action hdlBtnWebsiteClicked;
	public Action hdlBtnFaceBookClicked;
	public Action hdlBtnTwitterClicked;
	public Action hdlBtnForumClicked;
	public Action<string> hldCDKeyClicked;
	
	/// <summary>
	/// Creates the lookup tables and empty collections so later methods can use them without null
	/// checks.
	/// </summary>
	public GameSettingView()
	{
		this.categorySpriteMap = new Dictionary<CategoryType, string>() 
		{
			{ CategoryType.GameSetting, "evt_setting"},
			{ CategoryType.Account, "evt_account"},
			{ CategoryType.OfficalInfo, "evt_message"},
			{ CategoryType.GiftCode, "evt_tab_giftcode"},
			{ CategoryType.ContactGM, "evt_offical_info"},
			{ CategoryType.Notifications, "evt_notification"},
		};
		
		this.categoryLableMap = new Dictionary<CategoryType, string>() 
		{
			{ CategoryType.GameSetting, "dialog.setting.game_performance"},
			{ CategoryType.Account, "dialog.setting.account"},
			{ CategoryType.OfficalInfo, "dialog.option.community"},
			{ CategoryType.GiftCode, "dialog.setting.gifcode"},
			{ CategoryType.ContactGM, "dialog.setting.contactgm.title"},
			{ CategoryType.Notifications, "dialog.setting.noti.title"},
		};
		
		this.mItemPool = new Queue<GameObject>();
		this.categoryList = new List<CategoryType>();
		this.categoryItemList = new Dictionary<CategoryType, CategoryItem>();
		this.notiSettingMap	=	new	Dictionary<string, List<GameSettingMgr.GameSettingInfo>>();
		this._groups = new Dictionary<string, GameSettingGroup>();
		this._groupsNotification = new Dictionary<string, GameSettingGroup>();
	}
	
	/// <summary>
	/// Group key for a notification type, e.g. type 3 gives "noti.type-3".
	/// </summary>
	private string getNotiSettingGroupName(int type)
	{
		return "noti.type-"+type.ToString();
	}
	
	/// <summary>
	/// Picks the i18n key prefix: 2 gives "pn.&lt;key&gt;.name", and 1 or any other value gives
	/// "ln.&lt;key&gt;.name", because the default is already "ln".
	/// </summary>
	private string getNotiSettingName(int lnorpn, string key)
	{
		string ln_or_pn = "ln";
		switch(lnorpn)
		{
		case 1:
			ln_or_pn = "ln";
			break;
		case 2:
			ln_or_pn = "pn";
			break;
		}
		return ln_or_pn+"."+key+".name";
	}
	/// <summary>
	/// Builds the map only while it is empty, then returns the same instance. isChecked is read
	/// once at build time, and user toggles are written back through selectHandler. If the table
	/// yields no records the map stays empty and is rebuilt on every call.
	/// </summary>
	public Dictionary<string, List<GameSettingMgr.GameSettingInfo>> GetNotiSettingMap ()
	{
		if(this.notiSettingMap.Count > 0)
		{
			return	this.notiSettingMap;
		}
		// The predicate accepts every record, so each notification becomes one toggle.
		List<notification>	notis = notification.Find((notification obj)=>{
			
			return true;
		});
		foreach(notification noti in notis)
		{
			string	gps = getNotiSettingGroupName(noti.noti_type);
			if(!this.notiSettingMap.ContainsKey(gps))
			{
				this.notiSettingMap.Add(gps, new List<GameSettingMgr.GameSettingInfo>());
			}
			GameSettingMgr.GameSettingInfo	info = new GameSettingMgr.GameSettingInfo();
			info.group	=	0;
			info.isRadio	=	true;
			info.isChecked	=	App.ProxyMgr.NotificationProxy.GetNotificationState(noti.noti_id);
			info.isRecommended	=	false;
			info.name	=	DI18n.T(getNotiSettingName(noti.noti_lnpn, noti.noti_name));
			info.desc	=	string.Empty;
			// Copied into a local so each selectHandler closure keeps its own record's id.
			int	id = noti.noti_id;
			info.selectHandler = (bool obj) =>
			{
				App.ProxyMgr.NotificationProxy.SetNotificationState(id,obj);
			};
			this.notiSettingMap[gps].Add(info);
		}
		
		return	this.notiSettingMap;
	}
	
	/// <summary>
	/// The handlers are read when the click happens, so the Action fields may be assigned after
	/// Init but must be non-null by the time a label is clicked.
	/// </summary>
	public void Init()
	{
		UIEventListener.Get(this.lblWebsite.gameObject).onClick = delegate(GameObject go) 
		{
			this.hdlBtnWebsiteClicked();
		};
		
		UIEventListener.Get(this.lblFacebook.gameObject).onClick = delegate(GameObject go) 
		{
			this.hdlBtnFaceBookClicked();
		};
		
		UIEventListener.Get(this.lblTwitter.gameObject).onClick = delegate(GameObject go) 
		{
			this.hdlBtnTwitterClicked();
		};
		
		UIEventListener.Get(this.lblForum.gameObject).onClick = delegate(GameObject go) 
		{
			this.hdlBtnForumClicked();
		};
		
		this.InitControl();
	}
	
	/// <summary>
	/// Queried on every access, so each use reflects the proxy's current answer.
	/// </summary>
	bool IsOfficialHidden
	{
		get
		{
			return App.ProxyMgr.ApplicationProxy.IsFunctionHidden(FUNCTION_ID.OFFICIAL_INFO);
		}
	}
	
	bool IsGiftCodeHidden
	{
		get
		{
			return App.ProxyMgr.ApplicationProxy.IsFunctionHidden(FUNCTION_ID.GIVE_GIFTCODE);
		}
	}
	
	/// <summary>
	/// With nothing hidden the list becomes GameSetting, Account, GiftCode, Notifications, because
	/// ContactGM and OfficalInfo are always skipped by the third check. If gift codes are hidden it
	/// is GameSetting, Account, Notifications.
	/// </summary>
	private void InitControl()
	{
		this.categoryList.Clear();
		for (int i = 0; i < (int)CategoryType.MaxCount; i++) 
		{
			CategoryType type = (CategoryType)i;
			if( type == CategoryType.OfficalInfo && IsOfficialHidden)
			{
				continue;
			}
			if(type ==  CategoryType.GiftCode && IsGiftCodeHidden)
			{
				continue;
			}
			if(type == CategoryType.ContactGM || type == CategoryType.OfficalInfo)
			{
				continue;
			}
			
			this.categoryList.Add(type);
		}
		
		lblAccount.text 			= DI18n.T("dialog.setting.account");
		lblBtnSubmmitGiftCode.text	= DI18n.T("button.use");
		giftcodeInput.defaultText	= DI18n.T("dialog.setting.gifcode.default");
		giftcodeInput.value			= string.Empty;
		giftcodeInfo.text			= DI18n.T("dialog.setting.gifcode.info");
		
		this.menuList.getItemCountHandler = delegate()
		{
			return this.categoryList.Count;
		};

		// Every row gets the same height, taken from the template's anchor whatever the index.
		this.menuList.getItemHeightHandler = delegate(int index)
		{
			GUIAnchor anchor = this.categoryItemTemplate.GetComponent<GUIAnchor>();
			return anchor.Height;
		};

		// Reuses a pooled row when one exists. Each row it returns is recorded under its category
		// so SetCategoryCheck can reach it.
		this.menuList.getItemHandler = delegate(int index) 
		{
			GameObject item = null;

			if (this.mItemPool.Count > 0)
			{
				item = this.mItemPool.Dequeue();
			}
			else
			{
				item = (GameObject)GameObject.Instantiate(this.categoryItemTemplate.gameObject);
			}
			item.SetActive(true);
			categoryItemList[this.categoryList[index]] = item.GetComponent<CategoryItem>();
			
			return item;
		};

		// The row is parked in the pool, but its entry in categoryItemList stays.
		this.menuList.returnItemHandler = delegate(GameObject item, int index) 
		{
			item.SetActive(false);
			this.mItemPool.Enqueue(item);
		};
		
		// Sets the icon, the localized label and the selection callback for the row at this index.
		// The ContactGM and OfficalInfo cases are reached only if those categories are in
		// categoryList.
		this.menuList.updateItemDataHandler = delegate(GameObject item, int index) 
		{
			CategoryItem com = item.GetComponent<CategoryItem>();
			com.SetData(categorySpriteMap[this.categoryList[index]], DI18n.T(categoryLableMap[this.categoryList[index]]), null);
			
			switch(this.categoryList[index])
			{
			case CategoryType.GameSetting:
				com.catSelHandler		= this.OnGameSettingSelected;
				break;
				
			case CategoryType.Account:
				com.catSelHandler		= this.OnAccountSelected;
				break;
				
			case CategoryType.ContactGM:
				com.catSelHandler		= this.OnContactGMSelected;
				break;
				
			case CategoryType.GiftCode:
				com.catSelHandler		= this.OnGiftCodeInfoSelected;
				break;
				
			case CategoryType.OfficalInfo:
				com.catSelHandler		= this.OnOfficalInfoSelected;
				break;
			case CategoryType.Notifications:
				com.catSelHandler		= this.OnNotifictionSelected;
				break;
			}
		};
		
		this.menuList.ReloadData();
		
		// Opens on the game-setting page. The argument is null because the selection handlers
		// ignore it.
		this.OnGameSettingSelected(null);
	}

	/// <summary>
	/// Checks the row for the given type and unchecks every other registered row.
	/// </summary>
	private void SetCategoryCheck(CategoryType type)
	{
		foreach(KeyValuePair<CategoryType, CategoryItem> kv in this.categoryItemList)
		{
			kv.Value.Check(kv.Key == type);
		}
	}
	
	/// <summary>
	/// Each On*Selected method activates one subview and deactivates the rest. The official and
	/// gift-code subviews are touched only when their function is not hidden, so a hidden one keeps
	/// whatever active state it already had.
	/// </summary>
	public void OnGameSettingSelected(object param)
	{
		this.SetCategoryCheck(CategoryType.GameSetting);
		
		this.gameSettingSubview.SetActive(true);
		this.accountSubview.SetActive(false);
		if (!this.IsOfficialHidden) 
		{
			this.officalInfoSubView.SetActive(false);
		}
		if (!this.IsGiftCodeHidden) 
		{
			this.giftcodeInfoSubView.SetActive(false);
		}
		this.contactGMSubView.SetActive(false);
		this.notificationSubView.SetActive(false);
	}
	
	public void OnAccountSelected(object param)
	{
		this.SetCategoryCheck(CategoryType.Account);

		this.gameSettingSubview.SetActive(false);
		this.accountSubview.SetActive(true);
		if (!this.IsOfficialHidden) 
		{
			this.officalInfoSubView.SetActive(false);
		}
		if (!this.IsGiftCodeHidden) 
		{
			this.giftcodeInfoSubView.SetActive(false);
		}
		this.contactGMSubView.SetActive(false);
		this.notificationSubView.SetActive(false);
	}
	
	public void OnOfficalInfoSelected(object param)
	{
		this.SetCategoryCheck(CategoryType.OfficalInfo);
		
		this.gameSettingSubview.SetActive(false);
		this.accountSubview.SetActive(false);
		if (!this.IsOfficialHidden) 
		{
			this.officalInfoSubView.SetActive(true);
		}
		if (!this.IsGiftCodeHidden) 
		{
			this.giftcodeInfoSubView.SetActive(false);
		}
		this.contactGMSubView.SetActive(false);
		this.notificationSubView.SetActive(false);
	}
	
	public void OnGiftCodeInfoSelected(object param)
	{
		this.SetCategoryCheck(CategoryType.GiftCode);
		
		this.gameSettingSubview.SetActive(false);
		this.accountSubview.SetActive(false);
		if (!this.IsOfficialHidden) 
		{
			this.officalInfoSubView.SetActive(false);
		}
		if (!this.IsGiftCodeHidden) 
		{
			this.giftcodeInfoSubView.SetActive(true);
		}
		this.contactGMSubView.SetActive(false);
		this.notificationSubView.SetActive(false);
	}
	
	public void OnContactGMSelected(object param)
	{
		this.SetCategoryCheck(CategoryType.ContactGM);
		
		this.gameSettingSubview.SetActive(false);
		this.accountSubview.SetActive(false);
		if (!this.IsOfficialHidden) 
		{
			this.officalInfoSubView.SetActive(false);
		}
		if (!this.IsGiftCodeHidden) 
		{
			this.giftcodeInfoSubView.SetActive(false);
		}
		this.contactGMSubView.SetActive(true);
		this.notificationSubView.SetActive(false);
	}
	
	public void OnNotifictionSelected(object param)
	{
		this.SetCategoryCheck(CategoryType.Notifications);
		
		this.gameSettingSubview.SetActive(false);
		this.accountSubview.SetActive(false);
		if (!this.IsOfficialHidden) 
		{
			this.officalInfoSubView.SetActive(false);
		}
		if (!this.IsGiftCodeHidden) 
		{
			this.giftcodeInfoSubView.SetActive(false);
		}
		this.contactGMSubView.SetActive(false);
		this.notificationSubView.SetActive(true);
	}
	
	/// <summary>
	/// Lays cards left to right from x=35, y=-250. For example, a first card 200 wide with a 25
	/// interval puts the second at x=260. Cards are appended to accountInfoRegion without clearing
	/// earlier ones.
	/// </summary>
	public void RefreshAccountInfos(List<GameSettingMgr.AccountInfo> infos)
	{
		const float initX = 35;
		const float initY = -250;
		
		float curOffsetX = initX;
		foreach(GameSettingMgr.AccountInfo info in infos)
		{
			GameObject item = (GameObject)GameObject.Instantiate(this.accountInfoTemplate);
			item.SetActive(true);
			AccountItem acct = item.GetComponent<AccountItem>();
			acct.SetData(info);
			item.GetComponent<GUIAnchor>().Position = new Vector2(curOffsetX, initY);
			Utils.AddChildAndReset(this.accountInfoRegion, item);
			curOffsetX += item.GetComponent<GUIAnchor>().Width + this.accountInfoXInterval;
		}
	}
	
	/// <summary>
	/// Stacks one group per map entry downward from y=0 and sizes the drag area to fit. Example
	/// with heights 100 and 80 and interval 30: groups sit at 0 and -130, curOffset ends at -240,
	/// the last gap is added back to give -210, and the content height becomes 210.
	/// </summary>
	public void RefreshGameSettings(Dictionary<string, List<GameSettingMgr.GameSettingInfo>> infosMap, GameObject scrollRegion, GameObject dragContent, Dictionary<string, GameSettingGroup> group)
	{
		float initY		= 0;
		
		float curOffset = initY;
		
		// Reset so the dictionary lists only the groups created by this call, which is what
		// RefreshSettingData looks up.
		group.Clear();
		
		foreach(KeyValuePair<string, List<GameSettingMgr.GameSettingInfo>> groupKV in infosMap)
		{
			GameObject item = (GameObject)GameObject.Instantiate(this.gameSettingGroupTemplate);
			item.SetActive(true);
			
			GameSettingGroup com = item.GetComponent<GameSettingGroup>();
			group[groupKV.Key] = com;
			com.SetData(groupKV.Key, groupKV.Value);
			item.GetComponent<GUIAnchor>().Position = new Vector2(0, curOffset);
			Utils.AddChildAndReset(scrollRegion, item);
			curOffset -= (item.GetComponent<GUIAnchor>().Height + this.gameSettingYInterval);
		}
		curOffset += this.gameSettingYInterval;
		dragContent.GetComponent<GUIAnchor>().Height = -curOffset;
	}

	/// <summary>
	/// Unknown group names and destroyed components are ignored, so refreshing before
	/// RefreshGameSettings does nothing.
	/// </summary>
	public void RefreshSettingData(string groupName, List<GameSettingMgr.GameSettingInfo> info, Dictionary<string, GameSettingGroup> group)
	{
		if (group.ContainsKey(groupName)) 
		{
			GameSettingGroup com = group[groupName];
			if (com != null) 
			{
				com.RefreshGroupData(info);                
			}
		}
	}
	
	/// <summary>
	/// Each line is a colored localized label, then the end color, then the link text underlined by
	/// the [u] tag.
	/// </summary>
	public void RefreshOfficalInfo(GameSettingMgr.OfficalInfo officalInfo)
	{
		string color_front = Utils.ToHtmlColor(this.colOfficalFront);
		string color_end = Utils.ToHtmlColor(this.colOfficalEnd);
      	
		this.lblOfficalInfoTitle.text = DI18n.T("dialog.community.title");
		this.lblWebsite.text	= color_front + DI18n.T("dialog.community.website") + ": " + color_end + "[u]" + officalInfo.website;
		this.lblFacebook.text	= color_front + DI18n.T("dialog.community.facebook") + ": " + color_end + "[u]" + officalInfo.facebook;
		this.lblTwitter.text	= color_front + DI18n.T("dialog.community.twitter") + ": " + color_end + "[u]" + officalInfo.twitter ;
		this.lblForum.text		= color_front + DI18n.T("dialog.community.discuz") + ": " + color_end + "[u]" + officalInfo.forum;
	}
	
	/// <summary>
	/// Forwards the raw input text, which may be empty, to hldCDKeyClicked. Nothing happens if the
	/// input or the handler is missing.
	/// </summary>
	public void OnCDKeyUseClicked()
	{
		if (this.giftcodeInput != null) 
		{
			string infoVal = this.giftcodeInput.value;
			if (this.hldCDKeyClicked != null) 
			{
				this.hldCDKeyClicked(infoVal);
			}
		}
	}
	/// <summary>
	/// Gathers player and account data for the platform's customer-service call. The value in the
	/// userLevel local comes from the application locale. Note that the call passes the locals in a
	/// different order from the one they are declared in.
	/// </summary>
	public void OnBtnContactGMClicked()
	{
		proto_structs.RpPlayer	player	= App.ProxyMgr.PlayerProxy.player;
		
		string	zoneid		= player.realmId.ToString();
		string	userid		= App.ProxyMgr.PlayerProxy.player.userId;
		string	creatAt		= Utils.TranslatePlayerCreateAt(player.createAt);
		string	userLevel	= Utils.GetCompatibleLanguage( App.ProxyMgr.ApplicationProxy.ApplicationLocale );
		string	gameusername= player.name;

		string	payLevel			= App.ProxyMgr.ApplicationProxy.user.totalCharge.ToString();
		PlatformManager.Instance.PlatformSDK.CallCustomerService(zoneid,userid,gameusername,userLevel,creatAt,payLevel);
	}
}
