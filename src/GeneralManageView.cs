/*
 * Runs the general-management screen for the selected general. Init builds the info, skills, combo
 * and equipment sub-panels from prefabs under their anchors; the enhancement panel is built
 * separately through LoadGeneralEnhancement. InitSwapButtons locks the enhance, skill and
 * equipment tabs by player level and sets upgrade-hint predicates that read generalInfo each time
 * they are evaluated. Tab changes go to enterSkillHandler or UpdateCombHandle, and then the spine
 * animation is frozen or resumed. Effects replay by switching their GameObjects off and on, and
 * OnDisable turns all of them off and resets the star animations.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class GeneralManageView : GUIView
{
	const int maxStarObjs = 5;
	/// <summary>
	/// Sprite names ShowStars assigns: starNormal to plain stars and starGood to the gold stars
	/// counted beyond five.
	/// </summary>
	const string starNormal = "general_star1";
	const string starGood = "general_star2";
	
	public GeneralItemGrid generalGrid;
	public UILabel lblGeneralName;
	public UILabel lblGeneralLevel;
	public LoadTexture texGeneral;
	public UISprite sprGeneralQuality;
	public Action enterSkillHandler;
	public GameObject levelUpEffectTemplate;
	public GameObject evolveEffectTemplate;
	public GameObject evolveEffectNormlTemplate;
	public GameObject evoleEffectGoodTemplate;
	public GameObject enhanceEffectTemplate;
	public GameObject rebornEffectTemplate;
	public GameObject generalDisplay;
	public GameObject spineRoot;
	public UIGrid starGrid;
	public UISprite recTroop;
	public UILabel lblNoGenerals;
	public UILabel lblNoGeneralContent;
	public GameObject gnrMgrSwapButtons;
	public UIToggle tglCombo;
	public UIToggle tglInfo;
	public UIToggle tglSkill;
	public UIToggle tglEquipment;
	public UIToggle tglEnhance;
	public UIButton btnEnhanceLock;
	public UIButton btnSkillLock;
	public UIButton btnEquipmentLock;

	public UpgradeHintFlag levelUpHint;
	public UpgradeHintFlag enhanceHint;
	public UpgradeHintFlag skillHint;
	public UpgradeHintFlag equipmentHint;


	public GameObject generalInfoAnchor;
	public GameObject generalEnhancementAnchor;
	public GameObject generalSkillsAnchor;
	public GameObject generalEquipmentAnchor;
	public GameObject generalComboAnchor;

	public GeneralInfo generalInfo;
	public GeneralEnhancement generalEnhancement;
	public GeneralSkills generalSkills;
	public GeneralEquipment generalEquipment;
	public GeneralCombo generalStatus;

	public GameObject generalSkillsTemplate;
	public GameObject generalEnhancementTemplate;
	public GameObject generalInfoTemplate;
	public GameObject generalStatusTemplate;
	public GameObject generalEquipmentTemplate;
	[HideInInspector]
	public Color[] qualityColors;
	[HideInInspector]
	public SkeletonAnimation spineAnimation;
	/// <summary>
	/// Skeleton tint values: 1.0 is full colour, and 144/255 (about 0.565) dims the general while
	/// the equipment tab is selected.
	/// </summary>
	private static float generalNormalColor = 1.0f;
	private static float generalStaticColor = 144.0f/255.0f;

	/// <summary>
	/// Set true when a star effect starts and cleared by OnAnimFinish one second later.
	/// </summary>
	private bool isAnimReposition = false;
	/// <summary>
	/// The star whose effect is running, so that OnAnimFinish can reset it.
	/// </summary>
	private Transform animStarTran;

	/// <summary>
	/// The hint predicates set in InitSwapButtons read generalInfo only when evaluated and return
	/// false while it is null, so they can be set before LoadGeneralInfos creates it.
	/// </summary>
	public void Init() {
		lblNoGenerals.text = DI18n.T("dialog.general.no.general");
		lblNoGeneralContent.text = DI18n.T("dialog.general.no.select.general");
		InitSwapButtons();

		LoadGeneralInfos();
		LoadGeneralSkills();
		LoadGeneralStatus();
		LoadGeneralEquipment();
		// The grid template must carry a GeneralItem component, or this line throws.
		qualityColors = generalGrid.itemTemplate.GetComponent<GeneralItem>().qualityColor;
    }

	// init buttons that indicating general's property
	public void InitSwapButtons() {
		InitStaticLabels();

		var userLevel = App.ProxyMgr.PlayerProxy.player.level;

		// A feature unlocks when the player level is at least its configured player_level. For
		// example, level 20 against a requirement of 25 leaves the toggle disabled, shows the lock
		// button and hides the hint.
		var enhanceUnlocked = userLevel >= App.GDSMgr.Getfunction_unlock("general_enhance").player_level;
		var skillUnlocked = userLevel >= App.GDSMgr.Getfunction_unlock("general_skill").player_level;
		var equipmentUnlocked = userLevel >= App.GDSMgr.Getfunction_unlock("equipment").player_level;

		tglEnhance.enabled = enhanceUnlocked;
		btnEnhanceLock.gameObject.SetActive(!enhanceUnlocked);
		enhanceHint.gameObject.SetActive(enhanceUnlocked);
		// Evaluated by the hint flag. It is false when no general with an id is shown.
		enhanceHint.hdlActive = () => {
			if(generalInfo != null && generalInfo.generalVO != null && generalInfo.generalVO.id != null) {
				return UpgradeHintFunc.CanGeneralEnhanceOrEnvolve(generalInfo.generalVO.id);
			}
			return false;
		};

		tglSkill.enabled = skillUnlocked;
		btnSkillLock.gameObject.SetActive(!skillUnlocked);
		skillHint.gameObject.SetActive(skillUnlocked);
		skillHint.hdlActive = () => {
			if(generalInfo != null && generalInfo.generalVO != null && generalInfo.generalVO.id != null) {
				return UpgradeHintFunc.CanGenralSkillLevelUp(generalInfo.generalVO.id);
			}
			return false;
		};

		// Unlike the other hints, the level-up hint is not gated by player level, and its active
		// state is left unchanged.
		levelUpHint.hdlActive = () => {
			if(generalInfo != null && generalInfo.generalVO != null && generalInfo.generalVO.id != null) {
				return UpgradeHintFunc.CanGeneralLevelUp(generalInfo.generalVO.id);
			}
			return false;
		};

		tglEquipment.enabled = equipmentUnlocked;
		btnEquipmentLock.gameObject.SetActive(!equipmentUnlocked);
		equipmentHint.gameObject.SetActive(equipmentUnlocked);
		equipmentHint.hdlActive = () => {
			if(generalInfo != null && generalInfo.generalVO != null && generalInfo.generalVO.id != null) {
				return UpgradeHintFunc.IsHasEquipmentCanWear(generalInfo.generalVO.id);
			}
			return false;
		};

	}

	/// <summary>
	/// Writes the same text to every UILabel under each toggle, so all label children of one toggle
	/// match.
	/// </summary>
	void InitStaticLabels() {
		var lblsInInfoTgl = tglInfo.GetComponentsInChildren<UILabel>();
		foreach(var lbl in lblsInInfoTgl) {
			lbl.text = DI18n.T("button.upgrade");
		}

		var lblsInEnhanceTgl = tglEnhance.GetComponentsInChildren<UILabel>();
		foreach(var lbl in lblsInEnhanceTgl) {
			lbl.text = DI18n.T("button.increase_star");
		}

		var lblsInSkillGl = tglSkill.GetComponentsInChildren<UILabel>();
		foreach(var lbl in lblsInSkillGl) {
			lbl.text = DI18n.T("button.skill");
		}

		var lblsInEquipmentTgl = tglEquipment.GetComponentsInChildren<UILabel>();
		foreach(var lbl in lblsInEquipmentTgl) {
			lbl.text = DI18n.T("button.equipment");
		}

		var lblsInComboTgl = tglCombo.GetComponentsInChildren<UILabel>();
		foreach(var lbl in lblsInComboTgl) {
			lbl.text = DI18n.T("button.status");
		}
	}

	public void LoadGeneralStatus() {
		// Each sub-panel is instantiated under its anchor at local y -5000.
		var combInstance = Utils.AddPrefab(generalStatusTemplate, generalComboAnchor, new Vector3(0, -5000, 0));
		generalStatus = combInstance.GetComponent<GeneralCombo>();	
	}

	public void LoadGeneralEquipment()
	{
		var instance = Utils.AddPrefab(generalEquipmentTemplate, generalEquipmentAnchor, new Vector3(0, -5000, 0));
		generalEquipment = instance.GetComponent<GeneralEquipment>();
	}

	public void LoadGeneralEnhancement(Action callback) {
		var enhanceInstance = Utils.AddPrefab(generalEnhancementTemplate, generalEnhancementAnchor, new Vector3(0, -5000, 0));
		generalEnhancement = enhanceInstance.GetComponent<GeneralEnhancement>();
		// Called synchronously, right after generalEnhancement is assigned.
		callback();
	}

	void LoadGeneralInfos() {
		var instance = Utils.AddPrefab(generalInfoTemplate, generalInfoAnchor, new Vector3(0, -5000, 0));
		generalInfo = instance.GetComponent<GeneralInfo>();
	}

	void LoadGeneralSkills() {
		var instance = Utils.AddPrefab(generalSkillsTemplate, generalSkillsAnchor, new Vector3(0, -5000, 0));
		generalSkills = instance.GetComponent<GeneralSkills>();
	}

	public Action UpdateCombHandle;

	/// <summary>
	/// The skill tab takes precedence over the combo tab. The combo anchor is activated before
	/// UpdateCombHandle runs, and the animation state is updated in every case.
	/// </summary>
	public void OnToggleValueChanged() {
		if(tglSkill.value && enterSkillHandler != null) {
			enterSkillHandler ();
		} else if(tglCombo.value && UpdateCombHandle != null) {
			generalComboAnchor.SetActive(true);
			UpdateCombHandle ();
		}

		SetGeneralAnimationState();
	}

	/// <summary>
	/// With the equipment tab on, timeScale 0 freezes the skeleton and the tint dims it. Any other
	/// tab restores speed 1 and full colour.
	/// </summary>
	public void SetGeneralAnimationState() {
		if (spineAnimation != null)
		{
			if (tglEquipment.value)
			{
				spineAnimation.timeScale = 0;
				spineAnimation.skeleton.R = generalStaticColor;
				spineAnimation.skeleton.G = generalStaticColor;
				spineAnimation.skeleton.B = generalStaticColor;
			}
			else
			{
				spineAnimation.timeScale = 1.0f;
				spineAnimation.skeleton.R = generalNormalColor;
				spineAnimation.skeleton.G = generalNormalColor;
				spineAnimation.skeleton.B = generalNormalColor;;
			}
		}
	}

	/// <summary>
	/// Turning the object off before on restarts the effect even while it is still playing.
	/// </summary>
	public void PlayLevelUpEffect() {
		levelUpEffectTemplate.SetActive(false);
		levelUpEffectTemplate.SetActive(true);
	}

	/// <summary>
	/// More than 5 evolutions plays the good effect: 6 plays good, 5 or the default 0 plays normal.
	/// The other variant is switched off, so only one of them shows.
	/// </summary>
	public void PlayEvolveEffect(int evoleTimes = 0) {
		if (evoleTimes > 5)
		{
			evoleEffectGoodTemplate.SetActive(false);
			evoleEffectGoodTemplate.SetActive(true);
			evolveEffectNormlTemplate.SetActive(false);
		}
		else
		{
			evoleEffectGoodTemplate.SetActive(false);
			evolveEffectNormlTemplate.SetActive(false);
			evolveEffectNormlTemplate.SetActive(true);
		}
	}

	public void PlayEnhanceEffect() {
		enhanceEffectTemplate.SetActive(false);
		enhanceEffectTemplate.SetActive(true);
	}

	public void PlayRebornEffect() {
		rebornEffectTemplate.SetActive(false);
		rebornEffectTemplate.SetActive(true);
	}

	private void OnDisable()
	{
		levelUpEffectTemplate.SetActive(false);
		evolveEffectTemplate.SetActive(false);
		rebornEffectTemplate.SetActive(false);
		enhanceEffectTemplate.SetActive(false);
		evolveEffectNormlTemplate.SetActive(false);
		evoleEffectGoodTemplate.SetActive(false);

		// Clears any star effect that was left running when the view was hidden.
		for (int i = 0; i < starGrid.transform.childCount; i++)
		{
			ResetEffect(starGrid.transform.GetChild(i));
		}
	}

	/// <summary>
	/// Activates the first count star children and hides the rest, so count 0 hides every star.
	/// When count is above 5, the first count-5 stars are gold: count 7 gives stars 1–2 gold and
	/// 3–5 plain. That branch indexes five stars, so starGrid needs at least five children.
	/// </summary>
	public void ShowStars(int count, bool showNewStarAnim = false) 
	{
		// 获取全部星星
		List<Transform> starList = new List<Transform>();
		for (int i = 0; i < starGrid.transform.childCount; i++)
		{
			starList.Add(starGrid.transform.GetChild(i));
		}

		// 通过激活显示星星
		for (int i = 1; i <= starList.Count; i++)
		{
			starList[i - 1].gameObject.SetActive(i <= count);
		}

		// 设置星星为金银星
		// 如果加星未加满，则满的星星显示金色，其余显示银色
		if (count > 5)
		{
			int goodStarCount = count - 5;
			for (int i = 0; i < 5; i++)
			{
				var starSprite = starList[i].GetComponent<UISprite>();
				if (i < goodStarCount)
				{
					starSprite.spriteName = starGood;
				}
				else
				{
					starSprite.spriteName = starNormal;
				}
			}
		}
		else
		{
			for (int i = 0; i < count; i++)
			{
				var starSprite = starList[i].GetComponent<UISprite>();
				starSprite.spriteName = starNormal;
			}
		}
		// Tells the UIGrid to lay out its active children again.
		starGrid.repositionNow = true;
	}

	/// <summary>
	/// Shows a confirmation dialog that names the player level needed to unlock enhancement.
	/// </summary>
	public void OnBtnEnhanceLockClicked() {

		Dictionary<string, object> args = new Dictionary<string, object>();
		args.Add("player_level", App.GDSMgr.Getfunction_unlock("general_enhance").player_level);
		string message = DI18n.T("popup.general_enhance.unlock_level", args);
		App.GUIMgr.OpenDialog(GUIDialogId.Confirmation, message, null, null);
	}

	public void OnBtnSkillLockClicked() {

		Dictionary<string, object> args = new Dictionary<string, object>();
		args.Add("player_level", App.GDSMgr.Getfunction_unlock("general_skill").player_level);
		string message = DI18n.T("popup.general_skill.unlock_level", args);
		App.GUIMgr.OpenDialog(GUIDialogId.Confirmation, message, null, null);
	}

	public void OnBtnEquipmentLockClicked() {
		
		Dictionary<string, object> args = new Dictionary<string, object>();
		args.Add("player_level", App.GDSMgr.Getfunction_unlock("equipment").player_level);
		string message = DI18n.T("popup.general_equipment.unlock_level", args);
		App.GUIMgr.OpenDialog(GUIDialogId.Confirmation, message, null, null);
	}

	/// <summary>
	/// Restarts the star's Animator by reactivating the star object, restarts its EF_ani_xingxing
	/// child, and schedules OnAnimFinish after one second through Invoke.
	/// </summary>
	private void ShowStarEffect(Transform starTran) {
		isAnimReposition = true;
						
		Transform starAnimTran = starTran.FindChild("EF_ani_xingxing");		
		Animator animator = starTran.GetComponent<Animator>();
		GameObject animatorGo = starTran.gameObject;
		if (animator != null) 
		{
			animator.enabled = true;
			animatorGo.SetActive(false);
			animatorGo.SetActive(true);
		}
		if (starAnimTran != null) 
		{
			starAnimTran.gameObject.SetActive(false);
			starAnimTran.gameObject.SetActive(true);
		}

		animStarTran = starTran;

		Invoke("OnAnimFinish", 1.0f);
	}

	/// <summary>
	/// Hides the star's effect child and disables its Animator. Either part may be absent.
	/// </summary>
	private void ResetEffect(Transform starTran)
	{
		Transform starAnimTran = starTran.FindChild("EF_ani_xingxing");		
		Animator animator = starTran.GetComponent<Animator>();
		if (starAnimTran != null) 
		{
			starAnimTran.gameObject.SetActive(false);
		}
		if (animator != null) 
		{
			animator.enabled = false;
		}
	}

	/// <summary>
	/// Resets the remembered star, re-lays out the grid and clears the animation state.
	/// </summary>
	private void OnAnimFinish() 
	{
		if (animStarTran != null)
		{
			ResetEffect(animStarTran);
		}
		starGrid.repositionNow = true;
		isAnimReposition = false;
		animStarTran = null;
	}

	/// <summary>
	/// The combo panel is updated only while the combo tab is selected.
	/// </summary>
	public void UpdateComboInfo(List<GeneralProxy.GeneralCombInfo> data, Dictionary<string, int> propsDic) {
		if (tglCombo.value) {
			generalStatus.SetData(data, propsDic);
		}
	}
}
