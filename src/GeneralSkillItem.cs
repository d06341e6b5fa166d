/*
 * Shows one skill row for a general. SetData stores the skill and general and fills in the icon,
 * name, level and description. It decides whether the skill is unlocked, then shows either an
 * unlock-condition label or an upgrade group whose button is enabled only when the player has
 * enough silver and skill books. It ends by computing the row height and resizing the background.
 * GetHeight returns the height from the latest SetData call, so callers lay out the row before
 * asking for it. Clicks play an effect and go to levelUpHdl, and effects are reset when the row is
 * disabled.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 武将卡片中间技能界面滚动框中的技能选项
/// </summary>
public class GeneralSkillItem : MonoBehaviour
{
    /// <summary>
    /// 武将技能图标
    /// </summary>
    public UISprite sprSkill;

    /// <summary>
    /// 等级不足时显示的技能图标
    /// </summary>
    public UISprite sprSkillInvalid;

    /// <summary>
    /// 技能名称
    /// </summary>
    public UILabel lblSkillName;

    /// <summary>
    /// 第一行技能说明
    /// </summary>
    public UILabel lblSkillDesc1;

    /// <summary>
    /// 技能可激活需要武将达到的等级
    /// </summary>
    public UILabel lblSkillReachLevel;

    /// <summary>
    /// 技能可提升的等级
    /// </summary>
    public UILabel lblSkillLevel;

    /// <summary>
    /// 用于响应提升武将技能的按钮
    /// </summary>
    public UIButton btnLevelup;
    /// <summary>
    /// 提升等级的箭头
    /// </summary>
    public UISprite arrowUp;

    /// <summary>
    /// 技能已满级标签的ui
    /// </summary>
    public UILabel lblLevlMax;

    /// <summary>
    /// 已激活的技能说明使用的颜色
    /// </summary>
    public Color _skillDescColor = Color.black;

    /// <summary>
    /// 已激活的buff技能数值特殊颜色
    /// </summary>
    public Color validColor1;

    /// <summary>
    /// 已激活的技能数值差异开来来显示
    /// </summary>
    public Color skillBuffValueColor;

    /// <summary>
    /// 在底部到技能项部的很小高度
    /// </summary>
    private static float bottomItemStartY = -138f;

    /// <summary>
    /// 整个技能项的底部到每一个ui底部的高度间隙
    /// </summary>
    private static float bottomGap = 5f;

    /// <summary>
    /// Called by OnLevelUpClick with this row; when it is null, a click plays no effect and does
    /// nothing else.
    /// </summary>
    public System.Action<GeneralSkillItem> levelUpHdl;

    public GameObject levelUpEffectTemplate;

    public GameObject unlockEffectTemplate;

    public GUIAnchor bgAnchor;

    public GameObject skillUpgradeGroup;

    public float skillUpgradeGroupHeight = 40f;

    public UILabel lblSilverCost;
    public UILabel lblItemCost;

    /// <summary>
    /// Cost label colors: SetData first resets both labels to normalCostColor, then paints only the
    /// costs the player cannot pay with lackCostColor.
    /// </summary>
    private static Color lackCostColor = new Color(250f / 255f, 120f / 255f, 0f / 255f);
    private static Color normalCostColor = new Color(240f / 255f, 192f / 255f, 103f / 255f);
    /// <summary>
    /// Tint of the level-up arrow, chosen with the button's enabled state.
    /// </summary>
    private static Color btnEnableColor = new Color(255f / 255f, 90f / 255f, 0f / 255f);
    private static Color btnDisEnableColor = new Color(0f / 255f, 0f / 255f, 0f / 255f);

    /// <summary>
    /// Row height in local units, written at the end of SetData and returned by GetHeight; it stays
    /// 0 until SetData runs.
    /// </summary>
    private float mheght = 0;

    private SkillFinalInfo _skill;
    private proto_structs.General _general;

    //相对于底层数据的索引
    public int skillIndex = 0;

    /// <summary>
    /// Reset to null after every level-up click.
    /// </summary>
    public string cannotLevelupMsg = null;

    /// <summary>
    /// Uses the effect list if there is one, otherwise the buff list; if both are null the label
    /// keeps the empty text SetData gave it. Parameter names run "skill_value", "skill_value2",
    /// "skill_value3" for three entries.
    /// </summary>
    private void SetSkillDesc(UILabel label, SkillFinalInfo info, bool skillAvailable)
    {
        if (info.effectInfoList != null)
        {
            int cnt = info.effectInfoList.Count;
            var paraList = new Tupple<string, string, Color>[cnt];
            for (int i = 0; i < cnt; ++i)
            {
                // Percentage values are scaled so that 0.15 is shown as "15.00" ({0:F} gives two
                // decimals); other values are shown as stored.
                float multiplier = ((info.effectInfoList[i].valueType == SkillFinalInfoDef.ValueType.Percentage) ? 100 : 1);
                paraList[i] = new Tupple<string, string, Color>("skill_value" + (i == 0 ? string.Empty : (i + 1).ToString()),
                    string.Format("{0:F}", info.effectInfoList[i].value * multiplier),
                    skillAvailable ? skillBuffValueColor : Color.gray);
            }
            // The key is built from the lower-cased skill name. A locked skill renders both the
            // text and the values in gray.
            label.text = Utils.DI18N_NGUIStringWithColors("general_skill." + info.skillName.ToLower() + ".desc",
                skillAvailable ? _skillDescColor : Color.gray, paraList);

        }
        else if (info.buffInfoList != null)
        {
            int cnt = info.buffInfoList.Count;
            var paraList = new Tupple<string, string, Color>[cnt];
            for (int i = 0; i < cnt; ++i)
            {
                // Buff values are always multiplied by 100, so 0.2 is shown as "20.00".
                paraList[i] = new Tupple<string, string, Color>(
                    "buff_value" + (i == 0 ? string.Empty : (i + 1).ToString()),
                    string.Format("{0:F}", info.buffInfoList[i].buffValue * 100f),
                    skillAvailable ? skillBuffValueColor : Color.gray);
            }

            label.text = Utils.DI18N_NGUIStringWithColors("general_skill." + info.skillName.ToLower() + ".desc",
                skillAvailable ? _skillDescColor : Color.gray, paraList);
        }
    }

    //更新Data
    public void SetData(SkillFinalInfo skill, GeneralProxy.GeneralFinalInfo generalInfo,proto_structs.General general)
    {
        _skill = skill;
        _general = general;

        string icon = skill.skillIcon;
        sprSkillInvalid.spriteName =
        sprSkill.spriteName = icon;

        lblSkillName.text = DI18n.T("general_skill." + skill.skillName + ".name");
        lblSkillLevel.text = "Lv " + skill.level;

        // Reads the unlock level of the slot whose position equals skillIndex, so skillIndex must
        // be set before this call.
        int reachLevel = (int)generalInfo.skills.Find(skl => { return skl.skill_position == skillIndex; }).skill_unlock_level;
        bool allow1 = skillIndex < general.skillInfos.Count && general.skillInfos[skillIndex].level != 0;
        // Unlocked when evolveTimes reaches the unlock level, or when the general already has a
        // nonzero level in this slot. Example: unlock 3, evolveTimes 2, slot level 1 gives an
        // unlocked skill.
        bool skillAvailable = general.evolveTimes >= reachLevel || allow1;

        lblSkillReachLevel.gameObject.SetActive(!skillAvailable);
        lblSkillLevel.gameObject.SetActive(skillAvailable);

        lblSkillDesc1.text = string.Empty;
        SetSkillDesc(this.lblSkillDesc1, skill, skillAvailable);
        if (!skillAvailable)
        {
            Dictionary<string, object> paras = new Dictionary<string, object>();
            paras.Add("skill_unlock_level", reachLevel);
            lblSkillReachLevel.GetComponent<UILabel>().text = DI18n.T("dialog.general.skill.unlockcondition", paras);
            lblSkillName.color = UnityEngine.Color.gray;
        }
        else
        {
            lblSkillName.color = validColor1;
        }

        sprSkill.gameObject.SetActive(skillAvailable);
        sprSkillInvalid.gameObject.SetActive(!skillAvailable);

        // Level 20 counts as maximum: the max label shows and the button's parent and the cost
        // group are hidden.
        bool skillReachedMaxLevel = skill.level >= 20;
        lblLevlMax.gameObject.SetActive(skillReachedMaxLevel);
        btnLevelup.GetComponent<Transform>().parent.gameObject.SetActive(skillAvailable && (!skillReachedMaxLevel));

        if (skillAvailable && (!skillReachedMaxLevel))
        {
            skillUpgradeGroup.SetActive(true);
            lblSilverCost.text = skill.skillUpgradeSilverCost.ToString();
            lblItemCost.text = skill.skillUpgradeItemCost.ToString();

            lblSilverCost.color = normalCostColor;
            lblItemCost.color = normalCostColor;
            // Silver is compared as ulong, so the int cost is cast before the check.
            bool notEngoughSilver = App.ProxyMgr.CityProxy.GetResource(CityProxy.ResType.SILVER) < (ulong)_skill.skillUpgradeSilverCost;
            bool notEngoughItem = App.ProxyMgr.PlayerItemProxy.GetSkillBookCount() < _skill.skillUpgradeItemCost;
            // A shortage of either cost disables the button, and only the cost that is short turns
            // orange.
            if (notEngoughSilver || notEngoughItem)
            {
                btnLevelup.isEnabled = false;
                arrowUp.color = btnDisEnableColor;
                if (notEngoughSilver)
                {
                    lblSilverCost.color = lackCostColor;
                }
                if (notEngoughItem)
                {
                    lblItemCost.color = lackCostColor;
                }
            }
            else
            {
                btnLevelup.isEnabled = true;
                arrowUp.color = btnEnableColor;
            }
        }
        else
        {
            skillUpgradeGroup.SetActive(false);
        }
        
        //高度布局定位
        float top = lblSkillDesc1.transform.localPosition.y;
        // The bottom of the description is its local y minus its height. It is clamped to
        // bottomItemStartY, so a row is never shorter than that. Example: y -60 and height 50 give
        // -110, clamped to -138, so mheght is 138 + 5 = 143.
        top -= lblSkillDesc1.height;
        if (top >= bottomItemStartY)
        {
            top = bottomItemStartY;
        }
        mheght = Mathf.Abs(top);
        mheght += bottomGap;

        float itemHeight = lblSkillReachLevel.height;
        // A locked row adds the unlock label's height, an upgradable row adds
        // skillUpgradeGroupHeight, and a maxed row adds nothing. Either element is placed
        // bottomGap below the description.
        if (!skillAvailable)
        {
            lblSkillReachLevel.transform.SetLocalY(top - bottomGap);
            mheght += itemHeight;
        }

        if (skillAvailable && (!skillReachedMaxLevel))
        {
            itemHeight = skillUpgradeGroupHeight;
            skillUpgradeGroup.transform.SetLocalY(top - bottomGap);
            mheght += itemHeight;
        }

        // The anchor's Width gets the total minus one gap. Example: 143 + 40 = 183 gives 178.
        bgAnchor.Width = (mheght - bottomGap);
        bgAnchor.SetDirty();
    }

    public void OnLevelUpClick()
    {
        if (this.levelUpHdl != null)
        {
            // The effect plays before the handler runs, and only when a handler is set.
            PlayLevelUpEffect();
            this.levelUpHdl(this);
        }

        this.cannotLevelupMsg = null;
    }

    private void PlayLevelUpEffect()
    {
        App.SoundMgr.Play("se_other_skillup");
        // Turning the object off and back on restarts the effect even while it is still playing.
        levelUpEffectTemplate.SetActive(false);
        levelUpEffectTemplate.SetActive(true);
    }

    private void PlayUnlockEffectImp()
    {
        unlockEffectTemplate.SetActive(false);
        unlockEffectTemplate.SetActive(true);
    }

    private IEnumerator PlayUnlockEffectCo()
    {
        PlayUnlockEffectImp();
        yield break;
    }

    public void PlayUnlockEffect()
    {
        // Shows the unlock effect after a 0.2-second delay by running the coroutine through a
        // DelayTask.
        App.TaskMgr.Exec(new DelayTask(PlayUnlockEffectCo(), 0.2f));
    }

    void OnDisable()
    {
        // Hides both effects so they do not show again when the row is re-enabled.
        levelUpEffectTemplate.SetActive(false);
        unlockEffectTemplate.SetActive(false);
    }

    public float GetHeight()
    {
        return mheght;
    }
}
