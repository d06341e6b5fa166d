/*
 * Drives a dialog where the player picks generals and fragments to break down into growth points.
 * The handlers set on the view at registration cover unit clicks, auto-select, cancel and
 * decompose. Every selection change ends in RefreshResultPoint, which collects the names of the
 * chosen units and asks the fragment proxy for a predicted point total, cached in
 * mCurGainGrowthPoint. Decompose uses that cached total in its success toaster, so it depends on
 * the prediction having been refreshed after the latest selection change. Opening the dialog
 * rebuilds the grid from the proxy's decomposable units.
 */
using UnityEngine;
using System.Collections.Generic;
using proto_structs;

public class FragmentDecomposeMediator : Mediator<FragmentDecomposeDialog>
{
    /// <summary>
    /// Last predicted growth point total for the current selection. Only RefreshResultPoint sets
    /// it, and OnDecompose reads it to fill the toaster's growth_value placeholder.
    /// </summary>
    private int mCurGainGrowthPoint = 0;

    #region implement base functions
    public FragmentDecomposeMediator() { }

    public override void OnRegister()
    {
        base.OnRegister();

        View.autoSelHandler = OnAutoSelect;
        View.decomposeHandler = OnDecompose;
        View.cancelHandler = OnCancel;
        // Each grid unit click calls OnUnitClick, so the predicted points follow the grid's
        // selection.
        View.unitGrid.InitGridView(new System.Action<GeneralFragmentProxy.DecomposableUnitVO>(OnUnitClick));
    }

    private void RefreshResultPoint()
    {
        // The sets are keyed by name, so chosen units that share a name appear only once in the
        // prediction request.
        var generalNameSet = new HashSet<string>();
        var fragmentNameSet = new HashSet<string>();

        foreach (GeneralFragmentProxy.DecomposableUnitVO vo in View.unitGrid.unitsList)
        {
            if (vo.chosen)
            {
                if(vo.isFragment)
                {
                    // para holds a fragment state for fragment units and a General otherwise, and
                    // each cast follows the isFragment flag.
                    fragmentNameSet.Add((vo.para as GDSKit.general_fragment_state).general_fragment_name);
                }
                else
                {
                    generalNameSet.Add((vo.para as General).name);
                }
            }
        }

        // The prediction is recomputed from the full selection on every call, not adjusted by the
        // one unit that changed.
        mCurGainGrowthPoint = App.ProxyMgr.GeneralFragmentProxy.PredictDecompose(generalNameSet, fragmentNameSet);

        View.SetResultPoint(mCurGainGrowthPoint);
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        RefreshView();
    }
    #endregion

    #region private helper functions
    private void RefreshView()
    {
        var units = App.ProxyMgr.GeneralFragmentProxy.GetDecomposableUnits();
        // With no units, the grid and result are hidden and the no-fragments label is shown. Every
        // button under buttonGroup is also disabled, so auto-select and decompose cannot run on an
        // empty list.
        if (units.Count > 0)
        {
            View.unitGrid.SetData(units);
            View.decomposableUnits.SetActive(true);
            View.lblNoFragments.gameObject.SetActive(false);
            View.decomposeResult.SetActive(true);

            // refresh result as well
            RefreshResultPoint();
        }
        else
        {
            View.decomposableUnits.SetActive(false);
            View.lblNoFragments.gameObject.SetActive(true);
            View.decomposeResult.SetActive(false);

            // 禁用自动选择和分解按钮
            var buttons = View.buttonGroup.GetComponentsInChildren<UIButton>();
            foreach(var button in buttons)
            {
                button.isEnabled = false;
            }
        }
    }
    #endregion

    #region handler
    private void OnUnitClick(GeneralFragmentProxy.DecomposableUnitVO unitVO)
    {
        RefreshResultPoint();
    }

    private void OnCancel()
    {
        foreach(GeneralFragmentProxy.DecomposableUnitVO unit in View.unitGrid.unitsList)
        {
            unit.chosen = false;
        }
        // ReloadData redraws the grid so the cleared chosen flags become visible before the
        // prediction is recomputed for an empty selection.
        View.unitGrid.gridView.ReloadData();

        RefreshResultPoint();
    }
    /// <summary>
    /// Adds every unit whose general has quality below 3, looking up quality by the fragment's
    /// matching general or by the general's own name. It only ever sets chosen to true, so units
    /// already picked by hand stay picked. Example: a quality 2 unit is selected, and a quality 3
    /// unit is left as it was.
    /// </summary>
    private void OnAutoSelect()
    {
        foreach (GeneralFragmentProxy.DecomposableUnitVO unit in View.unitGrid.unitsList)
        {
            if(unit.isFragment)
            {
                GDSKit.general_fragment_state fragment = unit.para as GDSKit.general_fragment_state;
                GDSKit.general_stats gns = GDSKit.general_stats.GetInstance(fragment.fragment_matching_general);
                if(gns.general_quality < 3)
                {
                    unit.chosen = true;
                }

            }
            else
            {
                General general = unit.para as General;
                GDSKit.general_stats gns = GDSKit.general_stats.GetInstance(general.name);
                if (gns.general_quality < 3)
                {
                    unit.chosen = true;
                }
            }
        }
        View.unitGrid.gridView.ReloadData();

        RefreshResultPoint();
    }
    private void OnDecompose()
    {
        var generalNameSet = new HashSet<string>();
        var fragmentNameSet = new HashSet<string>();

        // Set when any chosen unit's general has quality above 2, which is exactly the range
        // auto-select skips. Such a selection must pass a double confirmation before anything is
        // decomposed.
        bool isSecurityCheckNeeded = false;

        foreach(GeneralFragmentProxy.DecomposableUnitVO unitVO in View.unitGrid.unitsList)
        {
            if(unitVO.chosen)
            {
                if(unitVO.isFragment)
                {
                    fragmentNameSet.Add((unitVO.para as GDSKit.general_fragment_state).general_fragment_name);

                    if(GDSKit.general_stats.GetInstance((unitVO.para as GDSKit.general_fragment_state).fragment_matching_general).general_quality > 2)
                    {
                        isSecurityCheckNeeded = true;
                    }
                }
                else
                {
                    generalNameSet.Add((unitVO.para as General).name);

                    if (GDSKit.general_stats.GetInstance((unitVO.para as General).name).general_quality > 2)
                    {
                        isSecurityCheckNeeded = true;
                    }
                }
            }
        }

        // The toaster reports the predicted mCurGainGrowthPoint captured at this point, not a
        // figure returned by the decompose call.
        var replacements = new Dictionary<string, object>();
        replacements.Add("growth_value", mCurGainGrowthPoint);

        if (isSecurityCheckNeeded)
        {
            // Decompose runs only if the player confirms, using the name sets captured by the
            // closure as they were built above.
            App.GUIMgr.OpenDialog(
                GUIDialogId.DoubleConfirm,
                new Tupple<string, System.Action>(
                    DI18n.T("popup.general.decompose.confirm"),
                    new System.Action(() =>
                    {
                        App.ProxyMgr.GeneralFragmentProxy.Decompose(generalNameSet, fragmentNameSet, () =>
                        {
                            // Runs in the proxy's completion callback. It rebuilds the grid from
                            // the proxy's current units, which also recomputes the prediction.
                            RefreshView();
                            App.GUIMgr.ShowTextToaster(DI18n.T("toaster.general.decompose.get", replacements));
                        });
                    })
                )
            );
        }
        else
        {
            App.ProxyMgr.GeneralFragmentProxy.Decompose(generalNameSet, fragmentNameSet, () =>
            {
                RefreshView();
                App.GUIMgr.ShowTextToaster(DI18n.T("toaster.general.decompose.get", replacements));
            });
        }
    }
    #endregion
}
