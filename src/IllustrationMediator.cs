/*
 * Drives the general illustration screen. On open it tells the view which quality tabs to offer
 * and shows the unfiltered list. A tab change only sets a dirty flag. The per-frame UpdateProc
 * then reads the selected toggle and rebuilds the bonus and general lists for that quality, sorts
 * them and pushes them to the view. The update hook is added in OnOpen and removed in OnRemove.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using GDSKit;
using UnityEngine;

public class IllustrationMediator : Mediator<IllustrationView>
{
    bool isDataDirty;
    List<general_illustrations> bonusGDSList = new List<general_illustrations>();

    public override void OnOpen(object param)
    {
        bonusGDSList = general_illustrations.Find(obj => { return true; });
        // Index 0 is the "all" tab and is always enabled. Index i, for i from 1 to 5, is enabled
        // only if some general_stats row has quality i.
        List<bool> open_stage_list = new List<bool>();
        // for all
        open_stage_list.Add(true);
        for (int i = 1; i <= 5; ++i)
        {
            open_stage_list.Add(general_stats.Find(obj => { return obj.general_quality == i; }).Count > 0);
        }
        View.Init(open_stage_list);

        View.hdlToggleSwapped = OnChangeQuality;
        UpdateViewByQuality(-1);
        App.UpdateMgr.AddUpdate(UpdateProc);

        App.ProxyMgr.IllustrationProxy.AbandonAllBonusFlag();
    }

    public override void OnRemove()
    {
        App.UpdateMgr.RmvUpdate(UpdateProc);
        base.OnRemove();
    }

    /// <summary>
    /// A quality of -1, or any value of 0 or below, means no quality filter. Only rows whose
    /// general_type is "1" are listed.
    /// </summary>
    public void UpdateViewByQuality(int quality)
    {
        // 全部用实际品质，那么 > 0 == quality
        var generalList = general_stats.Find(obj =>
        {
            if (obj.general_type != "1")
            {
                return false;
            }
            if (quality > 0 && obj.general_quality != quality)
            {
                return false;
            }
            return true;
        });

        int collectedNumber = GetCollectedNumberByQuality(quality);
        List<IllustrationView.IllustrationBonusInfo> bonusList = new List<IllustrationView.IllustrationBonusInfo>();
        List<IllustrationView.IllustrationGeneralInfo> generalInfoList = new List<IllustrationView.IllustrationGeneralInfo>();

        foreach (var pair in bonusGDSList)
        {
            if (quality > 0 && quality != pair.need_general_quality)
            {
                continue;
            }

            IllustrationView.IllustrationBonusInfo bonus = new IllustrationView.IllustrationBonusInfo();
            bonus.demand = pair.need_general_count;
            // A bonus whose need_general_quality is 0 counts collected generals of every quality,
            // so 0 is mapped to the -1 "all" value the proxy expects.
            var collectQuality4Count = (pair.need_general_quality == 0 ? -1 : pair.need_general_quality);
            bonus.progress = GetCollectedNumberByQuality(collectQuality4Count);
            bonus.isUnlocked = bonus.progress >= bonus.demand;
            bonus.isNew = App.ProxyMgr.IllustrationProxy.IsNewBonusCollection(pair.general_collection_effect_name);
            bonus.gds = pair;

            bonusList.Add(bonus);
        }

        foreach (var pair in generalList)
        {

            IllustrationView.IllustrationGeneralInfo gi = new IllustrationView.IllustrationGeneralInfo();
            gi.gds = pair;
            gi.isNew = App.ProxyMgr.IllustrationProxy.IsNewCollection(pair.general_name);
            gi.isUnlocked = App.ProxyMgr.IllustrationProxy.IsInCollection(pair.general_name);
            // Each loop pass declares a new gi, so every closure updates and opens its own
            // general. The new flag is cleared only for unlocked generals.
            gi.callback = () =>
            {
                if (gi.isUnlocked && gi.isNew)
                {
                    gi.isNew = false;
                    App.ProxyMgr.IllustrationProxy.AbandonNewFlag(gi.gds.general_name);
                }
                App.GUIMgr.OpenDialog(GUIDialogId.GeneralDetail, GeneralProxy.CreateOriginalGeneral(gi.gds.general_name));
            };

            generalInfoList.Add(gi);
        }

        // Sort order is new bonuses first, then unlocked before locked. Unlocked bonuses go by
        // demand descending, and locked ones ascending. For example, unlocked demands 5 and 10
        // list 10 first, while locked demands 15 and 20 list 15 first.
        Utils.StableSort(bonusList, (lhr, rhr) =>
        {
            // isNew First
            if (lhr.isNew != rhr.isNew)
            {
                return lhr.isNew ? -1 : 1;
            }
            // 激活状态的在前面
            if (lhr.isUnlocked != rhr.isUnlocked)
            {
                return lhr.isUnlocked ? -1 : 1;
            }
            if (lhr.isUnlocked)
            {
                return rhr.gds.need_general_count - lhr.gds.need_general_count;
            }
            else
            {
                return lhr.gds.need_general_count - rhr.gds.need_general_count;
            }
        });

        // Sorts generals from highest quality to lowest. Because the sort is stable, generals of
        // equal quality keep their lookup order.
        Utils.StableSort(generalInfoList, (lhr, rhr) => { return rhr.gds.general_quality - lhr.gds.general_quality; });

        View.SetData(collectedNumber, generalList.Count, bonusList, generalInfoList);
    }

    private int GetCollectedNumberByQuality(int quality)
    {
        int collectedNumber = App.ProxyMgr.IllustrationProxy.GetCollectionNumberByQuality(quality);
        return collectedNumber;
    }

    private void OnChangeQuality()
    {
        isDataDirty = true;
    }

    /// <summary>
    /// Rebuilds at most once per update tick, however many toggle changes set the flag before it
    /// runs.
    /// </summary>
    private void UpdateProc()
    {
        if (!isDataDirty)
        {
            return;
        }
        int quality = -1;
        for (int i = 0; i < View.toggles.Count; ++i)
        {
            if (View.toggles[i].value)
            {
                // Toggle 0 maps to -1 (all qualities), and toggle i maps to quality i. If no
                // toggle is on, quality stays -1.
                quality = (i == 0 ? -1 : i);
                break;
            }
        }
        UpdateViewByQuality(quality);
        isDataDirty = false;
    }
}
