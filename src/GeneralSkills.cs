/*
 * Shows a general's skill list and the player's skill book count, and plays unlock effects on
 * skill items. SetData stores the info and rebuilds the list. Unlock requests wait in
 * unlockedSkills until the list returns an item for that skill, and each later PlayUnlockEffect
 * call or OnEnable retries them.
 */
using System.Collections.Generic;
using UnityEngine;

public class GeneralSkills : MonoBehaviour 
{
    public GeneralSkillList generalSkillList;
    public UILabel skillBookCount;

    GeneralProxy.GeneralFinalInfo _generalInfo;
    proto_structs.General _general;
    List<uint> unlockedSkills = new List<uint>();
	
    public void SetData(GeneralProxy.GeneralFinalInfo generalInfo, proto_structs.General vo)
    {
        _generalInfo = generalInfo;
        _general = vo;
        RefreshUI();
    }

    public void RefreshUI()
    {
        // RefreshUI does nothing until SetData has supplied both values.
        if (_generalInfo == null || _general == null)
            return;
        skillBookCount.text = App.ProxyMgr.PlayerItemProxy.GetSkillBookCount().ToString();

        var infoList = new List<SkillFinalInfo>();
        for (int i = 0; i < _generalInfo.skills.Count; ++i )
        {
            // Builds one SkillFinalInfo per skill index, paired with the level that _general
            // reports for that index.
            infoList.Add(_generalInfo.GetSkillFinalInfo(i, _general.SkillLevel(i)));
        }
        generalSkillList.SetData(infoList, _generalInfo, _general);
    }

    public void PlayUnlockEffect(List<uint> skills)
    {
        unlockedSkills.AddRange(skills);
        TryToPlayUnlockEffect();
    }

    void TryToPlayUnlockEffect()
    {
        var playedSkills = new List<uint>();
        foreach (var skill in unlockedSkills)
        {
            var item = generalSkillList.GetItem((int)skill);
            if (item != null)
            {
                item.PlayUnlockEffect();
                playedSkills.Add(skill);
            }
        }

        // Removal happens after the first loop because changing a list during its own foreach
        // throws.
        foreach (var skill in playedSkills)
        {
            unlockedSkills.Remove(skill);
        }
    }

    public void OnEnable()
    {
        TryToPlayUnlockEffect();
    }
}
