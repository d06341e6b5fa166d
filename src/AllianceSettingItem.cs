/*
 * Shows one localized setting next to a toggle and reports user changes to a callback. Values set
 * from code are not reported back.
 */
using System;
using UnityEngine;

public class AllianceSettingItem : MonoBehaviour
{
    private bool mSetValue = false;
    public UILabel lblContent;
    public UIToggle togSelect;
    public Action<bool> hdlValueChange;

    public void setValue(string contentKey)
    {
        lblContent.text = DI18n.T(contentKey);
    }

    public void setClickAble(bool clickAble)
    {
        togSelect.enabled = clickAble;
    }

    public void setSelect(bool select)
    {
        // The value is recorded before the toggle is changed, so the change callback caused by
        // that assignment is ignored.
        mSetValue = select;
        togSelect.value = select;
    }

    public void onValueChange()
    {
        // Only a value that differs from the one last set from code reaches the handler.
        if(mSetValue == togSelect.value)
        {
            return;
        }
        
        if(hdlValueChange != null)
        {
            hdlValueChange(togSelect.value);
        }
    }
}
