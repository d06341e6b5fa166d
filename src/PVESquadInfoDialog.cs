/*
 * Shows two facing formations of ten squad slots each, with a buff marker per slot. The battle
 * type decides which side (left or right) belongs to the player. Init must run first, because
 * every other method uses the lists and side aliases it fills. SetTeam and ClearTeams fill or
 * empty the slots and mark locked positions with a crown. SetCanAttack and the sweep setters
 * toggle the attack and sweep controls together with their energy, ticket and attack-count labels.
 * Drag helpers hide or show general heads and highlight slots, and CloseSelf posts a Lua event
 * after closing for game-level battles.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Holds an up-buff and a debuff marker. Show makes exactly one of them visible and HideAll makes
/// neither visible.
/// </summary>
public class PVESquadInfoBuff : MonoBehaviour
{
	public GameObject objUpBuff;
	public GameObject objDebuff;

	public void HideAll()
	{
		Utils.SetActive(objUpBuff, false);
		Utils.SetActive(objDebuff, false);
	}

	public void Show(bool isUpBuff)
	{
		Utils.SetActive(objUpBuff, isUpBuff);
		Utils.SetActive(objDebuff, !isUpBuff);
	}
}

public class PVESquadInfoDialog : GUIDialog
{
	/// <summary>
	/// Slots per side. Their containers are named squadUnit1 to squadUnit10, while the units'
	/// positions run from 0 to 9.
	/// </summary>
	private const int SQUAD_UNIT_COUNT = 10;

	public UIButton btnAttack;
	public UILabel lblAttack;
	public UILabel lblAttackExplanation;
	public GameObject objAttackConsume;
	public UILabel lblMarchTime;
	public UILabel lblEnergy;
	public UIButton btnSweep;
	public UILabel lblSweep;
	public GameObject objSweepLimited;
	public UILabel lblSweepVipOpenLevel;
	public UISprite sprSweepVipOpenLevel;
	public UILabel lblSweepLimited;
	public GameObject objSweepDetailInfo;
	public UILabel lblSweepOwnReel;
	public UILabel lblSweepOwnReelCount;
	public GameObject objSweepConsume;
	public GameObject objSweepEnergy;
	public UILabel lblSweepEnergyConsume;
	public UILabel lblSweepReelConsume;

	public UILabel lblLeftFixPower;
	public UILabel lblLeftPower;
	public UILabel lblRightFixPower;
	public UILabel lblRightPower;
	public Transform leftSquadUnits;
	public Transform rightSquadUnits;

	public UIPanel marchingHint;
	public UILabel lblMarchingHint;


	public GameObject upgradBuffEffectPrefab;
	public GameObject reduceBuffEffectPrefab;
	public GameObject squadUnitPrefab;
	public PVESquadInfoBuff squadBuffTemplate;

	public GameObject consumeInfoObj;
	public float buffEffectTime;
	public GameObject troopsRelation;
	public GameObject pveInfoRoot;
	public UILabel lblSuperPveAttackTip;
	public UILabel lblSuperPveAttackTimes;
	public UILabel lblSuperPveLimitTip;
	public UILabel lblSuperPveLimitTimes;
	public GameObject gamelevelInfoRoot;
	public UILabel gamelevelRewardName;
	public GameObject gamelevelRewardParent;
	public GameObject dropItemTemplate;
	public UILabel attackNeedPlayerLv;
	public GameObject wallParent;

	/// <summary>
	/// Init points these at either the left or the right labels and transforms, so later methods
	/// write "my" and "enemy" without checking sides.
	/// </summary>
	private UILabel lblMyFixPower;
	private UILabel lblMyPower;
	private UILabel lblEnemyFixPower;
	private UILabel lblEnemyPower;
	private Transform mySquadUnits;
	private Transform enemySquadUnits;
	private List<SquadUnit> mSquadUnitList;
	private List<SquadUnit> eSquadUnitList;
	public List<PVESquadInfoBuff> mBuffs;
	public List<PVESquadInfoBuff> eBuffs;
	/// <summary>
	/// True only for GameLevel battles. It is passed to SquadUnit as the side flag, so the player's
	/// slots show the defender state and the enemy's slots the opposite.
	/// </summary>
	private bool isMeDefender = false;
	/// <summary>
	/// Slot indices that HighlightSquadArea may select. It compares them with list indices, which
	/// match each unit's position because Init adds units in position order.
	/// </summary>
	public HashSet<int> hightLightableSquadAreaIndices;
	private SquadInfoType battleType;
	private int pvelevel;
	private GameObject wallTmp;

	public PVESquadInfoDialog()
	{
		// Default display time in seconds for effects shown through SetBuffEffect.
		buffEffectTime = 2f;
		HashSet<int> temp = new HashSet<int>();
		temp.Add((int)SquadUnit.ToPos(1, 1));
		temp.Add((int)SquadUnit.ToPos(1, 2));
		temp.Add((int)SquadUnit.ToPos(1, 3));
		temp.Add((int)SquadUnit.ToPos(2, 1));
		temp.Add((int)SquadUnit.ToPos(2, 2));
		temp.Add((int)SquadUnit.ToPos(2, 3));
		temp.Add((int)SquadUnit.ToPos(3, 1));
		temp.Add((int)SquadUnit.ToPos(3, 2));
		temp.Add((int)SquadUnit.ToPos(3, 3));
		hightLightableSquadAreaIndices = temp;
	}

	public void Init(SquadInfoType battleType,int pveLevel)
	{
		this.battleType = battleType;
		pvelevel = pveLevel;
		mSquadUnitList = new List<SquadUnit>(SQUAD_UNIT_COUNT);
		eSquadUnitList = new List<SquadUnit>(SQUAD_UNIT_COUNT);
		mBuffs = new List<PVESquadInfoBuff>();
		eBuffs = new List<PVESquadInfoBuff>();
		GameObject squadUnitObj;
		SquadUnit su;
		GameObject suContainer;

		//增加阵型锁判断
		List<int> lockedSquadPos = App.ProxyMgr.MarchTeamProxy.GetLockedSquadPosition();

		// In GameLevel the player defends on the right. Every other type puts the player on the
		// left.
		if (battleType == SquadInfoType.GameLevel)
		{
			lblMyFixPower = lblRightFixPower;
			lblMyPower = lblRightPower;
			lblEnemyFixPower = lblLeftFixPower;
			lblEnemyPower = lblLeftPower;
			mySquadUnits = rightSquadUnits;
			enemySquadUnits = leftSquadUnits;
			isMeDefender = true;
		}
		else
		{
			lblMyFixPower = lblLeftFixPower;
			lblMyPower = lblLeftPower;
			lblEnemyFixPower = lblRightFixPower;
			lblEnemyPower = lblRightPower;
			mySquadUnits = leftSquadUnits;
			enemySquadUnits = rightSquadUnits;
		}

		// Example: with i = 1 the container is squadUnit1 and the unit's position is 0. The
		// locked-position check also uses i - 1, since locked positions are zero-based.
		for (int i = 1; i <= SQUAD_UNIT_COUNT; i++)
		{
			squadUnitObj = (GameObject)Instantiate(squadUnitPrefab);
			suContainer = mySquadUnits.FindChild("squadUnit" + i).gameObject;
			// Each marker shares its slot's container and is added in the same order as its unit,
			// so mBuffs[k] belongs to mSquadUnitList[k].
			PVESquadInfoBuff buffObj = ((PVESquadInfoBuff)Instantiate(squadBuffTemplate)).GetComponent<PVESquadInfoBuff>();
			Utils.SetActive(buffObj.gameObject, true);
			mBuffs.Add(buffObj);
			Utils.AddChildAndReset(suContainer, buffObj.gameObject);
			Utils.AddChildAndReset(suContainer, squadUnitObj);
			squadUnitObj.transform.localRotation = Quaternion.Euler(0, 0, 35);
			su = squadUnitObj.GetComponent<SquadUnit>();
			su.SetHeadDragleable();
			// Only the player's units are registered as drag sources, drop targets and FTE
			// triggers. The enemy units below get none of these.
			App.GUIMgr.AddDropable(DragDropController.DragType.Generals, su);
			App.GUIMgr.AddDraggable(DragDropController.DragType.Generals, su);
			su.name = "squadUnit" + i;
			FTEMask.AddTrigger(su.name, su.gameObject);
			mSquadUnitList.Add(su);
			su.position = (uint)(i - 1);
			Boolean showCrownImg = lockedSquadPos.Contains(i - 1);
			su.SetCurState(SquadUnit.SquadUnitState.EMPTY, null, showCrownImg, null, 0, isMeDefender);

			squadUnitObj = (GameObject)Instantiate(squadUnitPrefab);
			suContainer = enemySquadUnits.FindChild("squadUnit" + i).gameObject;
			PVESquadInfoBuff buffObj2 = ((PVESquadInfoBuff)Instantiate(squadBuffTemplate)).GetComponent<PVESquadInfoBuff>();
			Utils.SetActive(buffObj2.gameObject, true);
			eBuffs.Add(buffObj2);
			Utils.AddChildAndReset(suContainer, buffObj2.gameObject);
			Utils.AddChildAndReset(suContainer, squadUnitObj);
			squadUnitObj.transform.localRotation = Quaternion.Euler(0, 0, 35);
			su = squadUnitObj.GetComponent<SquadUnit>();
			eSquadUnitList.Add(su);
			su.position = (uint)(i - 1);
			// The enemy slot takes its crown flag from the player's lock at the same position, and
			// the opposite side flag.
			su.SetCurState(SquadUnit.SquadUnitState.EMPTY, null, showCrownImg, null, 0, !isMeDefender);
		}
		// Hides every marker created above, so the dialog opens without buffs.
		ResetBuffs();
		lblMyFixPower.text = DI18n.T("common.team_power");
		lblEnemyFixPower.text = DI18n.T("dialog.pve_squad.power");
		lblAttack.text = DI18n.T("common.attack");
		lblMarchingHint.text = DI18n.T("errors.marchteam_can_not_be_edited");
		lblSweepOwnReel.text = DI18n.T("dialog.sweep.own_ticket");
		lblSweep.text = DI18n.T("button.sweep");
		lblSweepLimited.text = DI18n.T("dialog.sweep.unlock");
		// Energy costs are set only for Pve and SuperPve. Other types keep whatever text the
		// labels already have.
		if (battleType == SquadInfoType.Pve)
		{
			lblEnergy.text = PveProxy.GetEnergyCostPVE(MapTileType.PVE, pveLevel).ToString();
			lblSweepEnergyConsume.text = PveProxy.GetEnergyCostPVE(MapTileType.PVE, pveLevel).ToString();
		}
		else if (battleType == SquadInfoType.SuperPve)
		{
			lblEnergy.text = PveProxy.GetEnergyCostPVE(MapTileType.SuperPVE, pveLevel).ToString();
			lblSweepEnergyConsume.text = PveProxy.GetEnergyCostPVE(MapTileType.SuperPVE, pveLevel).ToString();
		}
		lblSweepReelConsume.text = "1";
		// An empty string also hides the march time label.
		SetMarchTime(string.Empty);

		FTEMask.AddTrigger("PveSpaceInfoDialogAttackButton", btnAttack.gameObject, 2);
		FTEMask.AddTrigger("PveSpaceInfoDialogArmRelation", troopsRelation.gameObject);
	}

	public void SetAllianceBossPowerPrefix()
	{
		lblEnemyFixPower.text = DI18n.T("dialog.alliance_boss_power");
	}

	public void SetTeam(proto_structs.MarchTeam team, bool isMine, Dictionary<string, int> generalPos = null)
	{
		// A null team only sets that side's power label to 0 and leaves the slots as they are.
		if (team == null)
		{
			if (isMine)
			{
				lblMyPower.text = "0";
			}
			else
			{
				lblEnemyPower.text = "0";
			}
			return;
		}

		 //增加阵型锁判断
		List<int> lockedSquadPos = App.ProxyMgr.MarchTeamProxy.GetLockedSquadPosition();

		// The first pass empties every slot. Locked slots keep their crown and the side flag,
		// while unlocked slots are given false as the side flag on both sides.
		List<SquadUnit> squads = isMine ? mSquadUnitList : eSquadUnitList;
		for (int i = 0; i < squads.Count; ++i)
		{
			SquadUnit squadUnit = squads[i];
			if (squadUnit == null)
			{
				continue;
			}

			int curSquadPos = (int)squadUnit.position;
			Boolean showCrownImg = lockedSquadPos.Contains(curSquadPos);
			if (showCrownImg)
			{
				squadUnit.SetCurState(SquadUnit.SquadUnitState.EMPTY, null, true, null, 0, isMine ? isMeDefender : !isMeDefender);
			}
			else
			{
				squadUnit.SetCurState(SquadUnit.SquadUnitState.EMPTY, null, false, null, 0, false);
			}
			squadUnit.SetIsEnemy(!isMine);
		}

		if (team.generalList != null)
		{
			foreach (proto_structs.General g in team.generalList)
			{
				int pos = -1;
				// When given, generalPos maps a general id to a slot index and overrides
				// teamPosition. An id missing from it throws KeyNotFoundException, and the index
				// must lie between 0 and 9.
				if (generalPos != null)
				{
					pos = generalPos[g.id];
				}
				else
				{
					pos = g.teamPosition;
				}

				squads[pos].PutGeneralInSquadUnit(g, isMine ? isMeDefender : !isMeDefender, isMine);

				// Enemy generals get the red flag background. In GameLevel their troop-level
				// sprite is also cleared.
				if (!isMine)
				{
					squads[pos].SetColorStype(100f);

					GeneralHeadInUI gh = squads[pos].GetComponentInChildren<GeneralHeadInUI>();
					gh.sprBg.color = GeneralHeadInUI.flagColorRed;
					if (battleType == SquadInfoType.GameLevel)
					{
						gh.sprTroopLeve.spriteName = string.Empty;
					}
					squads[pos].SetIsEnemy(true);
				}
			}
		}

		if (isMine)
		{
			lblMyPower.text = team.power.ToString();
		}
		else
		{
			lblEnemyPower.text = team.power.ToString();
		}
	}

	public void ClearTeams(bool isMine)
	{
		// Empties one side like the first pass of SetTeam, but every slot gets the side flag and
		// the power labels are left unchanged.
		List<SquadUnit> squads = isMine ? mSquadUnitList : eSquadUnitList;

		 //增加阵型锁判断
		List<int> lockedSquadPos = App.ProxyMgr.MarchTeamProxy.GetLockedSquadPosition();

		foreach (var suList in squads)
		{
			bool showCrownImg = lockedSquadPos.Contains((int)suList.position);
			suList.SetCurState(SquadUnit.SquadUnitState.EMPTY, null, showCrownImg, null, 0, isMine ? isMeDefender : !isMeDefender);
		}
	}

	public void HighlightSquadArea()
	{
		// Only the player's slots are highlighted. CancelHighlightSquadArea clears the selection
		// on all of them.
		int len = mSquadUnitList.Count;
		for (int i = 0; i < len; ++i)
		{
			if (hightLightableSquadAreaIndices.Contains(i))
			{
				mSquadUnitList[i].Select();
			}
		}
	}

	public void CancelHighlightSquadArea()
	{
		int len = mSquadUnitList.Count;
		for (int i = 0; i < len; ++i)
		{
			mSquadUnitList[i].CancelSelect();
		}
	}

	public void ResetBuffs()
	{
		foreach (var buff in mBuffs)
		{
			buff.HideAll();
		}
		foreach (var buff in eBuffs)
		{
			buff.HideAll();
		}
	}

	/// <summary>
	/// teamPos indexes the player's list only, so effects appear on the player's side for
	/// buffEffectTime seconds.
	/// </summary>
	public void SetBuffEffect(int teamPos, GameObject effGo)
	{
		mSquadUnitList[teamPos].ShowEffect(effGo, buffEffectTime);
	}
	
	public void RemoveBuffEffect(int teamPos)
	{
		mSquadUnitList[teamPos].RemoveEffect();
	}

	public void SetCanAttack(SquadInfoType type, bool canAttack, string explanation,int pveLevel)
	{
		btnAttack.isEnabled = canAttack;
		// The explanation label is visible only while attacking is disabled.
		Utils.SetActive(lblAttackExplanation.gameObject, !canAttack);
		// The attack cost is never shown for SuperPve. For other types it follows canAttack.
		if (type == SquadInfoType.SuperPve)
		{
			Utils.SetActive(objAttackConsume, false);
		}
		else
		{
			Utils.SetActive(objAttackConsume, canAttack);
		}
		if (!canAttack)
		{
			lblAttackExplanation.text = explanation;
			Utils.SetActive(pveInfoRoot, false);
			if(type == SquadInfoType.GameLevel)
			{
				this.attackNeedPlayerLv.gameObject.SetActive(true);

				Dictionary<string, object> param = new Dictionary<string, object>();
				// The required player level comes from the current mission level's config, not
				// from the pveLevel argument.
				param.Add("player_level", GDSKit.game_level.GetInstance(App.ProxyMgr.GameLevelProxy.GetCurrectMissionLevel()).need_play_level.ToString());
				this.attackNeedPlayerLv.text = DI18n.T("dialog.game_level.need_player_level",param);
			}
			else
			{
				this.attackNeedPlayerLv.gameObject.SetActive(false);
			}
		}
		else
		{
			if(type == SquadInfoType.SuperPve)
			{
				Utils.SetActive(pveInfoRoot, true);
				Dictionary<string, object> param = new Dictionary<string, object>();
				param.Add("level", pveLevel);
				// Counts above zero and counts of zero or less get different NGUI colour tags in
				// front of the number.
				int superPveLeftAttackTimes=App.ProxyMgr.PveProxy.GetSuperPveLeftAttackTimesByLv(pveLevel);
				if(superPveLeftAttackTimes>0)
				{
					lblSuperPveAttackTimes.text = "[f0c067]"+App.ProxyMgr.PveProxy.GetSuperPveLeftAttackTimesByLv(pveLevel);
				}
				else
				{
					lblSuperPveAttackTimes.text = "[fa7800]"+App.ProxyMgr.PveProxy.GetSuperPveLeftAttackTimesByLv(pveLevel);
				}
				lblSuperPveAttackTip.text = DI18n.T("dialog.super_pve_atk_num",param);
				
				Dictionary<string, object> param2 = new Dictionary<string, object>();
				// The VIP level is looked up from the player's vipExperience, and dayLeft gives
				// the remaining SuperPve attacks for the day.
				GDSKit.vip vipData = App.ProxyMgr.VIPProxy.GetGds(App.ProxyMgr.PlayerProxy.player.vipExperience);
				param2.Add("level", vipData.vip_level);
				param2.Add("number", App.ProxyMgr.PveProxy.SuperPveLeftAttackTimes.dayLeft);
				lblSuperPveLimitTip.text = DI18n.T("dialog.super_pve_atk_num_all",param2);
				
				Int32 superLeftAttackTimeMax=App.ProxyMgr.PveProxy.SuperPveLeftAttackTimes.dayLeft;
				if(superLeftAttackTimeMax>0)
				{
					lblSuperPveLimitTimes.text = "[f0c067]"+superLeftAttackTimeMax;
				}
				else
				{
					lblSuperPveLimitTimes.text = "[fa7800]"+superLeftAttackTimeMax;
				}
			}
			else
			{
				Utils.SetActive(pveInfoRoot, false);
			}
		}
	}

	public void SetMarchTime(string timeStr)
	{
		lblMarchTime.text = timeStr;
		Utils.SetActive(lblMarchTime.gameObject, !string.IsNullOrEmpty(timeStr));
	}

	public void SetSweepHide(bool hasSweepFunc)
	{
		// Hides every sweep control. The consume info stays visible only when hasSweepFunc is true
		// and the battle is not SuperPve.
		Utils.SetActive(btnSweep.gameObject, false);
		Utils.SetActive(objSweepDetailInfo, false);
		Utils.SetActive(objSweepLimited.gameObject, false);
		if (!hasSweepFunc)
		{
			Utils.SetActive(consumeInfoObj, false);
		}else{
			if(battleType == SquadInfoType.SuperPve){
				Utils.SetActive(consumeInfoObj, false);
			}else{
				Utils.SetActive(consumeInfoObj, true);
			}
		}
	}

	public void SetSweepLimited(int openVipLevel)
	{
		// Shows the sweep button disabled, together with the VIP level that unlocks it, and hides
		// the ticket details.
		Utils.SetActive(btnSweep.gameObject, true);
		Utils.SetActive(objSweepDetailInfo, false);
		Utils.SetActive(objSweepConsume, false);
		Utils.SetActive(objSweepLimited, true);
		
		btnSweep.isEnabled = false;
		lblSweepVipOpenLevel.text = openVipLevel.ToString();
		
		GDSKit.vip vipData = App.ProxyMgr.VIPProxy.GetGds(openVipLevel);
	}

	public void SetSweepInfo(int sweepReelCount)
	{
		Utils.SetActive(btnSweep.gameObject, true);
		Utils.SetActive(objSweepDetailInfo, true);
		Utils.SetActive(objSweepConsume, true);

		// A SuperPve sweep shows no energy cost. Other types show it.
		if (battleType == SquadInfoType.SuperPve)
		{
			Utils.SetActive(objSweepEnergy, false);
		}
		else
		{
			Utils.SetActive(objSweepEnergy, true);
		}

		Utils.SetActive(objSweepLimited.gameObject, false);
		
		btnSweep.isEnabled = true;
		lblSweepOwnReelCount.text = sweepReelCount.ToString();

		// Also refreshes the daily SuperPve limit tip from the player's VIP level and dayLeft.
		Dictionary<string, object> param2 = new Dictionary<string, object>();
		GDSKit.vip vipData = App.ProxyMgr.VIPProxy.GetGds(App.ProxyMgr.PlayerProxy.player.vipExperience);
		param2.Add("level", vipData.vip_level);
		param2.Add("number", App.ProxyMgr.PveProxy.SuperPveLeftAttackTimes.dayLeft);
		lblSuperPveLimitTip.text = DI18n.T("dialog.super_pve_atk_num_all",param2);
	}

	public void HideAllGeneraSquadHead(IDraggable sender)
	{
		// Finds the slot being dragged, either the SquadUnit itself or the parent of a dragged
		// general head. Every other player slot then hides its head. ShowAllGeneralSquadHead
		// brings the heads back on both sides.
		SquadUnit g = null;
		if (sender != null)
		{
			if (sender is SquadUnit)
			{
				g = (SquadUnit)sender;
			}
			else if (sender is GeneralHeadInUI)
			{
				g = ((GeneralHeadInUI)sender).GetComponentInParent<SquadUnit>();
			}
		}
		if (mSquadUnitList != null)
		{
			for (int i = 0; i < mSquadUnitList.Count; i++)
			{
				if (mSquadUnitList[i] != null && mSquadUnitList[i] != g)
				{
					mSquadUnitList[i].HideHead();
				}
			}
		}
	}
	
	public void ShowAllGeneralSquadHead()
	{
		if (mSquadUnitList != null)
		{
			for (int i = 0; i < mSquadUnitList.Count; i++)
			{
				mSquadUnitList[i].ShowHead();
			}
		}
		if (eSquadUnitList != null)
		{
			for (int i = 0; i < eSquadUnitList.Count; i++)
			{
				eSquadUnitList[i].ShowHead();
			}
		}
	}

	public void UpdateGameLevelInfo()
	{
		if(battleType == SquadInfoType.GameLevel)
		{
			this.gamelevelInfoRoot.SetActive(true);
			this.gamelevelRewardName.text = DI18n.T("dialog.game_level.challenge_victory_rewards");

			GDSKit.game_level levelData = GDSKit.game_level.GetInstance(pvelevel);

			// Adds one drop item at 0.7 scale for each victory reward of this level. The grid is
			// then told to reposition on its next update.
			for(int i = 0; i < levelData.game_level_victory_reward.Length; i++)
			{
				GDSKit.game_level.composed_game_level_victory_reward item = levelData.game_level_victory_reward[i];

				DropItemVO vo = DropItemVO.CreatDropItemVO((proto_structs.ItemType)item.reward_type,item.reward_name,item.reward_quantity,DropItemVO.DropStyle.CountBelowIcon, true,false);
				GameObject gameObj = (GameObject)Instantiate(this.dropItemTemplate);
				Utils.AddChildAndReset(this.gamelevelRewardParent, gameObj);
				gameObj.transform.localScale = new Vector3(0.7f,0.7f,1);
				gameObj.GetComponent<DropItem>().SetData(vo);
			}


			this.gamelevelRewardParent.GetComponent<UIGrid>().repositionNow = true;
		}
		else
		{
			this.gamelevelInfoRoot.SetActive(false);
		}
	}

	public void UpdateWall()
	{
		if (this.battleType == SquadInfoType.GameLevel)
		{
			// When nothing is cached yet, this asks ResMgr to load the WallInLayout prefab. The
			// callback stores it in wallTmp, and DisPose unloads and clears it.
			if(this.wallTmp == null)
			{
				App.ResMgr.LoadAsync<GameObject>(this, "WallInLayout" , delegate(GameObject obj) {
					wallTmp = obj;
				} , delegate(string err) {
					Debug.LogError("###Load DropItem WallInLayout: " + err);
				});
			}

			GameObject go = Instantiate(this.wallTmp) as GameObject;

			Utils.AddChildAndReset(wallParent, go);

		}
	}

	public void DisPose()
	{
		if(this.wallTmp != null)
		{
			App.ResMgr.Unload("WallInLayout", typeof(GameObject));
			this.wallTmp = null;
		}
	}
	public Action hdlBtnAttackClicked;

	public void OnAttackBtnClicked()
	{
		// While AppEnv.IsFTE is set, attack clicks are ignored and the handler is not called.
		if (!AppEnv.IsFTE && hdlBtnAttackClicked != null)
		{
			hdlBtnAttackClicked();
		}
	}

	public Action hdlBtnSweepClicked;

	public void OnSweepBtnClicked()
	{
		if (hdlBtnSweepClicked != null)
		{
			hdlBtnSweepClicked();
		}
	}

	public override void CloseSelf(GUIMgr.GUIDialogWaitOption waitOption = GUIMgr.GUIDialogWaitOption.IfFailIgnore,
	                               Action afterClose = null)
	{
		// Closes through GUIMgr with a request for this dialogId. After the close, the caller's
		// callback runs first, and then, for GameLevel only, the showGameLevelLayout Lua event is
		// posted.
		GUIMgr.GUIDialogCloseRequest req = new GUIMgr.GUIDialogCloseRequest();
		req.dialogId = dialogId;
		req.waitOption = waitOption;
		req.afterClosed =  delegate {
			if (afterClose != null)
				afterClose();
			
			if(battleType == SquadInfoType.GameLevel)
			{
				App.EventMgr.PostLuaEvent("showGameLevelLayout");
			}
		};
		App.GUIMgr.CloseDialog(req);
	}
}
