/*
 * Runs an alliance donation panel where four slider and input pairs choose how many bundles of
 * silver, food, wood and a contribution item to give, next to a pooled rank list. InitStatic wires
 * every label and callback once. SetResourceData, SetDonateData and SetRankData then supply the
 * state those callbacks read. Sliders and inputs stay in step through Progress and BackProgress,
 * which both scale by GetStepValue, so an input holds a bundle count and its slider holds count
 * divided by GetMaxInput. Slider moves also run CheckOverflow against the daily alliance-resource
 * cap. OnDonateClicked sends the GetDonateArgument list to donateHandler, asking for confirmation
 * first when NeedDoubleConfirm says so.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public class AllianceContributionView : GUIView
{
	/// <summary>
	/// Player holdings. While this is null, GetMaxInput returns 0 for every slot, so inputs clamp
	/// to 0 and sliders resolve to a count of 0.
	/// </summary>
	private AllianceContributionMediator.ResourceVO resourceVO = null;
	/// <summary>
	/// Source of the rank rows. Null makes the list report zero rows and hides the own-rank row.
	/// </summary>
	private AllianceContributionMediator.RankVO rankVO = null;
	/// <summary>
	/// Today's donation totals. While this is null, CheckOverflow does nothing and the estimate
	/// uses 0 current points.
	/// </summary>
	private proto_structs.RpAlliancePlayerDonatePoints donateData = null;
	private long dailyLimit;

	public UILabel lblTextRank;
	public UILabel lblTextPlayerName;
	public UILabel lblTextPoint;

	public UILabel lblDailyRank1;
	public UILabel lblTotalRank1;

	public UILabel lblDailyRank2;
	public UILabel lblTotalRank2;

	// donate
	public UILabel lblDonate;
	public UILabel lblJumpToStore;
	public LoadTexture texItem;

	public ListView lsvRankList;
	public GameObject myRankItem;

	public UIToggle tglDailyRank;
	public UIToggle tglTotalRank;

	/// <summary>
	/// These arrays are indexed by slot: 0 silver, 1 food, 2 wood, 3 item, matching the cases in
	/// GetMaxInput. InitStatic wires exactly indices 0 to 3.
	/// </summary>
	public UISlider[] sliderArray;
	public UIInput[] iptArray;
	public UILabel[] lblInputSuffixArray;
	public UIButton btnDonate;
	public UIButton btnJumpToStore;

	public UILabel lblTotalDonatePrefix;
	public UILabel lblTotalDonate;
	public UILabel lblTotalDonate2;
	public UILabel lblCurDonate;

	public UILabel lblDailyDonatePrefix;
	public UILabel lblDailyDonate;

	public UILabel lblDailyLimitPrefix;
	public UILabel lblDailyLimit;

	/// <summary>
	/// Receives the DonateWhat list built by GetDonateArgument, either directly or after the
	/// confirm dialog.
	/// </summary>
	public Action<List<AllianceProxy.DonateWhat>> donateHandler;
	public Action jumpToStoreHandler;
	public Action<proto_structs.DonateListType> switchToggleHandler;

	/// <summary>
	/// Deactivated rank rows cloned from myRankItem, kept for reuse instead of being destroyed when
	/// they scroll out.
	/// </summary>
	private Queue<GameObject> rankItems = new Queue<GameObject>();

	/// <summary>
	/// One-time setup. Slider and input handlers only exist after this runs, so it must come before
	/// any user interaction.
	/// </summary>
	public void InitStatic()
	{
		string itemKey = ContributionHardcoded.ItemGDS().contribute_content.contribute_name;
		var itemGds = GDSKit.item.GetInstance(itemKey);
		texItem.spriteName = itemGds.item_icon;
		// The icon click opens an item-info dialog for the contribution item with a count of 1.
		UIEventListener.Get(texItem.gameObject).onClick = delegate(GameObject go)
		{
			var vo = DropItemVO.CreatDropItemVO(proto_structs.ItemType.ITEM_ALLIANCE_CONTRIBUTION,
				string.Empty, 1, DropItemVO.DropStyle.CountBelowIcon, true, false);

			App.GUIMgr.OpenDialog(GUIDialogId.ItemInfo, vo);
		};

		lblTextRank.text = DI18n.T("dialog.contribute.rank_place");
		lblTextPlayerName.text =	DI18n.T("dialog.contribute.rank_playername");
		lblTextPoint.text =	DI18n.T("dialog.contribute.rank_num");

		lblDailyRank1.text = lblDailyRank2.text = DI18n.T("dialog.contribute.rank_today");
		lblTotalRank1.text = lblTotalRank2.text = DI18n.T("dialog.contribute.rank_history");

		lblTotalDonatePrefix.text = DI18n.T("dialog.contribute.total");
		lblDailyDonatePrefix.text = DI18n.T("dialog.contribute.gain_today");
		lblDailyLimitPrefix.text = DI18n.T("dialog.contribute.fund.now");

		lblDonate.text = DI18n.T("button.contribute");
		lblJumpToStore.text = DI18n.T("button.alliance_shop");

		// -- init static callback
		lsvRankList.getItemCountHandler = delegate() {
			// The count is read live from rankVO, so ReloadData in SetRankData picks up new data
			// without any other notification.
			return rankVO == null ? 0 : rankVO.scoreInfos.Count;
		};

		lsvRankList.getItemHeightHandler = (int idx) =>
		{
			// Every row takes the template's height, so all rows are the same size.
			return myRankItem.GetComponent<GUIAnchor>().Height;
		};

		lsvRankList.getItemHandler = (int idx) =>
		{
			// Reuses a pooled row when one exists, otherwise clones myRankItem. myRankItem doubles
			// as the own-rank row and is the template.
			GameObject rankItem = rankItems.Count == 0 ? UnityEngine.Object.Instantiate(myRankItem) : rankItems.Dequeue();
			rankItem.SetActive(true);
			return rankItem;
		};

		lsvRankList.returnItemHandler = (GameObject go, int idx) =>
		{
			go.SetActive(false);
			rankItems.Enqueue(go);
		};

		lsvRankList.updateItemDataHandler = (GameObject go, int idx) =>
		{
			var item = go.GetComponent<AllianceDonateListItem>();
			var score = rankVO.scoreInfos[idx];
			// Rank shown is index plus one. The last flag marks the row that belongs to the local
			// player.
			item.SetData(idx +1, score.playerName, score.donateScore, score.playerId == App.ProxyMgr.PlayerProxy.playerId);
		};

		SetupPgbHooks(0);
		SetupPgbHooks(1);
		SetupPgbHooks(2);
		SetupPgbHooks(3);

		SetupInputField(iptArray[0], 0);
		SetupInputField(iptArray[1], 1);
		SetupInputField(iptArray[2], 2);
		SetupInputField(iptArray[3], 3);

		// -- store button
		btnDonate.isEnabled = true;
		btnJumpToStore.isEnabled = true;

		for (int i = 0; i < lblInputSuffixArray.Length; i++)
		{
			// Maps slot to config id. Slot 0 reads id 3 and slot 3 reads id 4, while slots 1 and 2
			// keep their own index. GetAllianceResourceConfig and GetDonateArgument use the same
			// mapping.
			var num = GDSKit.alliance_contribute.GetInstance(i == 0 ? 3 : (i == 3 ? 4 : i)).contribute_content.contribute_quantity;
			string suffix = ContributionHardcoded.PoorNamedSuffix(num);
			lblInputSuffixArray[i].text = suffix;
		}
	}

	private void SetupPgbHooks(int idx)
	{
		int closureIdx = idx;
		var slider = sliderArray[closureIdx];
		var ipt = iptArray[closureIdx];

		slider.onChange.Add(new EventDelegate(delegate() 
		{
			// Turns the slider fraction into a whole bundle count, writes it to the input, and
			// lets CheckOverflow trim the other slots before the estimate is refreshed.
			ipt.value = Progress(closureIdx, sliderArray[closureIdx].value).ToString();
			CheckOverflow(closureIdx);

			RefreshEstimateNumber();
		}));

		slider.onDragFinished += delegate() 
		{
			// After a drag, snaps the slider to the exact step for its count. Example with max 3:
			// a value of 0.4 gives round(0.4 / 0.333) = 1, so the slider becomes 0.333.
			slider.value = BackProgress(closureIdx);
		};
	}
	
	private void SetupInputField(UIInput ipt, int idx)
	{
		ipt.defaultText = "0";
		// Submit and change run the same clamp. Unparsable or negative text becomes "0" and
		// anything above GetMaxInput becomes that max; the slider then follows the corrected
		// input.
		ipt.onSubmit.Add(new EventDelegate(delegate() 
		{
			long potential = 0;
			// Parsing as long lets a typed negative be caught and reset. Text beyond long's range
			// fails to parse and also becomes "0".
			if (long.TryParse(ipt.value, out potential))
			{
				ulong nMax = GetMaxInput(idx);
				if (potential < 0)
				{
					ipt.value = "0";
				}
				else if ((ulong)potential > nMax)
				{
					ipt.value = nMax.ToString();
				}
			}
			else
			{
				ipt.value = "0";
			}

			sliderArray[idx].value = BackProgress(idx);
			RefreshEstimateNumber();
		}));

		ipt.onChange.Add(new EventDelegate(delegate() 
		{
			long potential = 0;
			if (long.TryParse(ipt.value, out potential))
			{
				ulong nMax = GetMaxInput(idx);
				if (potential < 0)
				{
					ipt.value = "0";
				}
				else if ((ulong)potential > nMax)
				{
					ipt.value = nMax.ToString();
				}
			}
			else
			{
				ipt.value = "0";
			}

			sliderArray[idx].value = BackProgress(idx);
			RefreshEstimateNumber();
		}));
	}

	/// <summary>
	/// Puts placeholders back and drops the cached VOs, which makes every max input 0 until new
	/// data arrives. It also selects the daily rank tab.
	/// </summary>
	public void Reset()
	{
		myRankItem.SetActive(false);
		lblTotalDonate.text = "-";
		lblTotalDonate2.text = "-";
		lblDailyDonate.text = "-";
		lblDailyLimit.text = "-";

		resourceVO = null;
		rankVO = null;

		ResetInput();

		tglDailyRank.value = true;
	}

	/// <summary>
	/// Zeroes every slider and input and the "+gain" label.
	/// </summary>
	public void ResetInput()
	{
		foreach (var item in sliderArray)
		{
			item.value = 0;
		}
		foreach (var item in iptArray)
		{
			item.value = "0";
		}

		lblCurDonate.text = "0";
	}

	public void SetResourceData(AllianceContributionMediator.ResourceVO vo)
	{
		this.resourceVO = vo;
	}

	/// <summary>
	/// Stores today's totals for CheckOverflow and the estimate. Both daily labels show today's
	/// amount over the matching proxy limit.
	/// </summary>
	public void SetDonateData(proto_structs.RpAlliancePlayerDonatePoints data)
	{
		this.donateData = data;
		lblTotalDonate.text = data.donatePoints.ToString();
		lblTotalDonate2.text = data.donatePoints.ToString();
		lblDailyDonate.text = string.Format("[c4b596]{0}[f0c067]/{1}", data.dailyContributePoints.ToString(), App.ProxyMgr.AllianceProxy.DailyDonateLimit().ToString());
		lblDailyLimit.text = string.Format("[c4b596]{0}[f0c067]/{1}", data.dailyContributeAllianceGold.ToString(), App.ProxyMgr.AllianceProxy.GetMaxTotalDonateAllianceResource().ToString());		
	}

	private long GetDonationDailyLimit()
	{
		Utils.Assert(App.ProxyMgr.AllianceProxy.HasAlliance());
		return 1000000;
	}

	/// <summary>
	/// Shows the own-rank row only for a positive rank, then rebuilds the list and scrolls it back
	/// to the start.
	/// </summary>
	public void SetRankData(AllianceContributionMediator.RankVO vo)
	{
		this.rankVO = vo;

		if (rankVO == null || rankVO.myRank <= 0)
		{
			Utils.SetActive(myRankItem, false);
		}
		else
		{
			Utils.SetActive(myRankItem, true);
			var item = myRankItem.GetComponent<AllianceDonateListItem>();
			item.SetData(vo.myRank, App.ProxyMgr.PlayerProxy.player.name, vo.myScore, true);
		}

		lsvRankList.ReloadData();
		lsvRankList.ResetPosition();
	}

	/// <summary>
	/// Converts a slider fraction to a bundle count: value divided by (1/max), rounded. Example:
	/// max 10 and 0.26 gives 3. When max is 0 the step is float.MaxValue, so the result is 0.
	/// </summary>
	private int Progress(int idx, float value)
	{
		float stepValue = GetStepValue(idx);
		return Mathf.RoundToInt(value / stepValue);
	}

	/// <summary>
	/// Per-bundle alliance resource for each slot, built on first use and then reused. Slots 0 to 3
	/// read config ids 3, 1, 2 and 4.
	/// </summary>
	private ulong[] _allianceResourceCfg;
	private ulong[] GetAllianceResourceConfig()
	{
		if (_allianceResourceCfg == null)
		{
			_allianceResourceCfg = new ulong[4];
			for (int i = 0; i < 4; i++)
			{
				if (i == 0)
				{
					_allianceResourceCfg[i] = (ulong)GDSKit.alliance_contribute.GetInstance(3).alliance_resource;
				}
				else if (i == 1)
				{
					_allianceResourceCfg[i] = (ulong)GDSKit.alliance_contribute.GetInstance(1).alliance_resource;
				}
				else if (i == 2)
				{
					_allianceResourceCfg[i] = (ulong)GDSKit.alliance_contribute.GetInstance(2).alliance_resource;
				}
				else if (i == 3)
				{
					_allianceResourceCfg[i] = (ulong)GDSKit.alliance_contribute.GetInstance(4).alliance_resource;
				}
			}
		}

		return _allianceResourceCfg;
	}


	/// <summary>
	/// Adds today's alliance gold to each slot's count times its per-bundle resource. If that
	/// exceeds the cap, it trims the three slots other than changeIndex in proportion to their
	/// counts, rounding up, and then removes any remainder from a single slot.
	/// </summary>
	private void CheckOverflow(int changeIndex)
	{
		if (donateData == null)
		{
			return;
		}

		ulong totalGain = donateData.dailyContributeAllianceGold;
		ulong[] inputValues = new ulong[4];
		var config = GetAllianceResourceConfig();
		for (int i = 0; i < 4; i++)
		{
			inputValues[i] = ulong.Parse(iptArray[i].value);
			totalGain += inputValues[i] * config[i];
		}

		ulong dailyLimit = App.ProxyMgr.AllianceProxy.GetMaxTotalDonateAllianceResource();
		ulong maxPossible = 0;

		for (int i = 0; i < 4; i++)
		{
			maxPossible += GetMaxInput(i) * config[i];
		}
		// The cap is the lower of the proxy maximum and today's amount plus what all slots could
		// reach. Example: proxy max 500, today 100, slots could add 300, so the cap is min(500,
		// 400) = 400.
		dailyLimit = Math.Min(dailyLimit, maxPossible + donateData.dailyContributeAllianceGold);

		if (totalGain > dailyLimit)
		{
			ulong overFlow = totalGain - dailyLimit;
			// just reduce 
			int otherIdx1 = -1;
			int otherIdx2 = -1;
			int otherIdx3 = -1;
			ulong weight = 0;

			for (int i = 0; i < 4; i++)
			{
				if (i != changeIndex)
				{
					if(otherIdx1 < 0)
					{
						otherIdx1 = i;
					}
					else if(otherIdx2 < 0)
					{
						otherIdx2 = i;
					}
					else
					{
						otherIdx3 = i;
					}

					weight += inputValues[i];
				}
			}

			// 向上取整
			ulong value1 = (ulong) Mathf.Ceil((float) inputValues[otherIdx1] * (float) overFlow / (float) weight / (float) config[otherIdx1]);
			ulong value2 = (ulong) Mathf.Ceil((float) inputValues[otherIdx2] * (float) overFlow / (float) weight / (float) config[otherIdx2]);
			ulong value3 = (ulong) Mathf.Ceil((float) inputValues[otherIdx3] * (float) overFlow / (float) weight / (float) config[otherIdx3]);

			// When the rounded share is larger than the slot holds, the slot is zeroed and only
			// what it actually contributed is taken off the overflow.
			if (value1 > inputValues[otherIdx1])
			{
				overFlow -= inputValues[otherIdx1] * config[otherIdx1];
				inputValues[otherIdx1] = 0;
			}
			else
			{
				overFlow -=  value1 * config[otherIdx1];
				inputValues[otherIdx1] -= value1;
			}

			if (value2 > inputValues[otherIdx2])
			{
				overFlow -= inputValues[otherIdx2] * config[otherIdx2];
				inputValues[otherIdx2] = 0;
			}
			else
			{
				overFlow -= value2 * config[otherIdx2];
				inputValues[otherIdx2] -= value2;
			}

			if (value3 > inputValues[otherIdx3])
			{
				overFlow -= inputValues[otherIdx3] * config[otherIdx3];
				inputValues[otherIdx3] = 0;
			}
			else
			{
				overFlow -= value3 * config[otherIdx3];
				inputValues[otherIdx3] -= value3;
			}

			// take from first element different from current idx
			if (overFlow > 0)
			{
				for (int i = 0; i < 4; i++)
				{
					if (i != changeIndex)
					{
						if ((ulong)inputValues[i] * config[i] >= overFlow)
						{
							inputValues[i] -= (ulong) Mathf.Ceil((float) overFlow / (float) config[i]) ;
							overFlow = 0;
							break;
						}
					}
				}
			}

			// take from first element
			if (overFlow > 0)
			{
				for (int i = 0; i < 4; i++)
				{
					if ((ulong)inputValues[i] * config[i] >= overFlow)
					{
						ulong refinedValue =  (ulong) Mathf.Ceil((float) overFlow / (float) config[i]);
						inputValues[i] -= refinedValue;
						break;
					}
				}
			}

			// Writes the trimmed counts back and re-derives each slider from its input.
			for (int i = 0; i < 4; i++)
			{
				iptArray[i].value = inputValues[i].ToString();
				sliderArray[i].value = BackProgress(i);
			}

			RefreshEstimateNumber();
		}
	}

	/// <summary>
	/// Count times step, clamped to 0..1. Example: count 3 with max 10 gives 0.3. Unparsable text
	/// gives 0, and with max 0 any positive count clamps to 1.
	/// </summary>
	private float BackProgress(int idx)
	{
		string valueStr = iptArray[idx].value;
		int value = 0;
		if (int.TryParse(valueStr, out value))
		{
			float stepValue = GetStepValue(idx);

			return Mathf.Clamp01(value * stepValue);
		}

		return 0;
	}

	void RefreshEstimateNumber()
	{
		// Asks the proxy for the gain from the current selection on top of today's points. A
		// positive gain shows "+gain" with the second total label and hides the plain total.
		ulong basicValue = App.ProxyMgr.AllianceProxy.EstimateDonateGain(GetDonateArgument(), donateData == null ? 0 : donateData.dailyContributePoints);

		if (basicValue > 0)
		{
			Utils.SetActive(lblCurDonate.gameObject, true);
			Utils.SetActive(lblTotalDonate2.gameObject, true);
			Utils.SetActive(lblTotalDonate.gameObject, false);
		}
		else
		{
			Utils.SetActive(lblCurDonate.gameObject, false);
			Utils.SetActive(lblTotalDonate2.gameObject, false);
			Utils.SetActive(lblTotalDonate.gameObject, true);			
		}
		lblCurDonate.text = string.Format("+{0}", basicValue);
	}

	/// <summary>
	/// 返回最大输入
	/// </summary>
	/// <returns>The max input.</returns>
	/// <param name="idx">资源索引 0:银币 1: 粮食 2: 木材 3:免死金牌</param>
	ulong GetMaxInput(int idx)
	{
		if (resourceVO == null)
		{
			return 0;
		}

		int amountPerCost = 0;
		ulong maxAvaiable = 0;
		switch (idx)
		{
			case 0:
			maxAvaiable = Math.Min(ContributionHardcoded.MaxDonateResourceNumber(), resourceVO.curSilver);
			amountPerCost = ContributionHardcoded.SilverGDS().contribute_content.contribute_quantity;
			break;

			case 1:
			maxAvaiable = Math.Min(ContributionHardcoded.MaxDonateResourceNumber(), resourceVO.curFood);
			amountPerCost = ContributionHardcoded.FoodGDS().contribute_content.contribute_quantity;
			break;

			case 2:
			maxAvaiable = Math.Min(ContributionHardcoded.MaxDonateResourceNumber(), resourceVO.curWood);
			amountPerCost = ContributionHardcoded.WoodGDS().contribute_content.contribute_quantity;
			break;

			case 3:
			maxAvaiable = (ulong)resourceVO.curWhateverItemNumber;
			amountPerCost = ContributionHardcoded.ItemGDS().contribute_content.contribute_quantity;
			break;

			default:
			throw new NotSupportedException();
		}

		return maxAvaiable / (ulong)amountPerCost;
	}

	/// <summary>
	/// 根据索引返回资源最小进度
	/// </summary>
	/// <returns>The step value.</returns>
	/// <param name="idx">Index.</param>
	float GetStepValue(int idx)
	{
		ulong maxInput = GetMaxInput(idx);
		if (maxInput == 0)
		{
			return float.MaxValue;
		}
		return 1/ (float) maxInput;
	}

	/// <summary>
	/// Skips zero slots. Each entry pairs the config id (3, 1, 2, 4) with the raw amount, bundle
	/// count times bundle quantity, in the order silver, food, wood, item.
	/// </summary>
	List<AllianceProxy.DonateWhat> GetDonateArgument()
	{
		List<AllianceProxy.DonateWhat> list = new List<AllianceProxy.DonateWhat>();
		ulong silver = ulong.Parse(iptArray[0].value);
		if (silver > 0)
		{
			list.Add(new AllianceProxy.DonateWhat(3, 
				silver * (ulong)ContributionHardcoded.SilverGDS().contribute_content.contribute_quantity));
		}

		ulong food = ulong.Parse(iptArray[1].value);
		if (food > 0)
		{
			list.Add(new AllianceProxy.DonateWhat(1, 
				food * (ulong)ContributionHardcoded.FoodGDS().contribute_content.contribute_quantity));
		}

		ulong wood = ulong.Parse(iptArray[2].value);
		if (wood > 0)
		{
			list.Add(new AllianceProxy.DonateWhat(2, 
				wood * (ulong)ContributionHardcoded.WoodGDS().contribute_content.contribute_quantity));
		}

		ulong item = ulong.Parse(iptArray[3].value);
		if (item > 0)
		{
			list.Add(new AllianceProxy.DonateWhat(4,  
				item * (ulong)ContributionHardcoded.ItemGDS().contribute_content.contribute_quantity));
		}

		return list;
	}

	// -------------------- UI Event_Handler --------------------
	public void OnDonateClicked()
	{
		// An empty selection or a missing handler does nothing. The confirm dialog's callback
		// reuses this same list.
		List<AllianceProxy.DonateWhat> argumentList = GetDonateArgument();
		if (argumentList.Count <= 0)
		{
			return;
		}

		if (donateHandler != null)
		{
			if (NeedDoubleConfirm(argumentList))
			{
				App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, new Tupple<string, Action>(DI18n.T("popup.contribute.attention"), 
					delegate() {
						donateHandler(argumentList);
					}));
			}
			else
			{
				donateHandler(argumentList);
			}
		}
	}

	/// <summary>
	/// Returns true when any food, wood or silver amount is more than half of what is held, using
	/// integer halves. Example: holding 5 gives a half of 2, so donating 3 asks. ITEM_NORMAL never
	/// asks, and any other type throws.
	/// </summary>
	bool NeedDoubleConfirm(List<AllianceProxy.DonateWhat> what)
	{
		foreach (var item in what)
		{
			switch ((proto_structs.ItemType) item.gds.contribute_content.contribute_type)
			{
				case proto_structs.ItemType.ITEM_FOOD:
					if (item.howmany > resourceVO.curFood / 2)
					{
						return true;
					}
					break;

				case proto_structs.ItemType.ITEM_WOOD:
					if (item.howmany > resourceVO.curWood / 2)
					{
						return true;
					}
					break;

				case proto_structs.ItemType.ITEM_SILVER:
					if (item.howmany > resourceVO.curSilver / 2)
					{
						return true;
					}
					break;

				case proto_structs.ItemType.ITEM_NORMAL:
					break;

				default:
				throw new NotSupportedException();
			}
		}

		return false;
	}
	
	public void OnAllianceStoreClicked()
	{
		if (jumpToStoreHandler != null)
		{
			jumpToStoreHandler();			
		}
	}
	
	/// <summary>
	/// The daily tab is checked first. When neither toggle is on, no handler is called.
	/// </summary>
	public void OnToggleChanged()
	{
		if (switchToggleHandler == null)
		{
			return;
		}
		
		if (tglDailyRank.value)
		{
			switchToggleHandler(proto_structs.DonateListType.DONATE_TODAY);
		}
		else if (tglTotalRank.value)
		{
			switchToggleHandler(proto_structs.DonateListType.DONATE_HISTORY);
		}
	}
}
