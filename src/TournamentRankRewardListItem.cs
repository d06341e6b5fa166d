/*
 * Lays out one reward tier: a colored rank-range label and a grid of reward icons, five per row,
 * inside a background whose height grows with the row count. SetData sizes the background and
 * bounding box first, then instantiates each icon from itemTmp and places it with
 * GetSlotLocalPosition. GetRankStr builds the color-tagged range text for the label.
 */
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class TournamentRankRewardListItem : MonoBehaviour
{
    private const string I18N_RANK_RANGE = "dialog.tournament_rank_reward.order";

    public GUIAnchor boundingBox;
    public UILabel lblRankRange;
    public GUIAnchor sprBg;
    public Transform trScrapRoot;
    public GameObject itemTmp;

    public float topMargin = 40;
    public float bottomMargin = 40;
    public float horizontalInterval = 40;
    public float verticalInterval = 70;
    public float bgStartMargin = 52;

    public void SetData(TournamentRankReword vo)
    {
        var param = new Dictionary<string, object>();
        param.Add("tournament_rank", GetRankStr(vo));
        // The base-color tag here and the one GetRankStr appends restore the normal text color
        // around the highlighted rank.
        lblRankRange.text = "[c4b596]" + DI18n.T(I18N_RANK_RANGE, param);

        int itemCount = vo.rewards.Count;
        // With no rewards only the label is set; background and bounding box keep their prefab
        // sizes.
        if (itemCount <= 0)
        {
            return;
        }

        // Ceiling of itemCount / 5: 7 items give 1 + 1 = 2 rows, 10 items give exactly 2.
        int row = itemCount / 5 + (itemCount % 5 == 0 ? 0 : 1);

        // For 2 rows: 40 + 40 + 2 × DropItem.Height + 1 × 70.
        sprBg.Height = topMargin + bottomMargin + (row * DropItem.Height) + (row - 1) * verticalInterval; 
        sprBg.SetDirty(); 
        // The box adds bgStartMargin above the background and bottomMargin below it.
        boundingBox.height = sprBg.height + bgStartMargin + bottomMargin;
        boundingBox.SetDirty();

        for (int i = 0; i < itemCount; i++)
        {
            int r = i / 5;
            int c = i % 5;
            DropItemVO vo1 = DropItemVO.CreatDropItemVO(vo.rewards[i], DropItemVO.DropStyle.CountBelowIcon, true, false);
            GameObject go = GameObject.Instantiate<GameObject>(itemTmp);
            go.GetComponent<DropItem>().SetData(vo1);
            Utils.AddChild(trScrapRoot.gameObject, go, true, true);
            go.transform.localPosition = GetSlotLocalPosition(r, c);
        }
    }

    public Vector3 GetSlotLocalPosition(int row, int col)
    {
        // col - 2 centers five columns, so column 2 sits at x = 0 and columns 0 and 4 sit two icon
        // pitches to either side; y moves down one icon height plus verticalInterval per row.
        return new Vector3((DropItem.Width + horizontalInterval) * (col-2), -(topMargin + (DropItem.Height + verticalInterval) * row + DropItem.Width / 2f), 0);
    }

    private string GetRankStr(TournamentRankReword vo)
    {
        string colorStart = "[ffd340]";
        string colorEnd = "[-]";

        string value = string.Empty;
        // A negative endRank marks an open range, shown as start followed by "+"; equal ends show
        // one rank, otherwise "start-end".
        if (vo.endRank < 0)
        {
            value = colorStart + vo.startRank + colorEnd + "+";
        }
        else if (vo.startRank == vo.endRank)
        {
            value = colorStart + vo.startRank + colorEnd;
        }
        else
        {
            value = colorStart + vo.startRank + "-" + vo.endRank + colorEnd;
        }

        value += "[c4b596]";
        return value;
    }
}
