/*
 * Displays a general's level, progress toward the next level and the player's shared experience
 * pool, and animates that progress when levels are gained. Start localizes the labels and decides
 * once whether the ten-times upgrade is unlocked. SetData refreshes every label and button from a
 * new general record. When animating, SetData hands both the previous and new records to a
 * coroutine that fills the bar level by level. Button clicks only forward to the assigned handler
 * delegates.
 */
using UnityEngine;
using System.Collections;

public class GeneralLevelUpItem : MonoBehaviour
{
	public UILabel lblCurrentLevel;
	
	public UILabel lblExp;
	public UIProgressBar pbExp;
	public UILabel lblExpInPool;
	public UILabel lblExpInPoolNumber;
	
	public UILabel lblBtnLevelUp;
	public UIButton btnLevelUp;	
	
	public GameObject objLevelUp;
	public UILabel lblCanNotLevelUp;
	
	public UIButton btnLevelUp10;
	public UILabel lblBtnLevelUp10;
	public UILabel lblLevelUp10LimitText;
	
	public Animator aniBtnUseItem;
	
	float expGrowDur = 0.2f;
	float expGrowInterval = 0.2f;
	
	proto_structs.General _general;
	bool btnLevelUp10IsEnabled;
	
	public System.Action<int> lvlUpHdl;
	public System.Action itemGeneralExpUseHdl;
	
	public void Start ()
	{
		lblBtnLevelUp.text = DI18n.T("button.upgrade_one_times");
		lblBtnLevelUp10.text = DI18n.T("button.upgrade_ten_times");
		
		lblCanNotLevelUp.text	= DI18n.T("common.max_level");
		
		lblExpInPool.text = DI18n.T("common.own_general_exp")+":";
		lblLevelUp10LimitText.text = DI18n.T("dialog.general.stats.upgrade_ten_times.level_limit");
		
		// Unlocked once the player's level reaches the limit; with limit 25, a level-24 player
		// gets a disabled button and the limit text.
		btnLevelUp10IsEnabled = GetLimitLevelParameter() > App.ProxyMgr.PlayerProxy.player.level ? false:true;
		
		Utils.SetActive(lblLevelUp10LimitText.gameObject, !btnLevelUp10IsEnabled);
		
		btnLevelUp10.isEnabled = btnLevelUp10IsEnabled && App.ProxyMgr.PlayerProxy.player.shareExp > 0;
	}
	
	public void SetData(proto_structs.General general, int maxLevel, bool animationing, bool lvlUp)
	{
		if(animationing){
			// Starts the coroutine before _general is overwritten below, so it receives the old
			// record next to the new one.
			App.TaskMgr.Exec(SetDataCo(maxLevel, _general, general));
		}

		_general = general;
		lblCurrentLevel.text = general.level.ToString();
		
		if(general.level < maxLevel) 
		{
			// Experience needed for the next level; for example, curexp 50 against 200 gives a bar
			// value of 0.25.
			int exp = (int)GDSKit.general_level.GetInstance(general.level+1).general_exp;
			
			lblExp.text = UILabel.FormateNumberText(general.curexp.ToString(), UILabel.NumShowType.Full) + " / " + UILabel.FormateNumberText(exp.ToString(), UILabel.NumShowType.Full);
			pbExp.value = (float)general.curexp/(float)exp;

			objLevelUp.SetActive(true);
			lblCanNotLevelUp.gameObject.SetActive(false);
		}
		else
		{
			objLevelUp.SetActive(false);
			lblCanNotLevelUp.gameObject.SetActive(true);		//엠엑스 레벨 도달
		}

		lblExpInPoolNumber.text = App.ProxyMgr.PlayerProxy.player.shareExp.ToString();
		
		GetComponent<GUIAnchor>().SetDirty();

		btnLevelUp.isEnabled = App.ProxyMgr.PlayerProxy.player.shareExp > 0;
		
		// The use-item button pulses only when the pool is empty and the player holds at least one
		// general-experience item.
		if(!btnLevelUp.isEnabled && CheckGeneralExpItemAction())
			aniBtnUseItem.enabled = true;
		else
		{
			aniBtnUseItem.enabled = false;
			aniBtnUseItem.transform.localScale = Vector3.one;
		}
		
		btnLevelUp10.isEnabled = App.ProxyMgr.PlayerProxy.player.shareExp > 0 && btnLevelUp10IsEnabled;
		
		btnLevelUp.gameObject.SetActive(general.level < maxLevel);
	}
	
	IEnumerator SetDataCo(int maxLevel, proto_structs.General oldGeneral, proto_structs.General newGeneral)
	{
		int curGeneralLvl = oldGeneral.level;
		
		// After a level-up, only the last level boundary is animated. Trace old level 3 and new
		// level 5 with curexp 10: at level 4 the bar fills from 0 to 1, then LevelUpOnce runs and
		// the wait follows. At level 5 the bar fills from 0 to 10 divided by the level-6
		// requirement.
		if(newGeneral.level > oldGeneral.level)
			curGeneralLvl = newGeneral.level-1;
		
		
		while(curGeneralLvl <= newGeneral.level)
		{
			if(curGeneralLvl < maxLevel)
			{
				int exp = (int)GDSKit.general_level.GetInstance(curGeneralLvl+1).general_exp;
				float newVal = newGeneral.level > curGeneralLvl ? 1: (float)newGeneral.curexp/(float)exp ;
				float oldVal = curGeneralLvl > oldGeneral.level ? 0: (float)oldGeneral.curexp/(float)exp;
				
				yield return ExpUpInOneLevel(oldVal, newVal);
			}
	
			// The pause is skipped on the final level, so the coroutine ends right after that
			// level's fill.
			if(curGeneralLvl < newGeneral.level)
			{
				yield return LevelUpOnce();
				yield return Task.Wait(expGrowInterval);
			}
			curGeneralLvl++;
		}
	}
	
	IEnumerator ExpUpInOneLevel(float oldVal, float newVal)
	{
		
		if(App.SoundMgr != null)
		{
		}
		
		if(pbExp == null)
			yield break;
		
		FloatPropertyUpdateAnimation ani = new FloatPropertyUpdateAnimation(pbExp, oldVal, newVal, "value", expGrowDur);
		
		yield return ani.DoAnimation();
	}
	
	IEnumerator LevelUpOnce()
	{
		if(App.SoundMgr != null)
		{
		}
		
		yield break;
	}
	
	bool CheckGeneralExpItemAction()
	{
		foreach(var item in App.ProxyMgr.PlayerItemProxy.itemsDict)
		{
			var itemInfo = GDSKit.item.GetInstance(item.Key);
			// Returns on the first matching item held, regardless of quantity.
			if(itemInfo.item_type.Equals(7))//젠너럴 경험치 획득 아이템
				return true;
		}
		return false;
	}
	
	public void OnLevelUpClick()
	{
		// Handlers receive how many level-ups were requested: 1 here, 10 below.
		if(lvlUpHdl != null)
			lvlUpHdl(1);
	}
	
	public void OnLevelUp10Click()
	{
		if(lvlUpHdl != null)
			lvlUpHdl(10);
	}
	
	public void OnBtnGeneralExpUseClick()
	{
		if(itemGeneralExpUseHdl != null)
			itemGeneralExpUseHdl();
	}
	
	void OnDestroy()
	{
		if(pbExp != null)
			Go.killAllTweensWithTarget(pbExp);
	}
	
	int GetLimitLevelParameter()
	{
		// Falls back to a level limit of 25 when the parameter is absent.
		return GDSKit.parameter.HasInstance("general_upgrade_ten_times_unlock") ? System.Convert.ToInt32(GDSKit.parameter.GetInstance("general_upgrade_ten_times_unlock").parameter_value):25;
	}
}
