/*
 * Shows tournament rank rewards in a ListView whose rows are all instantiated up front, one per
 * reward tier, instead of pooled. Each row lays itself out in its own SetData, is hidden and
 * parented under the dialog, then activated and handed over when the list asks for it.
 */
using System;
using System.Collections.Generic;
using proto_structs;

public class TournamentRankRewardDialog : GUIDialog
{
    public const string I18N_TITLE = "dialog.tournament_rank_reward.title";

    public UILabel lblTitle;
    public ListView lsvRewards;
    public TournamentRankRewardListItem pfbItem;

    /// <summary>
    /// Gap added under each row's anchor height; a row 300 tall takes 360 in the list.
    /// </summary>
    public float rewardVerticalInterval = 60;

    /// <summary>
    /// Holds the rows across calls; SetData only appends to it.
    /// </summary>
    private List<TournamentRankRewardListItem> items = new List<TournamentRankRewardListItem>();
    
    public void SetData(List<TournamentRankReword> voList)
    {
        lblTitle.text = DI18n.T(I18N_TITLE);
        
        foreach (TournamentRankReword vo in voList)
        {
            TournamentRankRewardListItem item = UnityEngine.Object.Instantiate<TournamentRankRewardListItem>(pfbItem);
            item.SetData(vo);
            Utils.SetActive(item.gameObject, false);
            Utils.AddChildAndReset(gameObject, item.gameObject);
            items.Add(item);
        }
        
        lsvRewards.getItemCountHandler = () =>
        {
            return items.Count;
        };

        lsvRewards.getItemHeightHandler = (index) =>
        {
            // The anchor height is already sized by the row's SetData to fit its reward grid.
            return items[index].GetComponent<GUIAnchor>().Height + rewardVerticalInterval;
        };

        lsvRewards.getItemHandler = (index) =>
        {
            TournamentRankRewardListItem item = items[index];
            Utils.SetActive(item.gameObject, true);
            return item.gameObject;
        };

        lsvRewards.updateItemDataHandler = (obj, index) => {};

        lsvRewards.ResetPosition();
        lsvRewards.ReloadData();
    }
}
