using System.Collections.Generic;
using proto_structs;
using UnityEngine;

/// <summary>
/// Score tab of the camp war dialog: the player's war score and the players' ranking by score.
/// </summary>
public class CampWardScoreView : MonoBehaviour
{
    public UILabel lblScoreTitle;
    public UILabel lblScore;
    public UIGrid rankGrid;
    public CampWarRankItem rankItemTemplate;

    readonly List<CampWarRankItem> _items = new List<CampWarRankItem>();

    /// <summary>
    /// Shows the tab empty until the score info arrives.
    /// </summary>
    public void SetData()
    {
        lblScoreTitle.text = DI18n.T("border_fortress.quest.tab");
        lblScore.text = "-";
        foreach (var item in _items)
        {
            Utils.SetActive(item.gameObject, false);
        }
    }

    public void SetDetailInfo(RpFrontierFortressScoreInfo scoreInfo)
    {
        lblScore.text = scoreInfo.score.ToString();
        List<FrontierFortressPlayerRank> ranks = scoreInfo.frontierPlayerRank;
        while (_items.Count < ranks.Count)
        {
            var item = GameObject.Instantiate(rankItemTemplate) as CampWarRankItem;
            Utils.AddChildAndReset(rankGrid.gameObject, item.gameObject, true, true);
            _items.Add(item);
        }
        for (int i = 0; i < _items.Count; i++)
        {
            bool used = i < ranks.Count;
            Utils.SetActive(_items[i].gameObject, used);
            if (used)
            {
                _items[i].SetData(ranks[i], i + 1);
            }
        }
        rankGrid.Reposition();
    }
}
