/*
 * Keeps the custom equipment sort order in step with its toggles. Init wires the confirm button
 * and each toggle's change event. SetData seeds SelectedSortingList from the caller. Each tick or
 * untick edits the list, then Refresh rewrites every toggle and place label from it. Init must run
 * before the player can click, and CallbackSort must be set before confirm to have any effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Custom order of the equipment list: one toggle per sort option (indexed by EquipmentSorting);
/// the options ticked form SelectedSortingList in the order they were ticked, each showing its
/// place. Confirm runs CallbackSort and closes.
/// </summary>
public class EquipmentSortDialog : GUIDialog
{
    public UIToggle[] tglSortings = new UIToggle[0];
    public UILabel[] lblOrders = new UILabel[0];
    public UIButton btnConfirm;
    public UILabel lblBtnConfirm;

    public Action CallbackSort;

    public List<EquipmentSorting> SelectedSortingList = new List<EquipmentSorting>();

    /// <summary>
    /// Set only while Refresh writes toggle values, so the onChange events raised by those writes
    /// are ignored instead of editing the list a second time.
    /// </summary>
    bool _settingInCode;

    public void Init()
    {
        lblBtnConfirm.text = DI18n.T("button.confirm");
        UIEventListener.Get(btnConfirm.gameObject).onClick = go => OnConfirmClicked();
        for (int i = 0; i < tglSortings.Length; i++)
        {
            // Each lambda gets its own copy of the index; the for loop variable is shared by every
            // pass of the loop.
            int idx = i;
            EventDelegate.Add(tglSortings[i].onChange, () => OnToggleChanged(idx));
        }
    }

    public void SetData(List<EquipmentSorting> sortings)
    {
        SelectedSortingList.Clear();
        if (sortings != null)
        {
            // The entries are copied, so later ticks do not change the caller's list.
            SelectedSortingList.AddRange(sortings);
        }
        Refresh();
    }

    void OnToggleChanged(int idx)
    {
        if (_settingInCode)
        {
            return;
        }
        // The array index is cast to the enum, so tglSortings must be laid out in EquipmentSorting
        // order; for example, index 2 is Level.
        var sorting = (EquipmentSorting)idx;
        if (tglSortings[idx].value)
        {
            if (!SelectedSortingList.Contains(sorting))
                SelectedSortingList.Add(sorting);
        }
        else
        {
            // Removing shifts the later options up: unticking Level in [Star, Level, Quality]
            // leaves [Star, Quality], and Quality's label goes from 3 to 2.
            SelectedSortingList.Remove(sorting);
        }
        Refresh();
    }

    void Refresh()
    {
        _settingInCode = true;
        for (int i = 0; i < tglSortings.Length; i++)
        {
            // IndexOf gives -1 for an option that is not ticked. Ticked options show their place
            // plus one, so places start at 1.
            int order = SelectedSortingList.IndexOf((EquipmentSorting)i);
            tglSortings[i].value = order >= 0;
            // lblOrders may be shorter than tglSortings; an option without a label only has its
            // toggle set.
            if (i < lblOrders.Length)
            {
                lblOrders[i].text = order >= 0 ? (order + 1).ToString() : string.Empty;
            }
        }
        _settingInCode = false;
    }

    void OnConfirmClicked()
    {
        if (CallbackSort != null)
        {
            // Runs before the dialog closes, so the callback can still read SelectedSortingList.
            CallbackSort();
        }
        CloseSelf();
    }

    public void Dispose()
    {
        CallbackSort = null;
        SelectedSortingList.Clear();
    }
}
