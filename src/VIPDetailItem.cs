/*
 * Fills a VIP level detail panel. SetData rebuilds the property rows in the scroll region,
 * stacking each visible row downward by its measured height plus spacing, then sizes the scroll
 * view bounds from the total stacked length and shows the reward items. Reward grid items are
 * pooled in awards across calls: existing items are reused and refreshed, new ones are created
 * only when the list is longer than the pool, and surplus ones are hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class VIPDetailItem : MonoBehaviour {


    public GameObject scrollRegion;
    public GameObject vipPropItemTeamplate;
    public ScrollView scrollView;
    public UILabel lblVIPLevel;
	public UISprite sprVIPLevel;
    public UIGrid grid;
    public GameObject dropItemTemp;
    public UILabel rewardTitle;
    public float itemVertSpacing = 5;

    private Vector3 originGridPos = Vector3.zero;

    private List<GameObject> awards = new List<GameObject>();

    public void SetData( int vipLevel,  List<VIPProxy.VIPPropertyVO> vos, List<DropItemVO> awardList = null)
    {
        lblVIPLevel.text = vipLevel.ToString();
        Utils.DestroyAllChildren(scrollRegion);
        // Running downward offset that goes negative as rows stack; two rows of height 40 with
        // spacing 5 sit at 0 and -45 and leave it at -90.
        float totalLength = 0;        
        // Fixed grid origin, reset on every call, that SetVipExtraAward centres the reward row on.
        originGridPos = new Vector3(303, -143, 0);
        GUIAnchor scrollAnchor = scrollRegion.GetComponent<GUIAnchor>();
        foreach (var v in vos)
        {
            if (!v.Visible())
                continue;
            GameObject item = GameObject.Instantiate(vipPropItemTeamplate) as GameObject;
            VIPDetailPropItem propItem = item.GetComponent<VIPDetailPropItem>();
            GUIAnchor anchor = item.GetComponent<GUIAnchor>();
            Utils.AddChildAndReset(scrollRegion, item, true, true);
            anchor.Position = new Vector2(0, totalLength);
            item.SetActive(true);
            propItem.SetData(v);

            // Measured after propItem.SetData filled the label, as the absolute difference between
            // the name label's local y and its height, so the next row starts below it.
            anchor.Height = Mathf.Abs(propItem.lblName.gameObject.transform.localPosition.y - propItem.lblName.height);

            // Refreshes the anchor layout now, so this row's position and height apply before the
            // next row is placed.
            scrollAnchor.SetDirty();
            scrollAnchor.ForceUpdateLayouts(true);
            totalLength -= anchor.Height + itemVertSpacing;
        }
        scrollView.ResetPosition();
        var kv = new Dictionary<string, object>();
        kv.Add("vip_level", vipLevel);
        rewardTitle.text = DI18n.T("dialog.vip.vip_rewards", kv);
        // Passes the magnitude of the negative offset as the content height.
        SetBounds(scrollAnchor.Width, Mathf.Abs(totalLength));
        SetVipExtraAward(awardList);
    }

    /// <summary>
    /// baseClipRegion holds centre x, y and size z, w; centre (0,0) with size 400x300 gives
    /// top-left (-200, 150).
    /// </summary>
    private Vector3 CalcTopLeft()
    {
        Vector4 clipRegion = scrollView.panel.baseClipRegion;
        return new Vector3(clipRegion.x - clipRegion.z / 2f, clipRegion.y + clipRegion.w / 2f, 0f);
    }

    private void SetBounds(float totalWidth, float totalLength)
    {
        Vector3 topLeftPos = CalcTopLeft();
        float clipWidth = scrollView.panel.baseClipRegion.z;
        float clipHeight = scrollView.panel.baseClipRegion.w;
        // Content is never smaller than the clip area, and the bounds centre sits half the content
        // size right of and below the clip's top-left corner.
        totalLength = Mathf.Max(totalLength, clipHeight);
        totalWidth = Mathf.Max(totalWidth, clipWidth);
        var viewSize = scrollView.panel.GetViewSize();
        Vector3 p = new Vector3(topLeftPos.x + totalWidth / 2, topLeftPos.y - totalLength / 2, 0f);
        Vector3 s = new Vector3(totalWidth, totalLength, 0f);

        scrollView.SetBounds(new Bounds(p, s));
    }

    private void SetVipExtraAward(List<DropItemVO> awardList)
    {
        if (awardList == null)
            return;
        // Centres the row on the origin: with cellWidth 100 and 3 awards x starts at 303 - 100 =
        // 203, so the items fall at 203, 303 and 403.
        grid.transform.localPosition = new Vector3(originGridPos.x - grid.cellWidth / 2 * (awardList.Count - 1), originGridPos.y);
        //  我们自己生成的			VIP打包生成的
        if (awardList.Count > awards.Count)
        {
            List<GameObject> extra = new List<GameObject>();
            for (int i = 0; i < awardList.Count; i++)
                if (i < awards.Count)        //  如果不需要生成新物体之前生成的还有剩余的就不需要生成新的物体
                {
                    GameObject gridItem = awards[i];
                    gridItem.SetActive(true);
                    gridItem.name = "item" + i;
                    var di = gridItem.GetComponent<DropItem>();
                    di.SetData(awardList[i]);
                }
                else
                {
                    // Only newly created items get the half scale, the 1.8 count label scale and
                    // the 10 unit label drop; reused items keep what they got when created.
                    var gridItem = NGUITools.AddChild(grid.gameObject, dropItemTemp);
                    gridItem.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    extra.Add(gridItem);
                    gridItem.SetActive(true);
                    gridItem.name = "item" + i;
                    var dropItem = gridItem.GetComponent<DropItem>();
                    dropItem.SetData(awardList[i]);

                    var countTrans = dropItem.count.transform;
                    countTrans.localScale = new Vector3(1.8f, 1.8f, 1.8f);
                    var gridLabelTrans = dropItem.gridLabel.transform;
                    gridLabelTrans.localPosition = new Vector3(gridLabelTrans.localPosition.x, gridLabelTrans.localPosition.y - 10f, gridLabelTrans.localPosition.z);
                }
            // New items join the pool only after the loop, so awards.Count stays fixed while the
            // loop compares against it.
            awards.AddRange(extra);

        }
        else
        {
            // The pool is at least as large as the list here: refresh the first awardList.Count
            // items and hide the rest.
            for (int i = 0; i < awards.Count; i++)
            {
                GameObject gridItem = awards[i];
                if (i < awardList.Count)
                {
                    gridItem = awards[i];
                    gridItem.SetActive(true);
                    gridItem.name = "item" + i;
                    var di = gridItem.GetComponent<DropItem>();
                    di.SetData(awardList[i]);
                }
                else
                {
                    gridItem.SetActive(false);
                }
            }
        }
        // Asks the grid to lay out its children again with the new set of active items.
        grid.repositionNow = true;

    }
}
