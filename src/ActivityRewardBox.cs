/*
 * Shows a reward chest sprite and open effect for a chosen size and open state. Setting BoxType or
 * State stores the value and redraws at once. The redraw picks the sprite from a state-by-size
 * table built in the constructor and, when the state is open, turns on only the effect object
 * matching the size.
 */
using UnityEngine;
using System;

public class ActivityRewardBox : MonoBehaviour
{
    public enum ChestType : int
    {
        ChestType_Small = 0,
        ChestType_Medium,
        ChestType_Large,

        Count
    }

    public enum OpenState : int
    {
        OpenState_Close = 0,
        OpenState_Open,
        OpenState_Empty,

        Count
    }

    private const string Icon_SmallBoxClose = "icon_chest_S";
    private const string Icon_SmallBoxEmpty = "icon_chest_S_empty";
    private const string Icon_MediumBoxClose = "icon_chest_M";
    private const string Icon_MediumBoxEmpty = "icon_chest_M_empty";
    private const string Icon_LargeBoxClose = "icon_chest_L";
    private const string Icon_LargeBoxEmpty = "icon_chest_L_empty";

    public UISprite BoxIcon;

    public GameObject OpenEff_S;
    public GameObject OpenEff_M;
    public GameObject OpenEff_L;

    /// <summary>
    /// Indexed as [state, size]; the open row holds empty names, so an open chest shows its effect
    /// object rather than a chest sprite.
    /// </summary>
    private string[,] IconNameLookup;

    private ChestType mChestType;
    private OpenState mOpenState;
    private Action mOnClick;

    #region Func

    public ChestType BoxType
    {
        get { return mChestType; }
        set
        {
            mChestType = value;
            // Each setter redraws on its own, so setting size and then state redraws twice.
            UpdateUI();
        }
    }

    public OpenState State
    {
        get { return mOpenState; }
        set
        {
            mOpenState = value;
            UpdateUI();
        }
    }

    public Action ClickFunc
    {
        get { return mOnClick; }
        set { mOnClick = value; }
    }

    private void UpdateUI()
    {
        if (mOpenState == OpenState.OpenState_Open)
        {
            ShowEff(mChestType);
        }
        else
        {
            HideAllEff();
        }

        if (BoxIcon != null)
        {
            // Casting the enums to ints indexes the table; for example, state Empty (2) with size
            // Large (2) picks the large empty icon.
            BoxIcon.spriteName = IconNameLookup[(int)mOpenState, (int)mChestType];
        }
    }

    #endregion

    public ActivityRewardBox()
    {
        // Sized by the Count members, giving a 3 by 3 table with one entry per state and size.
        IconNameLookup = new string[(int)OpenState.Count, (int)ChestType.Count];
        IconNameLookup[(int)OpenState.OpenState_Close, (int)ChestType.ChestType_Large] = ActivityRewardBox.Icon_LargeBoxClose;
        IconNameLookup[(int)OpenState.OpenState_Close, (int)ChestType.ChestType_Medium] = ActivityRewardBox.Icon_MediumBoxClose;
        IconNameLookup[(int)OpenState.OpenState_Close, (int)ChestType.ChestType_Small] = ActivityRewardBox.Icon_SmallBoxClose;

        IconNameLookup[(int)OpenState.OpenState_Empty, (int)ChestType.ChestType_Large] = ActivityRewardBox.Icon_LargeBoxEmpty;
        IconNameLookup[(int)OpenState.OpenState_Empty, (int)ChestType.ChestType_Medium] = ActivityRewardBox.Icon_MediumBoxEmpty;
        IconNameLookup[(int)OpenState.OpenState_Empty, (int)ChestType.ChestType_Small] = ActivityRewardBox.Icon_SmallBoxEmpty;

        IconNameLookup[(int)OpenState.OpenState_Open, (int)ChestType.ChestType_Large] = string.Empty;
        IconNameLookup[(int)OpenState.OpenState_Open, (int)ChestType.ChestType_Medium] = string.Empty;
        IconNameLookup[(int)OpenState.OpenState_Open, (int)ChestType.ChestType_Small] = string.Empty;
    }

    private void HideAllEff()
    {
        // Only the large effect is checked; when it is unassigned, all effect toggling is skipped.
        if (OpenEff_L == null)
        {
            return;
        }

        OpenEff_L.SetActive(false);
        OpenEff_M.SetActive(false);
        OpenEff_S.SetActive(false);
    }

    private void ShowEff(ChestType chest_type)
    {
        // Clears every effect first, so switching size never leaves two effects on.
        HideAllEff();

        if (OpenEff_L == null)
        {
            return;
        }

        // A size outside the three leaves all effects hidden.
        if (chest_type == ChestType.ChestType_Large)
        {
            OpenEff_L.SetActive(true);
        }
        else if (chest_type == ChestType.ChestType_Medium)
        {
            OpenEff_M.SetActive(true);
        }
        else if (chest_type == ChestType.ChestType_Small)
        {
            OpenEff_S.SetActive(true);
        }
    }
}
