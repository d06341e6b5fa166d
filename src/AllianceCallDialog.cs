/*
 * Shows the alliance boss summon dialog: its victory rewards, its possible drops, what each summon
 * costs, and whether the player may summon now. Init fills the fixed captions. SetData then takes
 * one boss page. It rebuilds both reward lists, lays them out, writes the boss texts and costs,
 * and sets the button states and message. Last, it loads the boss's spine model. The dialog does
 * not summon anything itself: each button passes the stored bossId to the handler the caller
 * assigned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AllianceCallDialog : GUIDialog
{
	public UILabel lbTitle;

	public GameObject spineRoot;

	public UILabel lbintrodutionPrefix;

	public UILabel lbIntrodution;

	public UIButton btnAllianceCall;

	public UILabel lbBtnAllianceCall;

	public UIButton btnGoldCall;

	public UILabel lbBtnGoldCall;

	public UILabel lbAllianceNeed;

	public UILabel lbGoldNeed;

	public UILabel lbAwardTitle;

	public UILabel lbDropTitle;

	public DropItem awardItemTemp;

	public GUIAnchor awardAnchor;

	public GUIAnchor dropAnchor;

	public ScrollView awardScrollView;

	public ScrollView dropScrowView;

	public GameObject awardListRoot;

	public GameObject dropListRoot;

	public Color fullColor;

	public Color notFullXColor;

	public Color notFullYColor;

	public UILabel lbConditionDesc;

	/// <summary>
	/// Item layout values. itemWidth is the horizontal step between item centres, itemHeight sets
	/// the vertical offset, and dropItemScale shrinks each spawned item.
	/// </summary>
	public float itemWidth = 115f;

	public float itemHeight = 200f;

	public float dropItemScale = 0.65f;

	/// <summary>
	/// Rebuilt by every non-null SetData call from the boss's victory_rewards, in table order.
	/// </summary>
	private List<DropItemVO> awardList = new List<DropItemVO>();

	/// <summary>
	/// Rebuilt by every non-null SetData call. It holds the drops of all boss positions, with
	/// repeats merged.
	/// </summary>
	private List<DropItemVO> dropList = new List<DropItemVO>();

	/// <summary>
	/// These two fields are never written here; the costs shown come from locals in SetBossCost and
	/// CheckBtnState.
	/// </summary>
	private int goldCallNeed;

	private int allianceCallNeed;

	/// <summary>
	/// Set by SetData and passed to the click handlers; SetSpine loads a model only when it is
	/// non-empty.
	/// </summary>
	private string bossId;

	/// <summary>
	/// The spine instance from the last load, kept so that a later SetSpine can destroy it first.
	/// </summary>
	private GameObject spineBoss;

	/// <summary>
	/// Assigned by the caller; invoked with bossId when the alliance-gold summon button is clicked.
	/// </summary>
	public Action<string> allianceCallBossHandler;

	public Action<string> goldCallHandler;

	public void Init()
	{
		lbintrodutionPrefix.text = DI18n.T("dialog.alliance_boss_summon_rule");
		lbAwardTitle.text = DI18n.T("dialog.alliance_boss_victory_reward");
		lbDropTitle.text = DI18n.T("dialog.alliance_boss_chance_fall");
		lbBtnAllianceCall.text = DI18n.T("button.alliance_boss_summon_use_alliance_gold");
		lbBtnGoldCall.text = DI18n.T("button.alliance_boss_summon_use_gold");
	}

	/// <summary>
	/// A null pageData leaves the whole dialog unchanged. The call counts are the summons already
	/// used; CheckBtnState compares them with the proxy maximums.
	/// </summary>
	public void SetData(AllianceBossPageItem pageData, int goldCallTimes = 0, int allianceCallTimes = 0)
	{
		if (pageData != null)
		{
			bossId = pageData.bossId;
			awardList.Clear();
			for (int i = 0; i < pageData.bossGds.victory_rewards.Length; i++)
			{
				GDSKit.alliance_boss.composed_victory_rewards composed_victory_rewards = pageData.bossGds.victory_rewards[i];
				proto_structs.Reward reward = new proto_structs.Reward();
				reward.type = (proto_structs.ItemType)composed_victory_rewards.type;
				reward.name = composed_victory_rewards.id;
				reward.num = (uint)composed_victory_rewards.number;
				// Rewards for which CreatDropItemVO returns null are left out, so the list may be
				// shorter than victory_rewards.
				DropItemVO dropItemVO = DropItemVO.CreatDropItemVO(reward, DropItemVO.DropStyle.CountBelowIcon);
				if (dropItemVO != null)
				{
					dropItemVO.isShowName = false;
					awardList.Add(dropItemVO);
				}
			}
			dropList.Clear();
			// Each boss position points to a configuration whose drop_boss names a droplist.
			// Several positions can share drops, so entries are merged here by a text key.
			Dictionary<string, proto_structs.Reward> dropRewards = new Dictionary<string, proto_structs.Reward>();
			for (int j = 0; j < pageData.bossGds.alliance_boss_position.Count; j++)
			{
				int i_alliance_boss_configuration_id = pageData.bossGds.alliance_boss_position[j];
				GDSKit.alliance_boss_configuration configuration = GDSKit.alliance_boss_configuration.GetInstance(i_alliance_boss_configuration_id);
				int drop_boss = configuration.drop_boss;
				GDSKit.item_droplist droplist = GDSKit.item_droplist.GetInstance(drop_boss);
				for (int k = 0; k < droplist.drop_content.Length; k++)
				{
					GDSKit.item_droplist.composed_drop_content composed_drop_content = droplist.drop_content[k];
					// The key joins type, "@", name and quantity, with no separator between name
					// and quantity. The same item in another quantity gives another key and a
					// separate entry.
					string key = composed_drop_content.drop_type.ToString() + "@" + composed_drop_content.drop_name + composed_drop_content.drop_quantity;
					// The first entry with a given key wins, and later repeats are skipped.
					if (!dropRewards.ContainsKey(key))
					{
						proto_structs.Reward dropReward = new proto_structs.Reward();
						dropReward.type = (proto_structs.ItemType)composed_drop_content.drop_type;
						dropReward.name = composed_drop_content.drop_name;
						dropReward.num = (uint)composed_drop_content.drop_quantity;
						dropRewards.Add(key, dropReward);
					}
				}
			}
			// Items are added in the dictionary's enumeration order, not grouped by position.
			foreach (KeyValuePair<string, proto_structs.Reward> item in dropRewards)
			{
				DropItemVO dropItemVO = DropItemVO.CreatDropItemVO(item.Value, DropItemVO.DropStyle.CountBelowIcon);
				if (dropItemVO != null)
				{
					dropItemVO.isShowName = false;
					dropList.Add(dropItemVO);
				}
			}

			ShowDropList();
			ShowAwardList();
			// The localisation keys for the rules text and the title are built from
			// alliance_boss_name.
			lbIntrodution.text = DI18n.T("dialog.alliance_" + pageData.bossGds.alliance_boss_name + "_summon_rule_desc");
            lbTitle.text = DI18n.T("Boss." + pageData.bossGds.alliance_boss_name + ".name");
            UIEventListener.Get(btnAllianceCall.gameObject).onClick = OnClickAllianceCall;
            UIEventListener.Get(btnGoldCall.gameObject).onClick = OnClickGoldCall;
            SetBossCost(pageData.bossGds);
            // CheckBtnState assigns the same click listeners again, so the two lines above have no
            // extra effect.
            CheckBtnState(pageData, goldCallTimes, allianceCallTimes);
            SetSpine();
		}
	}

	/// <summary>
	/// Makes one copy of awardItemTemp per entry under awardListRoot, laid out in one row. It then
	/// sizes the anchor and the scroll bounds to fit them.
	/// </summary>
	private void ShowAwardList()
	{
		int count = awardList.Count;
		for (int i = 0; i < count; i++)
		{
			DropItem dropItem = UnityEngine.Object.Instantiate(awardItemTemp);
			GameObject gameObject = dropItem.gameObject;
			gameObject.SetActive(value: true);
			gameObject.name = "item" + i;
			Transform transform = dropItem.transform;
			dropItem.SetData(awardList[i]);
			Utils.AddChild(awardListRoot, gameObject);
			// With the defaults, y = -(200 × 0.5 × 0.65) + 15 = -50 for every item.
			float y = 0f - itemHeight * 0.5f * dropItemScale + 15f;
			// Items are centred half a step in, so with width 115 item 0 sits at x 57.5 and item 2
			// at 287.5.
			float x = ((float)i + 0.5f) * itemWidth;
			transform.localPosition = new Vector3(x, y, 0f);
			transform.localScale = Vector3.one * dropItemScale;
			Transform countTransform = dropItem.count.transform;
			// The count and name label are adjusted on each copy after the item is scaled: the
			// count is enlarged and the label moved down 18 units.
			countTransform.localScale = Vector3.one * 1.6f;
			Transform labelTransform = dropItem.gridLabel.transform;
			dropItem.gridLabel.transform.localPosition = new Vector3(labelTransform.localPosition.x, labelTransform.localPosition.y - 18f, labelTransform.localPosition.z);
		}
		awardAnchor.Width = (float)count * itemWidth;
		awardAnchor.SetDirty();
		// The scroll bounds are at least 1000 wide. Nine items need 1035, so their bounds grow to
		// fit; three items need 345 and still get 1000.
		float boundsWidth = 1000f;
		if (awardAnchor.Width > boundsWidth)
		{
			boundsWidth = awardAnchor.Width;
		}
		// The bounds are centred at half their width and half the negative anchor height, so they
		// run right and down from the list origin.
		awardScrollView.SetBounds(new Bounds(new Vector2(boundsWidth / 2f, (0f - awardAnchor.Height) / 2f), new Vector2(boundsWidth, awardAnchor.Height)));
		awardAnchor.ForceUpdateLayouts();
		awardAnchor.UpdateToAnchor();
	}

	/// <summary>
	/// Mirrors ShowAwardList for dropList, using the same template and layout under dropListRoot.
	/// </summary>
	private void ShowDropList()
	{
		int count = dropList.Count;
		for (int i = 0; i < count; i++)
		{
			DropItem dropItem = UnityEngine.Object.Instantiate(awardItemTemp);
			GameObject gameObject = dropItem.gameObject;
			gameObject.SetActive(value: true);
			gameObject.name = "item" + i;
			Transform transform = dropItem.transform;
			dropItem.SetData(dropList[i]);
			Utils.AddChild(dropListRoot, gameObject);
			float y = 0f - itemHeight * 0.5f * dropItemScale + 15f;
			float x = ((float)i + 0.5f) * itemWidth;
			transform.localScale = Vector3.one * dropItemScale;
			transform.localPosition = new Vector3(x, y, 0f);
			Transform countTransform = dropItem.count.transform;
			countTransform.localScale = Vector3.one * 1.6f;
			Transform labelTransform = dropItem.gridLabel.transform;
			dropItem.gridLabel.transform.localPosition = new Vector3(labelTransform.localPosition.x, labelTransform.localPosition.y - 18f, labelTransform.localPosition.z);
		}
		dropAnchor.Width = (float)count * itemWidth;
		dropAnchor.SetDirty();
		float boundsWidth = 1000f;
		if (dropAnchor.Width > boundsWidth)
		{
			boundsWidth = dropAnchor.Width;
		}
		dropScrowView.SetBounds(new Bounds(new Vector2(boundsWidth / 2f, (0f - dropAnchor.Height) / 2f), new Vector2(boundsWidth, dropAnchor.Height)));
		dropAnchor.ForceUpdateLayouts();
		dropAnchor.UpdateToAnchor();
	}

	/// <summary>
	/// Writes the cost labels. It scans alliance_boss_cost: type 1 is an alliance gold cost and
	/// type 2 a player gold cost. A later entry of the same type overwrites an earlier one, and a
	/// missing type stays 0.
	/// </summary>
	private void SetBossCost(GDSKit.alliance_boss gds)
	{
		if (gds != null)
		{
			ulong goldCost = 0uL;
			ulong allianceCost = 0uL;
			for (int i = 0; i < gds.alliance_boss_cost.Length; i++)
			{
				GDSKit.alliance_boss.composed_alliance_boss_cost composed_alliance_boss_cost = gds.alliance_boss_cost[i];
				if (composed_alliance_boss_cost.cost_type == 1)
				{
					allianceCost = (ulong)composed_alliance_boss_cost.cost_count;
				}
				else if (composed_alliance_boss_cost.cost_type == 2)
				{
					goldCost = (ulong)composed_alliance_boss_cost.cost_count;
				}
			}
			ulong gold = App.ProxyMgr.PlayerProxy.player.gold;
			// Without an alliance the owned amount counts as 0.
			ulong allianceGold = (!App.ProxyMgr.AllianceProxy.HasAlliance()) ? 0uL : App.ProxyMgr.AllianceProxy.allianceInfo.gold;
			// When the amount owned is above the cost, the cost and the "/owned" part get separate
			// colours. Otherwise the whole "cost/owned" text uses fullColor. For example, a cost
			// of 100 with 50 gold owned shows "100/50" in fullColor.
			if (gold > goldCost)
			{
				string ownedText = Utils.Color2NGUIPrefix(notFullYColor) + "/" + FormatNum(gold) + "[-]";
				string costText = Utils.Color2NGUIPrefix(notFullXColor) + goldCost + "[-]";
				lbGoldNeed.text = costText + ownedText;
			}
			else if (gold <= goldCost)
			{
				lbGoldNeed.text = Utils.Color2NGUIPrefix(fullColor) + goldCost + "/" + FormatNum(gold) + "[-]";
			}
			if (allianceGold > allianceCost)
			{
				string allianceOwnedText = Utils.Color2NGUIPrefix(notFullYColor) + "/" + FormatNum(allianceGold) + "[-]";
				string allianceCostText = Utils.Color2NGUIPrefix(notFullXColor) + allianceCost + "[-]";
				lbAllianceNeed.text = allianceCostText + allianceOwnedText;
			}
			else if (allianceGold <= allianceCost)
			{
				lbAllianceNeed.text = Utils.Color2NGUIPrefix(fullColor) + allianceCost + "/" + FormatNum(allianceGold) + "[-]";
			}
		}
	}

	/// <summary>
	/// Sets both buttons' enabled state and the message below them. The checks run in order: unmet
	/// summon needs, then a boss already summoned, then the player's role, the call limits and the
	/// funds. Costs come from the proxy's GetSummonCost, not from the table scan in SetBossCost.
	/// </summary>
	private void CheckBtnState(AllianceBossPageItem pageItem, int goldCallTimes, int allianceCallTimes)
	{
		int maxAllianceCallTimes = App.ProxyMgr.AllianceBossProxy.GetMaxAllianceCallTimes();
		int maxGoldCallTimes = App.ProxyMgr.AllianceBossProxy.GetMaxGoldCallTimes();
		int goldCost = 0;
		int allianceCost = 0;
		App.ProxyMgr.AllianceBossProxy.GetSummonCost(pageItem.bossGds, out allianceCost, out goldCost);
		string text = string.Empty;
		UIEventListener.Get(btnAllianceCall.gameObject).onClick = OnClickAllianceCall;
		UIEventListener.Get(btnGoldCall.gameObject).onClick = OnClickGoldCall;
		if (!pageItem.canSummon)
		{
			btnGoldCall.isEnabled = false;
			btnAllianceCall.isEnabled = false;
			int needType = 0;
			int needIndex = 0;
			// Finds the first need whose needStatus is false. Need type 1 and type 2 each have
			// their own message; with any other type, or none found, the message stays empty.
			for (int i = 0; i < pageItem.bossGds.alliance_boss_need.Length; i++)
			{
				if (!pageItem.needStatus[i])
				{
					needType = pageItem.bossGds.alliance_boss_need[i].need_type;
					needIndex = i;
					break;
				}
			}
			if (needType == 1)
			{
				text = DI18n.T("attention.alliance_boss_summon_condition1");
			}
			else if (needType == 2)
			{
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				GDSKit.alliance_boss.composed_alliance_boss_need composed_alliance_boss_need = pageItem.bossGds.alliance_boss_need[needIndex];
				dictionary.Add("boss_name", DI18n.T("Boss." + composed_alliance_boss_need.need_condition + ".name"));
				dictionary.Add("victory_time", composed_alliance_boss_need.need_count);
				text = DI18n.T("attention.alliance_boss_summon_condition2", dictionary);
			}
		}
		else if (pageItem.allianceSummonBossNum > 0)
		{
			btnGoldCall.isEnabled = false;
			btnAllianceCall.isEnabled = false;
			text = DI18n.T("attention.alliance_boss_have_summon_already");
		}
		else
		{
			bool allianceCallAvailable = false;
			bool goldCallAvailable = false;
			// Only alliance leaders and vice leaders reach the per-button checks; anyone else gets
			// both buttons off and message 3.
			if (App.ProxyMgr.AllianceProxy.HasAlliance() && (App.ProxyMgr.PlayerProxy.player.allianceTitle == proto_structs.AllianceTitle.ALLIANCE_TITLE_LEADER || App.ProxyMgr.PlayerProxy.player.allianceTitle == proto_structs.AllianceTitle.ALLIANCE_TITLE_VICE_LEADER))
			{
				if (allianceCallTimes >= maxAllianceCallTimes)
				{
					btnAllianceCall.isEnabled = false;
					if (string.IsNullOrEmpty(text))
					{
						text = DI18n.T("attention.alliance_boss_summon_condition4");
					}
				}
				else
				{
					allianceCallAvailable = true;
					if (App.ProxyMgr.AllianceProxy.allianceInfo.gold < (ulong)allianceCost)
					{
						btnAllianceCall.isEnabled = false;
						if (string.IsNullOrEmpty(text))
						{
							text = DI18n.T("attention.alliance_boss_summon_condition7");
						}
					}
					else
					{
						text = string.Empty;
						btnAllianceCall.isEnabled = true;
					}
				}
				// The gold checks run after the alliance checks and set text without looking at it
				// first. So their message, or the empty text when gold suffices, replaces what the
				// alliance checks wrote.
				if (goldCallTimes >= maxGoldCallTimes)
				{
					btnGoldCall.isEnabled = false;
					text = DI18n.T("attention.alliance_boss_summon_condition5");
				}
				else
				{
					goldCallAvailable = true;
					if (App.ProxyMgr.PlayerProxy.player.gold < (ulong)goldCost)
					{
						btnGoldCall.isEnabled = false;
						text = DI18n.T("attention.alliance_boss_summon_condition8");
					}
					else
					{
						text = string.Empty;
						btnGoldCall.isEnabled = true;
					}
				}
				// Both "available" flags mean only that the call limit is not reached. When both
				// limits are used up, message 6 replaces the others.
				if (!allianceCallAvailable && !goldCallAvailable)
				{
					text = DI18n.T("attention.alliance_boss_summon_condition6");
					btnAllianceCall.isEnabled = false;
					btnGoldCall.isEnabled = false;
				}
			}
			else
			{
				btnGoldCall.isEnabled = false;
				btnAllianceCall.isEnabled = false;
				text = DI18n.T("attention.alliance_boss_summon_condition3");
			}
		}
		lbConditionDesc.text = text;
	}

	private void OnClickAllianceCall(GameObject go)
	{
		if (allianceCallBossHandler != null)
		{
			allianceCallBossHandler(bossId);
		}
	}

	private void OnClickGoldCall(GameObject go)
	{
		if (goldCallHandler != null)
		{
			goldCallHandler(bossId);
		}
	}

	/// <summary>
	/// Destroys any spine from an earlier call, then loads the prefab named from the boss's
	/// alliance_boss_icon into spineRoot. spineBoss is set when the load callback runs.
	/// </summary>
	private void SetSpine()
	{
		if (!string.IsNullOrEmpty(bossId))
		{
			if (spineBoss != null)
			{
				UnityEngine.Object.Destroy(spineBoss);
			}
			GDSKit.alliance_boss instance = GDSKit.alliance_boss.GetInstance(bossId);
			Utils.AddPrefab(this, "spine_boss_" + instance.alliance_boss_icon, spineRoot, Vector3.zero, delegate(GameObject obj)
			{
				spineBoss = obj;
			}, isLocal: true);
		}
	}

	/// <summary>
	/// Shortens a count to one decimal place with a K, M or B suffix taken from Utils. Values below
	/// 1000 are printed in full. The number is cut down, not rounded: 12345 becomes value 123,
	/// printed as "12.3" plus the K suffix, and 2,560,000 becomes 25, printed as "2.5" plus M.
	/// </summary>
	private string FormatNum(ulong num)
	{
		if (num < 1000)
		{
			return num.ToString();
		}
		ulong value = 0uL;
		string suffix = string.Empty;
		if (num >= 1000 && num < 1000000)
		{
			value = num / 100;
			suffix = Utils.GetNumFormat(Utils.NumFormatType.FormatK);
		}
		else if (num >= 1000000 && num < 1000000000)
		{
			value = num / 100000;
			suffix = Utils.GetNumFormat(Utils.NumFormatType.FormatM);
		}
		else if (num >= 1000000000)
		{
			value = num / 100000000;
			suffix = Utils.GetNumFormat(Utils.NumFormatType.FormatB);
		}
		// value holds the amount in tenths of the unit, so dividing and taking the remainder by 10
		// gives the whole part and the single decimal digit.
		return (value / 10).ToString() + "." + (value % 10) + suffix;
	}
}
