/*
 * Shows the player's general fragments as a sorted grid with a panel for the selected fragment,
 * and composes a general from fragments. OnOpen wires the view handlers and calls RefreshData,
 * which rebuilds _vos from the proxy's fragment counts and reselects the remembered fragment name
 * or falls back to the first entry. A composite request sets isGetGener, which stops selection
 * changes from replacing the display panel while the composition effect plays. StartShow and
 * ShowDisplay then run on timed Invoke calls and clear that flag. Fragment update events refresh
 * the data, and the end of the compose animation is forwarded as a general-compose event carrying
 * the composed general's name.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using GDSKit;
using proto_structs;

public class FragmentManageMediator : Mediator<FragmentManageView>
{
    /// <summary>
    /// Current grid entries in display order. Every selection lookup searches this list, so it must
    /// be rebuilt before selecting.
    /// </summary>
    private List<FragmentGridItem.FragmentVO> _vos;
    /// <summary>
    /// Name of the general matched by the last composed fragment. It is set in the composite
    /// callback and posted when the compose animation ends.
    /// </summary>
    private string _currentComposingGnrName;
    /// <summary>
    /// Entry shown by the composition effect. It is non-null from a completed composite request
    /// until ShowDisplay clears it.
    /// </summary>
    private FragmentComposite.CompositeVO newCompsiteVO;
    /// <summary>
    /// True from a composite request until ShowDisplay finishes. While it is set, selection changes
    /// do not overwrite the display panel.
    /// </summary>
    private bool isGetGener = false;
    /// <summary>
    /// Remembered selection, kept across refreshes so the same fragment stays selected when counts
    /// change.
    /// </summary>
    private string selectedFragmentName = string.Empty;

    #region
    public FragmentManageMediator() { }

    public override void OnRegister()
    {
        base.OnRegister();

        AddListener(EventId.GeneralFragmentUpdated, OnFragmentUpdated);
        // Re-posts the view's animation-end event for other listeners, with the composed general's
        // name as the parameter.
        AddListener(EventId.FragmentComposeAnimateEnd, (param) => 
        {
            App.EventMgr.Post(EventId.GeneralComposeAnimDone, _currentComposingGnrName);
        });
    }

    public override void OnOpen(object param)
    {
        if (param != null)
        {
            // param is expected to be an object array whose first element is the fragment name to
            // preselect.
            object[] param_array = param as object[];
            string fragmentName = param_array[0] as string;
            selectedFragmentName = fragmentName;
        }
        View.Init();
        View.fragmentGrid.hdlGridItemClick = SelectGridItem;
        View.fragmentComposite.hdlCompositeClick = RequestComposite;
        View.fragmentComposite.hdlFragmentClick = OnFragmentClick;
        RefreshData();
    }

    public void OnFragmentUpdated(object param)
    {
        RefreshData();
    }
    #endregion

    #region

    private void RefreshData()
    {
        _vos = ConstructGridVOList();

        View.SetGridData(_vos, isGetGener);
        if (_vos.Count > 0)
        {
            // If the remembered fragment is no longer in the list, the first entry in sorted order
            // is selected instead.
            if(_vos.Find(f => f.fragmentGDS.general_fragment_name == selectedFragmentName) != null)
            {
                SelectGridItem(selectedFragmentName);
            }
            else
            {
                SelectGridItem(_vos[0].fragmentGDS.general_fragment_name);
            }
        }
    }

    private List<FragmentGridItem.FragmentVO> ConstructGridVOList()
    {
        List<FragmentGridItem.FragmentVO> vos = new List<FragmentGridItem.FragmentVO>();
        foreach (var kvPair in App.ProxyMgr.GeneralFragmentProxy.FragmentDict)
        {
            string fragmentName = kvPair.Key;
            int number = kvPair.Value;
            FragmentGridItem.FragmentVO vo = new FragmentGridItem.FragmentVO();
            vo.fragmentGDS = general_fragment_state.GetInstance(fragmentName);
            vo.fragmentNumber = number;
            // generalGDS is looked up here so the comparer can sort by the matching general's
            // quality and name.
            vo.generalGDS = general_stats.GetInstance(vo.fragmentGDS.fragment_matching_general);
            vos.Add(vo);
        }

        vos.Sort(FragmentVOComparer);
        return vos;
    }

    private FragmentComposite.CompositeVO ConstructCompositeVO(string fragmentName)
    {
        FragmentComposite.CompositeVO vo = new FragmentComposite.CompositeVO();
        vo.fragmentGDS = general_fragment_state.GetInstance(fragmentName);
        vo.generalGDS = general_stats.GetInstance(vo.fragmentGDS.fragment_matching_general);
        vo.currentNumber = App.ProxyMgr.GeneralFragmentProxy.GetFragmentNumber(fragmentName);
        // demandNumber comes from the fragment config. Composition needs at least that many
        // fragments and is blocked if the matching general is already owned. Example: 30 owned
        // with 50 needed gives enoughFragmentNumber false, so canComposite is false.
        vo.demandNumber = vo.fragmentGDS.generl_exchange_fragment;
        vo.enoughFragmentNumber = vo.currentNumber >= vo.demandNumber;
        vo.generalAlreadyExist = null != App.ProxyMgr.GeneralProxy.GetGeneralByName(vo.fragmentGDS.fragment_matching_general);
        vo.canComposite = vo.enoughFragmentNumber && !vo.generalAlreadyExist;
        return vo;
    }

    /// <summary>
    /// Sorts higher quality first, then by general name in ascending string.CompareTo order.
    /// Example: a quality 4 entry sorts before a quality 2 entry, and two quality 3 entries fall
    /// back to name order.
    /// </summary>
    private static int FragmentVOComparer(FragmentGridItem.FragmentVO lhr, FragmentGridItem.FragmentVO rhr)
    {
        int result = 0;
        if (lhr.generalGDS.general_quality != rhr.generalGDS.general_quality)
        {
            result = lhr.generalGDS.general_quality > rhr.generalGDS.general_quality ? -1 : 1;
        }
        else
        {
            string lhrName = lhr.generalGDS.general_name;
            string rhrName = rhr.generalGDS.general_name;
            result = lhrName.CompareTo(rhrName);
        }
        return result;
    }

    private void SelectGridItem(string fragmentName)
    {
        // An empty grid has nothing to select, and every later step would index _vos[0].
        if (_vos.Count <= 0)
        {
            return;
        }
        if (string.IsNullOrEmpty(fragmentName))
        {
            fragmentName = _vos[0].fragmentGDS.general_fragment_name;
        }
        selectedFragmentName = fragmentName;

        // 碎片数为0时直接选择了_vos[0]
        var vo = _vos.Find(obj => obj.fragmentGDS.general_fragment_name == selectedFragmentName);
        // A name that is not in the list falls back to the first entry for the grid highlight.
        if (vo == null)
        {
            fragmentName = _vos[0].fragmentGDS.general_fragment_name;
            vo = _vos[0];
        }

        if(vo == null)
        {
            return;
        }

        FragmentComposite.CompositeVO compositeVO = ConstructCompositeVO(selectedFragmentName);
        // During a composition the display panel keeps showing the composed general; only the
        // composite panel and the highlight update.
        if (!isGetGener)
        {
            View.SetDisplayData(vo.generalGDS, compositeVO);
        }
        View.SetCompositeData(compositeVO);
        View.fragmentGrid.SetSelection(fragmentName);
    }

    private void RequestComposite(FragmentComposite.CompositeVO vo)
    {
        isGetGener = true;
        // When the proxy's completion callback runs, the composed entry is recorded, the composite
        // panel is rebuilt from current counts, and the effect starts.
        App.ProxyMgr.GeneralFragmentProxy.Composite(vo.fragmentGDS.general_fragment_name, 0, () =>
        {
            _currentComposingGnrName = vo.fragmentGDS.fragment_matching_general;
            newCompsiteVO = vo;
            FragmentComposite.CompositeVO tempVO = ConstructCompositeVO(selectedFragmentName);
            View.SetCompositeData(tempVO);
            StartShow();
        });
    }

    private void OnFragmentClick(FragmentComposite.CompositeVO vo)
    {
        // Opens the item info dialog for one unit of the clicked fragment type.
        DropItemVO dItemVO = DropItemVO.CreatDropItemVO(ItemType.ITEM_GENERAL_FRAGMENTS, vo.fragmentGDS.general_fragment_name, 1,
            DropItemVO.DropStyle.CountBelowIcon, true);
        App.GUIMgr.OpenDialog(GUIDialogId.ItemInfo, dItemVO);
    }
    #endregion

    #region animation

    private void StartShow()
    {
        if (newCompsiteVO == null)
        {
            return;
        }
        View.displayRoot.SetActive(true);
        View.PlayCompositeEffect(Utils.getQualityColor(newCompsiteVO.generalGDS.general_quality));
        // ShowDisplay is scheduled by its name as a string, so renaming that method would not be
        // caught by the compiler.
        this.Invoke("ShowDisplay", 1.5f);
    }

    private void ShowDisplay()
    {
        if (newCompsiteVO == null)
        {
            return;
        }

        FragmentComposite.CompositeVO tempVO = ConstructCompositeVO(selectedFragmentName);
        View.SetDisplayData(newCompsiteVO.generalGDS, tempVO);

        Dictionary<string, object> replacements = new Dictionary<string, object>();
        replacements.Add("general_name", DI18n.T("general." + newCompsiteVO.fragmentGDS.fragment_matching_general + ".name"));
        App.GUIMgr.ShowTextToaster(DI18n.T("toaster.general.composite.get", replacements), 3f);

        // Clearing the entry and the flag ends the composition phase, so later selections may
        // update the display panel again.
        newCompsiteVO = null;
        isGetGener = false;

        // 最后一个碎片合成后隐藏显示区并将展示取消选中 否则设置选中以将新选中名将合成界面displayRoot重新显示
        if (_vos.Count <= 0 && View.displayRoot.activeSelf)
        {
            this.Invoke("HideDisplayRoot", 3f);
        }
        else
        {
            this.Invoke("SetSelectDisplay", 3f);
        }
    }

    private void HideDisplayRoot()
    {
        Utils.SetActive(View.displayRoot, false);
        Utils.SetActive(View.fragmentComposite.gameObject, false);
    }

    private void SetSelectDisplay()
    {
        SelectGridItem(selectedFragmentName);
    }

    #endregion
}
