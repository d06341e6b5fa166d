using System;
using UnityEngine;

/// <summary>
/// Decomposes generals and general fragments into growth points: the grid of units, the points
/// the chosen ones give, and the auto-select, cancel and decompose buttons (in buttonGroup),
/// whose handlers the mediator sets. With nothing to decompose the no-fragments label shows.
/// </summary>
public class FragmentDecomposeDialog : GUIDialog
{
    public DecomposableUnitGrid unitGrid;
    public GameObject decomposableUnits;
    public GameObject decomposeResult;
    public UILabel lblNoFragments;
    public UILabel lblResultPoint;
    public GameObject buttonGroup;
    public UIButton btnAutoSelect;
    public UIButton btnCancel;
    public UIButton btnDecompose;

    public Action autoSelHandler;
    public Action decomposeHandler;
    public Action cancelHandler;

    void Awake()
    {
        UIEventListener.Get(btnAutoSelect.gameObject).onClick = go => { if (autoSelHandler != null) autoSelHandler(); };
        UIEventListener.Get(btnCancel.gameObject).onClick = go => { if (cancelHandler != null) cancelHandler(); };
        UIEventListener.Get(btnDecompose.gameObject).onClick = go => { if (decomposeHandler != null) decomposeHandler(); };
    }

    public void SetResultPoint(int point)
    {
        lblResultPoint.text = point.ToString();
        btnDecompose.isEnabled = point > 0;
    }
}
