/*
 * Shows one rally row: the attacker and defender sides, attendance as a count over a limit, total
 * power, and a timed progress bar. SetData and UpdateProgress may read the city proxy that Init
 * caches, so Init runs first. SetData stores the march and refreshes every field, while
 * UpdateProgress can be called again to refresh only the timer text and the bar. For opponent
 * marches, each figure becomes "???" unless the sentry-level check allows that display option.
 * Clicking the row passes the stored march to CallbackSelect.
 */
using System;
using UnityEngine;
using proto_structs;

public class MassListItem : MonoBehaviour
{
    public Action<MarchInfo> CallbackSelect;
    
    public MassSideItem attackSideItem;
    public MassSideItem defenseSideItem;
    public UIProgressBar progressRally;
    public UISprite progressForeground;
    public UILabel labelProgressRally;
    public UILabel labelAttendence;
    public UILabel labelPower;
    
    private MarchInfo info;
    private CityProxy cityProxy;
    
    public MassListItem()
    {
    }

    public void Init()
    {
        cityProxy = App.ProxyMgr.CityProxy;
        attackSideItem.Init();
        defenseSideItem.Init();

        UIEventListener.Get(gameObject).onClick = OnItemClick;
    }

    public void SetData(MarchInfo info)
    {
        this.info = info;

        // Without rally details no label is touched, but the stored march has already been
        // replaced, so later UpdateProgress calls read this one.
        if (info.massMarchInfo == null)
        {
            return;
        }

        // attacker
        attackSideItem.SetData(info.playerInfo.rpPlayerInfo, true);

        // defender
        RpPlayerInfo defender = info.pvpTargetInfo?.rpPlayerInfo;
        // With no defender, the defense side keeps whatever it showed before.
        if (defender != null)
        {
            defenseSideItem.SetData(defender, false);
        }

        // coordinate
        if (info.marchType == MarchType.MASS_MARCH)
        {
            // Coordinates are set only for rally marches, and the casts drop any fractional part.
            attackSideItem.SetCoord((int) info.from.x, (int) info.from.y);
            defenseSideItem.SetCoord((int) info.to.x, (int) info.to.y);
        }

        // mass member number
        int memberCount = info.massMarchInfo.memberList.Count;

        // mass member limit
        int memberLimit = MassUtils.GetMassLimit(info.massMarchInfo.massCenterLvl);

        // check display option by sentry level
        bool checkDisplayMemberNum = !MassUtils.IsOpponentMarch(info) || cityProxy.CheckMassDisplayLevel(info.massMarchInfo.targetSentryLvl, CityProxy.MassDisplayOption.MEMBER_NUM);
        // Count and limit are checked separately, so a row can read "3/???".
        bool checkDisplayMemberLimit = !MassUtils.IsOpponentMarch(info) || cityProxy.CheckMassDisplayLevel(info.massMarchInfo.targetSentryLvl, CityProxy.MassDisplayOption.MEMBER_NUM_LIMIT);

        string memberCountString = checkDisplayMemberNum ? memberCount.ToString() : "???";
        string memberLimitString = checkDisplayMemberLimit ? memberLimit.ToString() : "???";

        // The bracketed hex codes are label color markup that tint the count and the
        // slash-and-limit differently.
        labelAttendence.text = "[C4B596]" + memberCountString + "[F0C067]/" + memberLimitString;

        // mass member total power
        if (!MassUtils.IsOpponentMarch(info) || cityProxy.CheckMassDisplayLevel(info.massMarchInfo.targetSentryLvl, CityProxy.MassDisplayOption.TOTAL_POWER))
        {
            labelPower.text = info.massMarchInfo.totalPower.ToString();
        }
        else
        {
            labelPower.text = "???";
        }

        // progress bar
        UpdateProgress();
    }

    public void Dispose()
    {
        // Removes the click handler that Init attached.
        UIEventListener.Get(gameObject).onClick = null;
    }

    public void UpdateProgress()
    {
        ulong remainTime = MassUtils.GetMarchRemainingTime(info.jobParams);

        string labelText = string.Empty;
        // Any status not listed here leaves the prefix empty.
        if (info.marchStatus == MarchStatus.MARCH_STATUS_WAIT_MASS)
        {
            labelText = DI18n.T("dialog.mass.massing") + ": ";
        }
        else if (info.marchStatus == MarchStatus.MARCH_STATUS_MARCHING || info.marchStatus == MarchStatus.MARCH_STATUS_RECALL_MASS)
        {
            labelText = DI18n.T("dialog.mass.moving") + ": ";
        }
        else if (info.marchStatus == MarchStatus.MARCH_STATUS_WAITING || info.marchStatus == MarchStatus.MARCH_STATUS_BATTLE)
        {
            labelText = DI18n.T("dialog.mass.fighting");
        }

        // prepare time
        if (!MassUtils.IsOpponentMarch(info) || cityProxy.CheckMassDisplayLevel(info.massMarchInfo.targetSentryLvl, CityProxy.MassDisplayOption.PREPARE_TIME))
        {
            // With no time left, only the status text is shown.
            if (remainTime > 0)
            {
                labelProgressRally.text = labelText + TimeFormatter.FormatH2M2S2Trim((int)remainTime);
            }
            else
            {
                labelProgressRally.text = labelText;
            }
        }
        else
        {
            labelProgressRally.text = labelText + "??/??";
        }

        // progress color
        if (info.marchStatus == MarchStatus.MARCH_STATUS_WAIT_MASS)
        {
            // Only these two statuses recolor the bar; the others keep the last color set.
            progressForeground.color = Utils.ParseColorStr("7F3B24FF");
        }
        else if (info.marchStatus == MarchStatus.MARCH_STATUS_MARCHING)
        {
            progressForeground.color = Utils.ParseColorStr("3688C0");
        }
        
        // progress
        progressRally.value = (float) remainTime * 1f / info.jobParams.duration;
    }

    void OnItemClick(GameObject go)
    {
        CallbackSelect(info);
    }
}
