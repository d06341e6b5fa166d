/*
 * Shows one bookmark category entry as a toggle whose label reads "name(count)". Selecting it
 * recolors the icon and label and reports the entry's identify value through tglChangeHandler;
 * deselecting restores the unselected colors without calling the handler.
 */
using System;
using UnityEngine;

public class BookMarkListItem : MonoBehaviour
{
    public UISprite sprIcon;
    public UILabel lblName;
    public UIToggle tglButton;

    public Action<int> tglChangeHandler;

    public Color texColorSelect;
    public Color texColorDisSelect;

    private BookMarkListItemData data;

    /// <summary>
    /// The label is built as name followed by the count in parentheses, so name "Home" with num 3
    /// shows "Home(3)".
    /// </summary>
    public void SetData(BookMarkListItemData data)
    {
        string dataName = data.name;
        dataName = dataName + "(" + data.num.ToString() + ")";
        lblName.text = dataName;
        this.data = data;
    }

    /// <summary>
    /// The stored data object is changed in place, so the caller's BookMarkListItemData sees the
    /// new count too.
    /// </summary>
    public void SetNum(int num)
    {
        if (data != null)
        {
            data.num = num;
            SetData(data);
        }
    }

    public void OnToggleChange()
    {
        if (tglButton.value)
        {
            sprIcon.color = Color.white;
            lblName.color = texColorSelect;
            // Selection is reported only after SetData has run.
            if (tglChangeHandler != null && data != null)
            {
                tglChangeHandler(data.identify);
            }
        }
        else
        {
            sprIcon.color = new Color(0xC7 / 255f, 0x95 / 255f, 0x5E / 255f);
            lblName.color = texColorDisSelect;
        }
    }

}

public class BookMarkListItemData
{
    public string name;
    public int num;
    public int identify;

}
