/*
 * Lets the player edit an alliance banner through three scrolling pickers: a category list, a
 * graph list whose contents depend on the focused category, and a color list. Init must run before
 * SetData, because it creates the banner instance that SetData and every handler use, and it wires
 * each ListView's delegates. SetData then loads a flag string and moves the pickers to its values.
 * A pick in the graph or color list is written into the banner field chosen by
 * categoryBouncer.CurrentFocusEntry, which is read fresh on every call. The three button clicks
 * only forward to handler fields set by the owner.
 */
using System;
using UnityEngine;

public class AllianceBannerView : GUIView
{
    public GameObject bannerRoot;

    public ListView categoryPicker;
    public ListViewEntryBounce categoryBouncer;

    public ListView graphPicker;
    public ListViewEntryBounce graphBouncer;

    public ListView colorPicker;
    public ListViewEntryBounce colorBouncer;

    public UIButton btnRandomize;
    public UIButton btnSave;
    public UIButton btnCancel;

    // 标志带
    public AllianceBanner banner;
    // 标志带原型
    public AllianceBanner bannerTemplate;
    // 标志带类别选择项原型
    public BannerCategoryItem categoryItemTemplate;
    // 标志带图案选择项原型
    public BannerGraphItem graphItemTemplate;
    // 标志带颜色选择项原型
    public BannerColorItem colorItemTemplate;

    public UILabel lblRandomText;
    public UILabel lblSave;
    public UILabel lblCancel;

    public GUIAnchor anchorBannerArea;
    public GameObject bannerAreaLine;
    public GUIAnchor anchorPickerArea;
    public GUIAnchor anchorButtonArea;

    #region 这些Handler内部不可见, 直接给GUIView的子类, 供外部使用
    public Action hdlBtnRandomize;
    public Action hdlBtnSave;
    public Action hdlBtnCancel;
    #endregion

    #region 委托函数, 之所以使用委托, 是为了标志带挂在UIPanel节点下
    public void Init()
    {
        lblRandomText.text = DI18n.T("button.random_flag");
        lblSave.text = DI18n.T("button.save");
        lblCancel.text = DI18n.T("button.cancel");

        // The banner is a fresh copy of the template placed under bannerRoot. All later reads and
        // writes go to this copy, never to bannerTemplate.
        banner = UnityEngine.Object.Instantiate(bannerTemplate) as AllianceBanner;
        Utils.AddChildAndReset(bannerRoot, banner.gameObject);

        // The category count is fixed at three. Indices 0, 1 and 2 mean shape, background and icon
        // here and in every switch below. Any other index leaves the label unset.
        categoryPicker.getItemCountHandler = delegate() { return 3; };
        categoryPicker.getItemHeightHandler = delegate(int idx) { return 72; };
        // Items are taken from the shared pool and returned under the template's name as the key.
        // A spawned row must go back through returnItemHandler, not be destroyed.
        categoryPicker.getItemHandler = delegate(int idx) { return App.GameObjectPool.SpawnGo(categoryItemTemplate.gameObject); };
        categoryPicker.returnItemHandler = delegate(GameObject go, int idx) { App.GameObjectPool.RecycleGo(categoryItemTemplate.name, go); };
        categoryPicker.updateItemDataHandler = delegate(GameObject go, int idx)
        {
            BannerCategoryItem item = go.GetComponent<BannerCategoryItem>();
            switch (idx)
            {
                case 0:
                    item.SetLabel(DI18n.T("button.flag_shape"));
                    break;
                case 1:
                    item.SetLabel(DI18n.T("button.flag_background"));
                    break;
                case 2:
                    item.SetLabel(DI18n.T("button.flag_icon"));
                    break;
                default:
                    break;
            }
        };
        categoryBouncer.onEntryEntered = OnCategorySwitch;

        // The graph count follows the focused category. For example, focus 1 returns
        // banner.patternCount, and a focus outside 0..2 gives an empty list.
        graphPicker.getItemCountHandler = delegate()
        {
            int curIdx = categoryBouncer.CurrentFocusEntry;

            switch (curIdx)
            {
                case 0:
                    return banner.shapeCount;
                case 1:
                    return banner.patternCount;
                case 2:
                    return banner.symbolCount;
                default:
                    return 0;
            }
        };
        graphPicker.getItemHeightHandler = delegate(int idx) { return 142; };
        graphPicker.getItemHandler = delegate(int idx) { return App.GameObjectPool.SpawnGo(graphItemTemplate.gameObject); };
        graphPicker.returnItemHandler = delegate(GameObject go, int idx) { App.GameObjectPool.RecycleGo(graphItemTemplate.name, go); };
        graphPicker.updateItemDataHandler = delegate(GameObject go, int idx)
        {
            BannerGraphItem item = go.GetComponent<BannerGraphItem>();
            int curIdx = categoryBouncer.CurrentFocusEntry;

            switch (curIdx)
            {
                case 0:
                    item.SetGraph(AllianceBanner.GetShapeSprName(idx));
                    break;
                case 1:
                    // Background sprite names are looked up with the banner's current ShapeIdx, so
                    // the same pattern index can show a different image under another shape.
                    item.SetGraph(AllianceBanner.GetPatternSprName(banner.ShapeIdx, idx));
                    break;
                case 2:
                    item.SetGraph(AllianceBanner.GetSymbolSprName(idx));
                    break;
                default:
                    break;
            }
        };
        graphBouncer.onEntryEntered = OnGraphSwitch;
        
        // The color list is shared by all three categories. Row idx shows
        // AllianceBanner.colors[idx], so the count and the lookup stay in step.
        colorPicker.getItemCountHandler = delegate() { return AllianceBanner.colors.Length; };
        colorPicker.getItemHeightHandler = delegate(int idx) { return 67; };
        colorPicker.getItemHandler = delegate(int idx) { return App.GameObjectPool.SpawnGo(colorItemTemplate.gameObject); };
        colorPicker.returnItemHandler = delegate(GameObject go, int idx) { App.GameObjectPool.RecycleGo(colorItemTemplate.name, go); };
        colorPicker.updateItemDataHandler = delegate(GameObject go, int idx)
        {
            BannerColorItem item = go.GetComponent<BannerColorItem>();
            item.SetColor(AllianceBanner.colors[idx]);
        };
        colorBouncer.onEntryEntered = OnColorSwitch;
        
        // Only the category list is loaded here. The graph and color lists are reloaded in
        // OnCategorySwitch, and the color list is reloaded nowhere else.
        categoryPicker.ReloadData();
    }

    /// <summary>
    /// Focus is placed on category 0, and the graph and color pickers jump to the shape and its
    /// color. This matches what OnCategorySwitch does for index 0.
    /// </summary>
    public void SetData(string flagStr)
    {
        banner.SetFlagStr(flagStr);
        categoryBouncer.JumpToEntry(0);
        graphBouncer.JumpToEntry(banner.ShapeIdx);
        colorBouncer.JumpToEntry(banner.ShapeColorIdx);
    }

    /// <summary>
    /// Both lists reload before the jumps, so the graph count and sprites already reflect the new
    /// category. For example, idx 2 reloads symbol sprites, then jumps to SymbolIdx and
    /// SymbolColorIdx.
    /// </summary>
    private void OnCategorySwitch(int idx)
    {
        graphPicker.ReloadData();
        colorPicker.ReloadData();
        switch (idx)
        {
            case 0:
                graphBouncer.JumpToEntry(banner.ShapeIdx);
                colorBouncer.JumpToEntry(banner.ShapeColorIdx);
                break;
            case 1:
                graphBouncer.JumpToEntry(banner.PatternIdx);
                colorBouncer.JumpToEntry(banner.PatternColorIdx);
                break;
            case 2:
                graphBouncer.JumpToEntry(banner.SymbolIdx);
                colorBouncer.JumpToEntry(banner.SymbolColorIdx);
                break;
            default:
                break;
        }
    }

    private void OnGraphSwitch(int idx)
    {
        // The focused category decides which banner index this pick updates. With focus outside
        // 0..2 the pick is ignored.
        int curIdx = categoryBouncer.CurrentFocusEntry;

        switch (curIdx)
        {
            case 0:
                banner.ShapeIdx = idx;
                break;
            case 1:
                banner.PatternIdx = idx;
                break;
            case 2:
                banner.SymbolIdx = idx;
                break;
            default:
                break;
        }
    }

    private void OnColorSwitch(int idx)
    {
        // As in OnGraphSwitch, the focused category picks which color field changes, and an
        // unknown focus changes nothing.
        int curIdx = categoryBouncer.CurrentFocusEntry;

        switch (curIdx)
        {
            case 0:
                banner.ShapeColorIdx = idx;
                break;
            case 1:
                banner.PatternColorIdx = idx;
                break;
            case 2:
                banner.SymbolColorIdx = idx;
                break;
            default:
                break;
        }
        graphPicker.ReloadData(); // 有几个特殊效果需要reload下, 比如星星, 大星星
    }

	/// <summary>
	/// Each click handler calls its delegate only when one is assigned. With none assigned, the
	/// click does nothing.
	/// </summary>
	public void OnBtnSaveClicked()
	{
		if (null != hdlBtnSave) hdlBtnSave();
	}

	public void OnBtnCancelClicked()
	{
		if (null != hdlBtnCancel) hdlBtnCancel();
	}

	public void OnBtnRandomClicked()
	{
		if (null != hdlBtnRandomize) hdlBtnRandomize();
	}

    #endregion
}
