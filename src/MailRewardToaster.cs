using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class MailRewardToaster : Toaster
{
    /// <summary>
    /// Items per grid row. Row indexes are derived as index / 8, and StartAnim uses twice this
    /// value (16) as the point where items switch to the scrolling grid view.
    /// </summary>
    private const int colLimit = 8;
    /// <summary>
    /// Number of rows allowed before CreateRewardItems scrolls. With 8 columns, item index 16
    /// starts row 2 and triggers the first scroll.
    /// </summary>
    private const int rowLimit = 2;

    private const float iconShowDur = 0.2f;
    /// <summary>
    /// Pause before each item appears, in both reveal paths. For example, 20 items take about two
    /// seconds to appear.
    /// </summary>
    private const float iconShowDelay = 0.1f;
    private const float gridMoveDelay = 0.3f;

    public class MailAttachmentToasterInfo : ToasterInfo
    {
        public int from;
        public string title = string.Empty;
        public int goldReward;
        public int silverReward;
        public int foodReward;
        public int woodReward;
        public int expReward;
        public int generalExpReward;
        public int allianceContributionReward;
        public int arenaSorceReward;
        public int allianceGoldReward;

        public List<DropItemVO> dropVOs = new List<DropItemVO>();
        /// <summary>
        /// Stays -1 until Init stores the number of drop items here. StartAnim reads it to choose
        /// how items are shown.
        /// </summary>
        public int count = -1;

        public MailAttachmentToasterInfo()
        {
            blocked = true;
            toasterType = ToasterType.MailAttachment;
        }
    }

    public UILabel lblTitle;
    public GameObject mask;
    public GameObject resourceBg;

    public UIGrid rewardsGrid;
    public UILabel lblGold;
    public UILabel lblSilver;
    public UILabel lblFood;
    public UILabel lblWood;
    public UILabel lblPlayerExp;
    public UILabel lblGeneralExp;
    public UILabel lblAllianceContribution;
    public UILabel lblArenaSorce;
    public UILabel lblAllianceGold;

    public UIGrid itemGrid;
    public GridView itemGridView;
    public GameObject items;
    public GameObject itemTemplate;


    private bool isShowingEffect = false;

    /// <summary>
    /// Items revealed so far on the grid view path. The grid view's item count reads this list, so
    /// the grid grows as CreateRewardItems appends to it.
    /// </summary>
    private List<DropItemVO> created_items = new List<DropItemVO>();

    private List<DropItemVO> dropItems;
    /// <summary>
    /// Cells handed back by the grid view. getItemHandler reuses them before instantiating new
    /// ones.
    /// </summary>
    private Queue<GameObject> mItemPool = new Queue<GameObject>();
    private GameObject dropItemTemplate = null;
    /// <summary>
    /// Keyed by item index. An entry is removed when its cell is recycled, and the ShowItemEffect
    /// coroutines play only when the key is present.
    /// </summary>
    private Dictionary<int, Tupple<BaseAnimation, BaseAnimation>> animationDic = new Dictionary<int, Tupple<BaseAnimation, BaseAnimation>>();

    private Vector3 smallScale = Vector3.one * 0.9f;
    private Vector3 bigScale = Vector3.one;

    /// <summary>
    /// Items built up front on the static grid path, hidden until ShowCreatedRewardItems reveals
    /// them.
    /// </summary>
    private List<GameObject> reward_item_list = new List<GameObject>();

    public override void Init(Toaster.ToasterInfo toasterInfo)
    {
        // Sorts the items panel one order above the enclosing panel, so item icons draw over the
        // toaster.
        items.GetComponent<UIPanel>().sortingOrder = GetComponentInParent<UIPanel>().sortingOrder + 1;

        // The template arrives asynchronously. StartAnim waits for this callback, so Init must run
        // before StartAnim.
        if (this.dropItemTemplate == null)
        {
            App.ResMgr.LoadAsync<UnityEngine.GameObject>(this, "DropItem", new ResMgr.OnAssetLoadedSuccess<UnityEngine.GameObject>(obj =>
            {
                this.dropItemTemplate = obj;
                this.dropItemTemplate.SetActive(true);
            }), null);
        }
        base.Init(toasterInfo);
        // Hidden first. SetRewardLabel turns it back on for any nonzero reward, so it shows only
        // when at least one resource row is visible.
        resourceBg.SetActive(false);

        MailAttachmentToasterInfo info = _toasterInfo as MailAttachmentToasterInfo;
        lblTitle.text = info.title;

        //Attachment
        lblPlayerExp.text = string.Empty;
        // These three show plain digits. The rest are abbreviated with the Short number format.
        SetRewardLabel(lblAllianceContribution, info.allianceContributionReward, false);
        SetRewardLabel(lblArenaSorce, info.arenaSorceReward, false);
        SetRewardLabel(lblGold, info.goldReward, false);
        SetRewardLabel(lblSilver, info.silverReward);
        SetRewardLabel(lblFood, info.foodReward);
        SetRewardLabel(lblWood, info.woodReward);
        SetRewardLabel(lblPlayerExp, info.expReward);
        SetRewardLabel(lblGeneralExp, info.generalExpReward);
        SetRewardLabel(lblAllianceGold, info.allianceGoldReward);

        // Repositions after rows are toggled, so hidden rows leave no gaps.
        rewardsGrid.repositionNow = true;
        info.count = info.dropVOs.Count;

        // Shares the same list as info, so the grid view handlers and CreateRewardItems index the
        // same items.
        dropItems = info.dropVOs;
        this.InitGridView();
    }

    /// <summary>
    /// Hides the label's parent row when the reward is zero. Otherwise it shows the row and the
    /// background and writes a "+" prefix; for example, 1500 with formate false gives "+1500".
    /// </summary>
    private void SetRewardLabel(UILabel lbl, int reward, bool formate = true)
    {
        if(reward == 0)
        {
            lbl.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            resourceBg.SetActive(true);
            lbl.transform.parent.gameObject.SetActive(true);
            if(formate)
            {
                lbl.text = "+" + UILabel.FormateNumberText(reward.ToString(), UILabel.NumShowType.Short);
            }
            else
            {
                lbl.text = "+" + reward.ToString();
            }
        }
    }

    public override IEnumerator StartAnim()
    {
        // Waits frame by frame until the async template load has completed.
        while (this.dropItemTemplate == null)
            yield return null;
        this.isShowingEffect = true;
        this.mask.SetActive(true);
        MailAttachmentToasterInfo info = this._toasterInfo as MailAttachmentToasterInfo;

        // More than two full rows go through the scrolling grid view, built over time. For
        // example, 17 items go to CreateRewardItems, while 16 use the static grid.
        if (info.count > MailRewardToaster.colLimit * 2)
        {
            this.StartCoroutine("CreateRewardItems");
        }
        else
        {
            for (int i = 0; i < info.count; ++i)
            {
                // Every item is instantiated up front, parented to the grid, given its data and
                // hidden, then revealed in order.
                GameObject dropItemGo = (GameObject)UnityEngine.Object.Instantiate(this.dropItemTemplate);
                Utils.AddChildAndReset(this.itemGrid.gameObject, dropItemGo, true, true);

                DropItem item = dropItemGo.GetComponentInChildren<DropItem>();
                item.SetData(info.dropVOs[i]);

                Utils.SetActive(dropItemGo, false);
                this.reward_item_list.Add(dropItemGo);
            }

            itemGrid.repositionNow = true;

            this.StartCoroutine("ShowCreatedRewardItems");
        }

        // The coroutines started above keep running, so the reveal continues while the base
        // animation plays.
        this._isAnimating = false;
        this.mask.SetActive(false);
        yield return base.StartAnim();
    }

    private void InitGridView()
    {
        // Reads created_items rather than dropItems, so the grid view shows only items revealed so
        // far.
        this.itemGridView.getItemCountHandler = () =>
        {
            return this.created_items.Count;
        };

        this.itemGridView.getItemHandler = (row, col) =>
        {
            GameObject item;
            if (this.mItemPool.Count > 0)
            {
                item = this.mItemPool.Dequeue();
            }
            else
            {
                // A new cell is a copy of itemTemplate with a drop item child placed at (70, -70).
                item = (GameObject)UnityEngine.Object.Instantiate(itemTemplate);
                GameObject effect = (GameObject)UnityEngine.Object.Instantiate(this.dropItemTemplate);
                Utils.AddChildAndReset(item, effect, true, true);
                effect.transform.localPosition = new Vector3(70, -70, 0);
            }
            item.SetActive(true);
            return item;
        };

        this.itemGridView.returnItemHandler = (go, row, col) =>
        {
            // Converts the cell position back to a flat index and drops any animation stored for
            // it, since the cell will next show another item.
            int index = this.itemGridView.RowColToIndex(row, col);
            go.SetActive(false);
            this.mItemPool.Enqueue(go);
            if (animationDic.ContainsKey(index))
            {
                animationDic.Remove(index);
            }

        };

        this.itemGridView.updateItemDataHandler = (go, row, col) =>
        {
            int index = this.itemGridView.RowColToIndex(row, col);
            DropItem item = go.GetComponentInChildren<DropItem>();
            // Indexes dropItems directly; this works because created_items is built as a prefix of
            // dropItems in the same order.
            item.SetData(this.dropItems[index]);
            item.showItemToaster = false;
        };
    }

    private IEnumerator MoveGeridView(int index)
    {
        // Row index from a flat index. From row 2 onward, this scrolls the view 190 units up.
        int row = index / MailRewardToaster.colLimit;
        if (row - 2 >= 0)
        {
            float offsetY = 190;
            this.itemGridView.GetComponent<ScrollView>().MoveRelative(new Vector3(0, offsetY, 0));
        }

        yield break;
    }

    private IEnumerator ShowItemEffectAlpha(int index)
    {
        // Plays the first animation only if one is registered for this index; otherwise it
        // finishes at once.
        if (animationDic.ContainsKey(index))
        {
            Tupple<BaseAnimation, BaseAnimation> t = animationDic[index];
            yield return t.Item1.DoAnimation();
        }
        yield break;
    }

    private IEnumerator ShowItemEffectScale(int index)
    {
        if (animationDic.ContainsKey(index))
        {
            Tupple<BaseAnimation, BaseAnimation> t = animationDic[index];
            yield return t.Item2.DoAnimation();
        }
        yield break;
    }

    //create a grid
    private IEnumerator CreateRewardItems()
    {
        for (int i = 0; i < this.dropItems.Count; ++i)
        {
            // At the first item of each row (i = 0, 8, 16, ...), the row is computed. From i = 16
            // the view shifts 190 units up so the new row is visible.
            if (i % MailRewardToaster.colLimit == 0)
            {
                int row = i / MailRewardToaster.colLimit;
                if (row - MailRewardToaster.rowLimit >= 0)
                {
                    float offsetY = 190;
                    this.itemGridView.GetComponent<ScrollView>().MoveRelative(new Vector3(0, offsetY, 0));
                }
            }

            // Appends the item, waits, then reloads, so the grid view's count grows by one and the
            // new cell appears.
            this.created_items.Add(this.dropItems[i]);
            yield return new WaitForSeconds(iconShowDelay);
            this.itemGridView.ReloadData();
        }
    }

    private IEnumerator ShowCreatedRewardItems()
    {
        // Reveals the prebuilt items in list order, each after one delay.
        for (int i = 0; i < this.reward_item_list.Count; ++i)
        {
            yield return new WaitForSeconds(iconShowDelay);
            Utils.SetActive(this.reward_item_list[i], true);
        }
    }

}
