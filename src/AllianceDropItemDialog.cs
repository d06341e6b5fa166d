/*
 * Runs a two-panel loot dialog. The info panel shows a grid of dropped items and a list of past
 * distribution records. The distribute panel lets a leader pick one dropped item and one ranked
 * player, then raises distributeHandler. InitBaseUI must run first, because it installs the pooled
 * row callbacks on all four lists that later ReloadData calls depend on. Data and selection
 * indices are pushed in by callers, and isRecordPage decides which lists each push reloads at
 * once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using GDSKit;
using proto_structs;

public class AllianceDropItemDialog : GUIDialog {
	/// <summary>
	/// 未掉落时信息界面
	/// </summary>
	public GameObject infoGroup;
	/// <summary>
	/// 已掉落时分配界面
	/// </summary>
	public GameObject distributeGroup;
	/// <summary>
	/// 切换到分配界面
	/// </summary>
	public UIButton distibuteButton;
	/// <summary>
	/// 切换到分配界面按钮文本
	/// </summary>
	public UILabel lbDistriButeBtn;
	/// <summary>
	/// 信息界面标题
	/// </summary>
	public UILabel lbTitle;
	/// <summary>
	/// 信息界面grid
	/// </summary>
	public GridView dropItemGrid;
	/// <summary>
	/// 信息界面底部记录列表
	/// </summary>
	public ListView dropRecordList;

	/// <summary>
	/// 分配物品列表
	/// </summary>
	public ListView dropList;
	/// <summary>
	/// Rows come from ranks; each row receives selectPlayerHandler and its own index.
	/// </summary>
	public ListView playerList;
	/// <summary>
	/// 记录项模板
	/// </summary>
	public AllianceBossDistributionRecord recordTemp;
	/// <summary>
	/// 物品列表项模板
	/// </summary>
	public GameObject dropItemTemp;
	/// <summary>
	/// 玩家列表项模板
	/// </summary>
	public GameObject playerTemp;
	/// <summary>
	/// Template for the info-panel grid cells; the distribute panel's item rows use dropItemTemp
	/// instead.
	/// </summary>
	public GameObject mDropItemTemplete;
	/// <summary>
	/// 确定分配按钮
	/// </summary>
	public UIButton allocBtn;
	/// <summary>
	/// 确定分配按钮文本
	/// </summary>
	public UILabel lbBtnAlloac;
	
	public UILabel lbAlloc;
	/// <summary>
	/// Shown only to members who are neither leader nor vice leader, alongside disabling the switch
	/// button.
	/// </summary>
	public UILabel lbCanNotDistribute;

	/// <summary>
	/// Not called here; the update callbacks hand these to every visible row component, so assign
	/// them before the lists first reload.
	/// </summary>
	public System.Action<int> selectItemHandler;
	public System.Action<int> selectPlayerHandler;
	/// <summary>
	/// Invoked by the confirm button if set; the dialog itself sends nothing.
	/// </summary>
	public System.Action distributeHandler;

	/// <summary>
	/// Fixed row heights, so every row in dropList or playerList gets the same height.
	/// </summary>
	public float dropItemHeight = 180f;
	public float playerItemHeight = 180f;
	
	/// <summary>
	/// Rows returned by a list are deactivated and queued here, and creation dequeues before
	/// instantiating, so each list reuses rows.
	/// </summary>
	private Queue<GameObject> dropItemGridPool = new Queue<GameObject>();
	private Queue<GameObject> dropListPoll = new Queue<GameObject>();
	private Queue<GameObject> playerListPool = new Queue<GameObject>();
	private Queue<GameObject> recordListPool = new Queue<GameObject>();
	private List<DropItemVO> itemVos = new List<DropItemVO>();
	private List<BossSummonRank> ranks = new List<BossSummonRank>();
	private List<BossDropItem> dropitems = new List<BossDropItem>();
	private List<BossDropItem> gridItems = new List<BossDropItem>();

	private List<AllianceBossDistributeRecordVO> recordList = new List<AllianceBossDistributeRecordVO>();

	/// <summary>
	/// Minus one means nothing selected; IsDistributeEnable treats any negative index as no
	/// selection.
	/// </summary>
	private int currSelectItemIndex = -1;
	private int currSelectPlayerIndex = -1;
	
	/// <summary>
	/// True while the info panel is shown; the shown code only clears it, when switching to the
	/// distribute panel.
	/// </summary>
	private bool isRecordPage = true;
	/// <summary>
	/// 初始化底图UI
	/// </summary>
	public void InitBaseUI() {
		InitList();
		InitStaticLabels();
		infoGroup.SetActive(true);
		distributeGroup.SetActive(false);
		// Assigning onClick replaces any earlier listener, so calling InitBaseUI again does not
		// add duplicate clicks.
		UIEventListener.Get(this.allocBtn.gameObject).onClick = OnClickDistribute;
		UIEventListener.Get(this.distibuteButton.gameObject).onClick = OnClickGoToDitribute;
		CheckAuthority();
	}

	private void CheckAuthority() {
		bool isVIP = false;
		// Without an alliance the title is never read and the player counts as not permitted.
		if(App.ProxyMgr.AllianceProxy.HasAlliance()) {
			AllianceTitle title = App.ProxyMgr.PlayerProxy.player.allianceTitle;
			if (title == AllianceTitle.ALLIANCE_TITLE_LEADER || title == AllianceTitle.ALLIANCE_TITLE_VICE_LEADER) {
				isVIP = true;
			}
		}
		// 是副盟或盟主才可以分配奖励
		this.lbCanNotDistribute.gameObject.SetActive(!isVIP);
		if (!isVIP) {
			this.lbCanNotDistribute.text = DI18n.T("button.alliance_boss_distribute_conditon");
			this.distibuteButton.isEnabled = false;
		} else {
			this.distibuteButton.isEnabled = true;
		}
		
	}

	private void InitList() {
		
		dropItemGrid.getItemHandler = delegate(int row, int col) {
			GameObject item = null;
			if (dropItemGridPool.Count > 0) {
				item = dropItemGridPool.Dequeue();
			}
			else {
				item = Object.Instantiate(mDropItemTemplete) as GameObject;
			}
			item.SetActive(true);
			return item;
		};

		dropItemGrid.updateItemDataHandler = delegate(GameObject item, int row, int col) {
			int index = dropItemGrid.RowColToIndex(row, col);
			// A null VO leaves the reused cell with whatever data it last showed.
			DropItemVO vo = App.ProxyMgr.AllianceBossProxy.GetDropVo(gridItems[index]);
			if (vo == null) {
				return;
			}
			vo.isShowName = false;
			DropItem dropItem = item.GetComponent<DropItem>();
			dropItem.SetData(vo);
		};

		dropItemGrid.getItemCountHandler = delegate {
			return gridItems.Count;
		};

		dropItemGrid.returnItemHandler = delegate(GameObject item, int row, int col) {
			item.SetActive(false);
			dropItemGridPool.Enqueue(item);
		};
		dropList.getItemHandler = delegate(int index) {
			GameObject item = null;
			if(dropListPoll.Count > 0) {
				item = dropListPoll.Dequeue();
			}else {
				item = GameObject.Instantiate(dropItemTemp) as GameObject;
			}
			item.SetActive(true);
			return item;
		};

		dropList.getItemCountHandler = delegate {
			return dropitems.Count;
		};

		dropList.updateItemDataHandler = delegate(GameObject item, int index) {
			AllianceBossDropItemTemp dropItem = item.GetComponent<AllianceBossDropItemTemp>();
			BossDropItem vo = dropitems[index];
			dropItem.selectHandler = selectItemHandler;
			// The stored index decides the highlight on every reload, so selection survives
			// scrolling and row reuse.
			bool isSelect = (index == currSelectItemIndex);
			dropItem.SetData(vo,index,isSelect);
		};

		dropList.getItemHeightHandler = delegate(int index) {
			return dropItemHeight;
		};

		dropList.returnItemHandler = delegate(GameObject item, int index) {
			item.SetActive(false);
			dropListPoll.Enqueue(item);
		};

		playerList.getItemHandler = delegate(int index) {
			GameObject item = null;
			if (playerListPool.Count > 0) {
				item = playerListPool.Dequeue();
			}
			else {
				item = GameObject.Instantiate(playerTemp) as GameObject;
			}
			item.SetActive(true);
			return item;
		};

		playerList.getItemCountHandler = delegate {
			return ranks.Count;
		};

		playerList.getItemHeightHandler = delegate(int index) {
			return playerItemHeight;
		};

		playerList.updateItemDataHandler = delegate(GameObject item, int index) {
			AllianceBossPlayerTemp player = item.GetComponent<AllianceBossPlayerTemp>();
			BossSummonRank bs = ranks[index];
			player.selectHandler = selectPlayerHandler;
			bool isSelect = (index == currSelectPlayerIndex);
			player.SetData(bs,index,isSelect);
		};

		playerList.returnItemHandler = delegate(GameObject item, int index) {
			item.SetActive(false);
			playerListPool.Enqueue(item);
		};
		//record
		dropRecordList.getItemHandler = delegate(int index) {
			GameObject item = null;
			if(recordListPool.Count >0) {
				item = recordListPool.Dequeue();
			}else {
				item = Object.Instantiate(recordTemp.gameObject) as GameObject;
			}
			item.SetActive(true);
			return item;
		};

		dropRecordList.returnItemHandler = delegate(GameObject item, int index) {
			item.SetActive(false);
			recordListPool.Enqueue(item);
		};

		dropRecordList.getItemCountHandler = delegate {
			return recordList.Count;
		};

		dropRecordList.getItemHeightHandler = delegate(int index) {
			// Height is measured by filling the shared template with this record and asking its
			// height, so records can have different heights and the template keeps the last record
			// measured.
			AllianceBossDistributeRecordVO vo = this.recordList[index];
			this.recordTemp.SetData(vo);
			return recordTemp.GetHeight();
		};

		dropRecordList.updateItemDataHandler = delegate(GameObject item, int index) {
			AllianceBossDistributionRecord record = item.GetComponent<AllianceBossDistributionRecord>();
			AllianceBossDistributeRecordVO vo = recordList[index];
			record.SetData(vo);
		};

	}

	private void InitStaticLabels() {
		this.lbTitle.text = DI18n.T("dialog.alliance_boss_loot_title");
		string collectTitle = DI18n.T("dialog.alliance_boss_loot");
		// Distribute title and drop-item label share one translated string; both buttons share
		// another below.
		this.lbDistributeTitle.text = collectTitle;
		this.lbDropItems.text = collectTitle;
		this.lbrecordTitle.text = DI18n.T("dialog.alliance_boss_distribute_history");
		string distributeBtnText = DI18n.T("button.alliance_boss_distribute");
		this.lbDistriButeBtn.text = distributeBtnText;
		this.lbBtnAlloac.text = distributeBtnText;
		this.lbPlayer.text = DI18n.T("dialog.alliance_boss_reward_member");
	}

	public void RefreshGridItems() {
		if (isRecordPage) {
			this.dropItemGrid.ReloadData();
		}
	}


	public UILabel lbDistributeTitle;
	public UILabel lbrecordTitle;
	public UILabel lbDropItems;
	public UILabel lbPlayer;
	public UILabel lbAllocted;

	/// <summary>
	/// Copies the entries, so later edits to the caller's list do not show. Nothing reloads here;
	/// the lists pick it up on the next switch or selection change.
	/// </summary>
	public void SetData(List<BossDropItem> dropList) {
		dropitems.Clear();
		dropitems.AddRange(dropList);
	}

	public void SetData(List<BossSummonRank> rankPlayerList) {
		ranks.Clear();
		ranks.AddRange(rankPlayerList);
	}

	public void SetRecordList(List<AllianceBossDistributeRecordVO> recordList) {
		// Keeps the caller's list by reference, unlike SetData, so changes to it show on the next
		// reload.
		this.recordList = recordList;
		if (isRecordPage) {
			this.dropRecordList.ReloadData();
		}
	}

	public void SetGrideViewList(List<BossDropItem> itemList) {
		// A null list is ignored, so the grid keeps its previous items.
		if(itemList == null) {
			return;
		}
		// Stored by reference; the grid reads from it on every reload.
		gridItems = itemList;
		if (isRecordPage) {
			this.dropItemGrid.ReloadData();
		}
	}

	/// <summary>
	/// On the info panel the index is only stored and applied when the distribute panel opens.
	/// </summary>
	public void ApplyItemSelectIndex(int index) {
		currSelectItemIndex = index;
		if (!isRecordPage) {
			dropList.ReloadData();
			allocBtn.isEnabled = IsDistributeEnable();
		}
	}

	public void ApplyPlayerSelectIndex(int index) {
		currSelectPlayerIndex = index;
		if(!isRecordPage) {
			playerList.ReloadData();
			allocBtn.isEnabled = IsDistributeEnable();
		}
	}

	private bool IsDistributeEnable() {
		// For example, item index 2 with two drop items gives false, because indices must be below
		// the list counts.
		bool isEnable = (currSelectItemIndex >= 0
			&& currSelectPlayerIndex >= 0
			&& (currSelectItemIndex < dropitems.Count)
			&& (currSelectPlayerIndex < ranks.Count)
			);
		return isEnable;
	}

	private void OnClickGoToDitribute(GameObject go) {
		// Leaving the info panel stops the Refresh and Set methods from reloading the grid and
		// record list.
		isRecordPage = false;
		infoGroup.SetActive(false);
		distributeGroup.SetActive(true);

		dropList.ReloadData();
		playerList.ReloadData();

		// Selections made before the switch count here, so the button may start enabled.
		allocBtn.isEnabled = IsDistributeEnable();
	}


	private void OnClickDistribute(GameObject go) {
		if(distributeHandler != null) {
			distributeHandler();
		}
	}
}
