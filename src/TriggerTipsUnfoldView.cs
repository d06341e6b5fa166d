/*
 * A pooled grid of unfold items plus a background sized to fit them. SetData resizes the item list
 * to match the given entries, reusing pooled items before cloning the template. It then lays out
 * the items column by column, verticalMaxCount per column, and resizes the background. Surplus
 * items are deactivated and parked under poolObjParent for reuse. Item clicks come up through
 * hdlOnClicked as the item's category.
 */
using UnityEngine;
using System.Collections.Generic;

public class TriggerTipsUnfoldView : MonoBehaviour
{
    public enum UnfoldViewType
    {
        Transport,//transfer
        AllianceBoss,//alliance boss
        Treasure,//treasure
        MassMarch,
        CityDefense,
        AllianceTransTroop
    }
    public class UnfoldViewInfo
    {
        public UnfoldViewType viewType;
        /// <summary>
        /// count is the number the item's label shows; param is an optional value, which the job
        /// categories fill with a job id.
        /// </summary>
        public int count;
        public object param;
    }

    public UISprite sprBg;
    public GameObject poolObjParent;
    /// <summary>
    /// Items per column. It must be at least 1, because the layout divides by it.
    /// </summary>
    public int verticalMaxCount;
    public float itemHeight;
    public float heightInterval;
    public float itemWidth;
    public float widthInterval;
    public float bgEdgeHorizontal;
    public float bgEdgeVertical;

    public TriggerTipsUnfoldItem itemTemplate;

    //DATA
    private List<TriggerTipsUnfoldItem> mViewList = new List<TriggerTipsUnfoldItem>();
    /// <summary>
    /// Deactivated items that are waiting for reuse; CreateItem takes from here before cloning the
    /// template.
    /// </summary>
    private Queue<TriggerTipsUnfoldItem> mItemPool = new Queue<TriggerTipsUnfoldItem>();

    public System.Action<UnfoldViewType> hdlOnClicked;

    public void Init()
    {
        Utils.SetActive(itemTemplate.gameObject, false);
    }

    public void HeartBeat()
    {
        for (int i = 0; i < mViewList.Count; i++)
        {
            TriggerTipsUnfoldItem item = mViewList[i];
            item.HeartBeat();
        }
    }

    public void SetData(List<UnfoldViewInfo> unfoldInfos)
    {
        // Shrinking recycles surplus items from the end, so the first items keep their place;
        // growing appends pooled or new items.
        if (mViewList.Count > unfoldInfos.Count)
        {
            int remainCount = unfoldInfos.Count;
            for (int i = mViewList.Count - 1; i >= remainCount; i--) //remove from last to first
            {
                RecoverItem(mViewList[i]);
            }
            mViewList.RemoveRange(remainCount, mViewList.Count - remainCount);
        }
        else
        {
            for (int i = unfoldInfos.Count - mViewList.Count; i > 0; i--)
            {
                TriggerTipsUnfoldItem item = CreateItem();
                Utils.AddChildAndReset(gameObject, item.gameObject);
                mViewList.Add(item);
            }
        }

        Utils.Assert(verticalMaxCount >= 1, string.Empty);
        Utils.Assert(mViewList.Count == unfoldInfos.Count, string.Empty);
        // For example, with verticalMaxCount 3 and 5 items, verticalCount is 3 and horizontalCount
        // is (5-1)/3+1 = 2, giving 3 rows by 2 columns. Item 4 lands in column 4/3 = 1, row 4%3 =
        // 1.
        int verticalCount = verticalMaxCount > mViewList.Count ? mViewList.Count : verticalMaxCount;
        int horizontalCount = (mViewList.Count - 1) / verticalMaxCount + 1;
        // The content size is the items plus the gaps between them; the background then adds the
        // edge margin on both sides.
        float fHeight = verticalCount * itemHeight + (verticalCount - 1) * heightInterval;
        float fWidth = (horizontalCount - 1) * widthInterval + horizontalCount * itemWidth;

        // Items start at the top-left inner corner and grow downward (negative y) and to the
        // right.
        float fStartY = -bgEdgeVertical;
        float fStartX = bgEdgeHorizontal;

        for (int i = 0; i < mViewList.Count; i++)
        {
            TriggerTipsUnfoldItem itemView = mViewList[i];
            UnfoldViewInfo item = unfoldInfos[i];

            itemView.SetData(item);

            float fX = (i / verticalMaxCount) * (itemWidth + widthInterval) + fStartX;
            float fY = fStartY - (i % verticalMaxCount) * (itemHeight + heightInterval);
            itemView.transform.localPosition = new Vector3(fX, fY, 0);
        }

        sprBg.width = (int)(fWidth + 2 * bgEdgeHorizontal);
        sprBg.height = (int)(fHeight + 2 * bgEdgeVertical);
    }

    private TriggerTipsUnfoldItem CreateItem()
    {
        TriggerTipsUnfoldItem rltItem = null;
        if (mItemPool.Count > 0)
        {
            rltItem = mItemPool.Dequeue();
        }
        else
        {
            rltItem = Instantiate(itemTemplate) as TriggerTipsUnfoldItem;
            // Only newly cloned items get the click handler. Pooled items already have it from
            // when they were first created, so subscribing again is avoided.
            rltItem.Init(OnClicked);
        }

        Utils.SetActive(rltItem.gameObject, true);

        return rltItem;
    }

    private void RecoverItem(TriggerTipsUnfoldItem item)
    {
        Utils.SetActive(item.gameObject, false);
        // Parking the item under the pool parent takes it out of this view's hierarchy until
        // CreateItem hands it out and SetData re-adds it.
        Utils.AddChild(poolObjParent, item.gameObject);

        mItemPool.Enqueue(item);
    }

    protected void OnClicked(UnfoldViewType type)
    {
        if (hdlOnClicked != null)
        {
            hdlOnClicked(type);
        }
    }
}
