/*
 * Dialog for choosing how long a mass march waits before setting off. It shows the target player's
 * icon, name, level, alliance, camp and banner. One toggle item is placed on each anchor for each
 * offered wait time. The chosen time is kept in mSelectTime and handed to hdlOnMassClicked when
 * the mass button is pressed. The march time text is supplied separately through SetTime.
 */
using UnityEngine;
using System.Collections.Generic;
using proto_structs;

public class MassTimeSelectDialog : GUIDialog
{
	[Header ("Title")]
	public UILabel lblTitle;
	[Header ("PlayerInfo")]
	public UISprite sprPlayerIcon;
	public UILabel lblPlayerLevel;
	public UILabel lblPlayerName;
	public UILabel lblAllianceName;
	public UILabel lblMarchTime;
	public Color colFixMarchTime;
	public Color colMarchTime;
	public UISprite sprCamp;
	public GameObject anchBannerTarget;
	[Header ("Time")]
	public MassTimeSelectItem itemTemplate;
	public GameObject[] anchorList;
	[Header ("Button")]
	public UIButton btnQuit;
	public UIButton btnMass;
	public UILabel lblQuit;
	public UILabel lblMass;

	/// <summary>
	/// Updated by item clicks through OnTimeSelect; it stays 0 until an item reports a click.
	/// </summary>
	private uint mSelectTime;
	private AllianceBanner mAlliBanner;

	public System.Action hdlOnQuitClicked;
	public System.Action<uint> hdlOnMassClicked;

	public void Init()
	{
		Utils.SetActive(itemTemplate.gameObject,false);
		UIEventListener.Get(btnQuit.gameObject).onClick += OnBtnQuitClicked;
		UIEventListener.Get(btnMass.gameObject).onClick += OnBtnMassClicked;
		lblTitle.text = DI18n.T("mass.prepare_time.title");
		lblQuit.text = DI18n.T ("button.cancel");
		lblMass.text = DI18n.T ("button.start_mass");
	}

	public void SetData(MapCity cityInfo,List<uint> timeList)
	{
		sprPlayerIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName (PlayerIconType.Head, cityInfo.playerIcon);
		lblPlayerName.text = cityInfo.playerName;
		lblPlayerLevel.text = cityInfo.playerLevel.ToString();
		if (string.IsNullOrEmpty (cityInfo.allianceId))
			Utils.SetActive (lblAllianceName.gameObject, false);
		else
		{
			Utils.SetActive (lblAllianceName.gameObject, true);
			lblAllianceName.text = "[" + cityInfo.allianceTag + "]" + cityInfo.allianceName;
		}
		// Each time needs its own anchor, so the list length must equal the number of anchors.
		Utils.Assert (timeList.Count == anchorList.Length, string.Empty);
		for (int i = 0; i < timeList.Count; i++)
		{
#region CreateItem
			MassTimeSelectItem item = CreateItem ();
			Utils.AddChildAndReset (anchorList [i], item.gameObject);
			item.SetData (i, timeList [i]);
			// The first option is pre-selected so the toggle group starts with a visible choice.
			if (i == 0)
			{
				item.SetSelect ();
			}
#endregion
		}

		sprCamp.spriteName = RankListProxy.CampIcon[(int)cityInfo.camp];

		if (mAlliBanner == null)
		{
			App.ResMgr.LoadAsync<GameObject> (this, "AllianceBanner", obj =>
				{
					GameObject go = GameObject.Instantiate (obj);
					mAlliBanner = go.GetComponent<AllianceBanner> ();
					Utils.AddChildAndReset (anchBannerTarget, mAlliBanner.gameObject);
					mAlliBanner.SetFlagStr (cityInfo.allianceFlag);
				},
				(err) => 
				{
					Debug.LogError ("###Load AllianceBanner failed: " + err);
				});
		}
		else
		{
			mAlliBanner.SetFlagStr (cityInfo.allianceFlag);
		}
	}

	public void SetTime(string marchTime)
	{
		// Two colour tags are used so the fixed label and the time value are drawn in their own
		// inspector colours.
		lblMarchTime.text = Utils.ToHtmlColor (colFixMarchTime) + DI18n.T("common.march_time")
			+ Utils.ToHtmlColor(colMarchTime) + marchTime;
	}

	MassTimeSelectItem CreateItem()
	{
		// Copies of the template start inactive because Init hides the template, so each copy is
		// activated after it is set up.
		MassTimeSelectItem item = GameObject.Instantiate (itemTemplate) as MassTimeSelectItem;
		item.hdlOnClicked = this.OnTimeSelect;
		item.Init ();
		// 添加入Toggle组
		item.toggle.group = UiToggleGroupDef.getUiToggleGroup(UiToggleGroupType.MassTimeSelect);
		Utils.SetActive(item.gameObject, true);
		return item;
	}
#region 按钮事件监听
	void OnBtnQuitClicked(GameObject obj)
	{
		if (hdlOnQuitClicked != null)
		{
			hdlOnQuitClicked.Invoke ();
		}
	}
	void OnBtnMassClicked(GameObject obj)
	{
		if (hdlOnMassClicked != null)
		{
			hdlOnMassClicked.Invoke (mSelectTime);
		}
	}
#endregion
#region
	void OnTimeSelect(uint time)
	{
		mSelectTime = time;
	}
#endregion
}
