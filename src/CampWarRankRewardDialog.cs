/*
 * Shows a scrolling list of rank rewards by wiring a ListView's callbacks to the given award list.
 * Rows are made from a template and recycled through a queue pool. One hidden template instance is
 * kept only to measure row heights.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using proto_structs;
using UnityEngine;

public class CampWarRankRewardDialog : GUIDialog
{
    #region Inspector

    public ListView awardList;

    public UILabel lbtitle;

    #endregion
    Queue<GameObject> objPool = new Queue<GameObject>();

    List<BorderRankAward> awardListVo;
    CampWarRankRewardListItem countHeightFuc;

    public GameObject rankAwardItemTemplete;

    public void SetData(List<BorderRankAward> awards)
    {
        lbtitle.text = DI18n.T("border_fortress.quest.rank_reward");
        // With null input, the title is still set, but the list keeps its earlier handlers and
        // data.
        if (awards == null)
            return;

        // Created once and kept inactive; getItemHeightHandler uses it to size each row from that
        // award's drop list.
        if (countHeightFuc == null)
        {
            GameObject go = GameObject.Instantiate(rankAwardItemTemplete) as GameObject;
            Utils.AddChildAndReset(awardList.gameObject, go);
            countHeightFuc = go.GetComponent<CampWarRankRewardListItem>();
            go.SetActive(false);
        }

        awardListVo = awards;

        awardList.getItemHandler = delegate(int index)
        {
            GameObject go = null;
            // Reuse a row returned to the pool earlier, or instantiate a new one if the pool is
            // empty.
            if (objPool.Count <= 0)
            {
                go = GameObject.Instantiate(rankAwardItemTemplete) as GameObject;
            }
            else
            {
                go = objPool.Dequeue();
            }
            go.SetActive(true);
            return go;
        };

        awardList.getItemCountHandler = delegate()
        {
            return awardListVo.Count;
        };

        awardList.returnItemHandler = delegate(GameObject go, int index)
        {
            go.SetActive(false);
            objPool.Enqueue(go);
        };

        awardList.getItemHeightHandler = delegate(int index)
        {
            return countHeightFuc.GetHeight(awardListVo[index].GetDropVos());
        };

        awardList.updateItemDataHandler = delegate(GameObject item, int index)
        {
            item.GetComponent<CampWarRankRewardListItem>().SetData(awardListVo[index]);
        };

        awardList.ReloadData();
        awardList.ResetPosition();
    }
}
