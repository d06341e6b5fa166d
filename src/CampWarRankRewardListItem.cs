using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One rank-reward row (camp war and alliance boss rank rewards): the rank band and its rewards
/// laid out in a grid, several per line.
/// </summary>
public class CampWarRankRewardListItem : MonoBehaviour
{
    public UILabel lbRank;
    public UIGrid gridAward;
    public DropItem dropItemTemplate;

    /// <summary>Rewards per grid line.</summary>
    public int itemsPerLine = 5;
    /// <summary>Height of the row without the reward lines (rank label and margins).</summary>
    public float baseHeight = 60f;

    private List<DropItem> mItems = new List<DropItem>();

    /// <summary>
    /// The row grows by one grid cell height per started line, e.g. 6 rewards at 5 per line take
    /// two lines.
    /// </summary>
    public float GetHeight(List<DropItemVO> vos)
    {
        int count = vos == null ? 0 : vos.Count;
        int lines = (count + itemsPerLine - 1) / itemsPerLine;
        return baseHeight + lines * gridAward.cellHeight;
    }

    public void SetData(BorderRankAward award)
    {
        SetData(award.GetDropVos(), GetRankName(award.reward.start_rank, award.reward.end_rank));
    }

    public void SetData(List<DropItemVO> vos, string rankName)
    {
        lbRank.text = rankName;
        int count = vos == null ? 0 : vos.Count;
        // Items are reused between calls; extra ones are hidden.
        for (int i = 0; i < count; i++)
        {
            if (i >= mItems.Count)
            {
                DropItem item = (Instantiate(dropItemTemplate.gameObject) as GameObject).GetComponent<DropItem>();
                Utils.AddChildAndReset(gridAward.gameObject, item.gameObject);
                mItems.Add(item);
            }
            Utils.SetActive(mItems[i].gameObject, true);
            mItems[i].SetData(vos[i]);
        }
        for (int i = count; i < mItems.Count; i++)
        {
            Utils.SetActive(mItems[i].gameObject, false);
        }
        gridAward.Reposition();
    }

    private static string GetRankName(int start, int end)
    {
        if (start > end || start < 0)
        {
            return string.Empty;
        }
        if (start == end)
        {
            return DI18n.T("common.order") + " " + start.ToString();
        }
        return DI18n.T("common.order") + " " + start.ToString() + "-" + end.ToString();
    }
}
