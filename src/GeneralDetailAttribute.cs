/*
 * Fills a general's detail panel with nine localized stat name and value pairs, a vertical stack
 * of skill items built from a template, and a source line placed below the skills. SetData must
 * run before GetHeight, because GetHeight reads the source label's position, which SetData sets.
 * When asked, SetData also attaches a press handler to each stat collider. On press, that handler
 * looks up a hint key by the collider's index, places the tip near the collider and fades the tip
 * panel in. On release it fades the panel out.
 */
using UnityEngine;
using System.Collections.Generic;
using GDSKit;

public class GeneralDetailAttribute : MonoBehaviour
{
    public UIGrid properties;
    public UIGrid values;
    public UIGrid skills;
    public UILabel generalSource;

    public UILabel lbprop0; //攻
    public UILabel lbprop1; //防
    public UILabel lbprop2; //血
    public UILabel lbprop3; //统
    public UILabel lbprop4; //成
    public UILabel lbprop5; //命
    public UILabel lbprop6; //闪
    public UILabel lbprop7; //暴
    public UILabel lbprop8; //贯

    public UILabel lbvalue0;
    public UILabel lbvalue1;
    public UILabel lbvalue2;
    public UILabel lbvalue3;
    public UILabel lbvalue4;
    public UILabel lbvalue5;
    public UILabel lbvalue6;
    public UILabel lbvalue7;
    public UILabel lbvalue8;
    public GameObject skillItemTemplate;

    public List<GameObject> propColliders;
    public UIPanel tipPnl;
    public UILabel tipLb;
    public UISprite tipBg;

    public Transform propTipTran;
    List<string> propTipKeys;

    public void SetData(proto_structs.General ge, GeneralProxy.GeneralFinalInfo generalFinalInfo, bool setTip = false)
    {
        string lowName = generalFinalInfo.name.ToLower();
        generalSource.text = DI18n.T("general." + lowName + ".how_to_get");

        lbprop0.text = DI18n.T("common.attack");
        // Attack, defence, life, leadership and grow rate take level, enhance count and evolve
        // count, while hit, dodge, crit and impale below take the level only.
        lbvalue0.text = generalFinalInfo.GetFinalAttack(ge.level, ge.enhanseTimes, ge.evolveTimes).ToString();
        lbprop1.text = DI18n.T("common.defense");
        lbvalue1.text = generalFinalInfo.GetFinalDefence(ge.level, ge.enhanseTimes, ge.evolveTimes).ToString();
        lbprop2.text = DI18n.T("common.life");
        lbvalue2.text = generalFinalInfo.GetFinalLife(ge.level, ge.enhanseTimes, ge.evolveTimes).ToString();
        lbprop3.text = DI18n.T("common.leadership");

        // A positive finalLeaderShip on the general is shown as is, and zero or negative falls
        // back to the computed leadership.
        if (ge.finalLeaderShip > 0)
            lbvalue3.text = ge.finalLeaderShip.ToString();
        else
            lbvalue3.text = generalFinalInfo.GetFinalLeadership(ge.level, ge.enhanseTimes, ge.evolveTimes).ToString();
        
        lbprop4.text = DI18n.T("common.growrate");
        lbvalue4.text = generalFinalInfo.GetFinalEnhance(ge.level, ge.enhanseTimes, ge.evolveTimes).ToString();
        lbprop5.text = DI18n.T("common.hit");
        lbvalue5.text = generalFinalInfo.GetFinalHit(ge.level).ToString();
        lbprop6.text = DI18n.T("common.dodge");
        lbvalue6.text = generalFinalInfo.GetFinalDodge(ge.level).ToString();
        lbprop7.text = DI18n.T("common.crit");
        lbvalue7.text = generalFinalInfo.GetFinalCrit(ge.level).ToString();
        lbprop8.text = DI18n.T("common.impale");
        lbvalue8.text = generalFinalInfo.GetFinalImpale(ge.level).ToString();
    
        //技能
        Utils.DestroyAllChildren(skills);

        // The skill grid is emptied first, so repeated SetData calls rebuild the rows instead of
        // adding more.
        skills.sorting = UIGrid.Sorting.Vertical;

        // skillY runs downward from 0: each item is placed at the current value, which then drops
        // by that item's height, so items 50 and 60 tall sit at 0 and -50 and leave skillY at
        // -110.
        float skillY = 0;

        for (int i = 0; i < generalFinalInfo.skills.Count; i++)
        {
            // Index i is used as the skill position, and the unlock level is read from the first
            // skill whose skill_position equals i, so a skill must exist for each position from 0
            // to Count-1.
            SkillFinalInfo skillInfo = generalFinalInfo.GetSkillFinalInfo(i,  ge.SkillLevel(i));

            bool is_unlock;
            int ut = generalFinalInfo.skills.Find(skl => skl.skill_position == i).skill_unlock_level;
            // A skill counts as unlocked once evolveTimes reaches its skill_unlock_level, for
            // example two evolutions for unlock level 2.
            if (ge.evolveTimes >= ut)
            {
                is_unlock = true;
            }
            else
            {
                is_unlock = false;
            }

            GameObject skillIns = GameObject.Instantiate(skillItemTemplate) as GameObject;
            skillIns.SetActive(true);
            Utils.AddChildAndReset(skills.gameObject, skillIns);

            SkillItem skillItem = skillIns.GetComponent<SkillItem>();
            skillItem.SetData(skillInfo, is_unlock);
            skillIns.transform.SetLocalY(skillY);
            skillY -= skillItem.GetHeight();
        }

        // The source label drops below the skills by their total height plus a 20-unit gap: with
        // the grid at y -100 and skills 110 tall, it lands at -230.
        float allSkillHeight = Mathf.Abs(skillY);
        float skill_y = skills.transform.localPosition.y - allSkillHeight;
        Transform trans_gneralSource = generalSource.transform;
        float posX = trans_gneralSource.localPosition.x;
        trans_gneralSource.localPosition = new Vector3(posX, skill_y - 20);

        if (setTip)
        {
            InitPropTip();
        }
    }

    /// <summary>
    /// 计算高度
    /// </summary>
    public float GetHeight()
    {
        // Taking the absolute value of the label's y minus its height gives the panel's depth, so
        // a label at -230 that is 30 tall gives 260.
        return Mathf.Abs(generalSource.transform.localPosition.y - generalSource.height);
    }

    void InitPropTip()
    {
        // Without colliders no tips are wired, and the key list is built only once, in the same
        // order as the stat rows from attack to impale, so each collider's index selects its row's
        // hint.
        if (propColliders == null || propColliders.Count <= 0) return;
        if (propTipKeys == null)
        {
            propTipKeys = new List<string>();
            propTipKeys.Add("hints.general.attack");
            propTipKeys.Add("hints.general.defense");
            propTipKeys.Add("hints.general.hp");
            propTipKeys.Add("hints.general.leadership");
            propTipKeys.Add("hints.general.growrate");
            propTipKeys.Add("hints.general.hit");
            propTipKeys.Add("hints.general.dodge");
            propTipKeys.Add("hints.general.crit");
            propTipKeys.Add("hints.general.impale");
        }

        for (int i = 0; i < propColliders.Count; i++)
        {
            // Each collider's listener stores its index as the parameter, which OnPress reads
            // back.
            UIEventListener eve = UIEventListener.Get(propColliders[i]);
            eve.parameter = i;
            eve.onPress = OnPress;
        }
    }

    void OnPress(GameObject go, bool ispressed)
    {
        if (ispressed)
        {
            int index = (int)UIEventListener.Get(go).parameter;
            // Colliders beyond the nine hint keys show nothing.
            if (index >= propTipKeys.Count) return;
            
            // Stopping any running fade first keeps an unfinished fade-out from fighting the new
            // fade-in.
            Go.killAllTweensWithTarget(tipPnl);
            SetTipText(DI18n.T(propTipKeys[index]));
            Transform parent = go.transform.parent;
            // Adding the local positions of the collider and its four ancestors gives its place in
            // the fifth ancestor's frame, so this depends on that exact depth, and the fixed +110
            // and -365 offsets then set the tip beside it.
            Vector3 lp = go.transform.localPosition +
                parent.localPosition +
                parent.parent.localPosition + 
                parent.parent.parent.localPosition + 
                parent.parent.parent.parent.localPosition;
            float posy = lp.y + 110;
            float posx = lp.x - 365;
            propTipTran.localPosition = new Vector3(posx, posy, 0);
            Go.to(tipPnl, 0.4f, new GoTweenConfig().floatProp("alpha", 1));
        }
        else
        {
            Go.killAllTweensWithTarget(tipPnl);
            Go.to(tipPnl, 0.4f, new GoTweenConfig().floatProp("alpha", 0));
        }
    }

    void SetTipText(string text)
    {
        if (tipLb == null) return;
        tipLb.text = text;
        if (tipBg != null)
        {
            // The background grows with the label text, with 40 units of padding.
            tipBg.height = tipLb.height + 40;
        }
    }
}
