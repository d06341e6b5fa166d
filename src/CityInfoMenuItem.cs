using UnityEngine;

/// <summary>
/// One button of the city info menu: its label, icon, a line of description (such as a march
/// time) and a cost. A click runs the item's handler, or shows the reason when it is disabled.
/// Its GUIAnchor gives the height the menu lays it out by.
/// </summary>
[RequireComponent(typeof(GUIAnchor))]
public class CityInfoMenuItem : MonoBehaviour
{
    public UILabel lblMenu;
    public UISprite sprIcon;
    public UILabel lblDesc;
    public UILabel lblCost;
    public UISprite sprCost;

    private CityInfoMenu.CityInfoMenuItemInfo _info;

    public CityInfoMenu.CityInfoMenuItemInfo Info
    {
        get { return _info; }
    }

    /// <summary>
    /// The height the menu lays items out by.
    /// </summary>
    public float Height
    {
        get
        {
            GUIAnchor anchor = GetComponent<GUIAnchor>();
            return anchor != null ? anchor.Height : 0f;
        }
    }

    public void SetData(CityInfoMenu.CityInfoMenuItemInfo info)
    {
        _info = info;
        lblMenu.text = DI18n.T(info.menuKey);
        sprIcon.spriteName = info.iconName;
        if (info.atlas != null)
        {
            sprIcon.atlas = info.atlas;
        }
        Utils.SetActive(lblDesc.gameObject, !string.IsNullOrEmpty(info.menuDesc));
        lblDesc.text = info.menuDesc ?? string.Empty;
        Utils.SetActive(lblCost.gameObject, info.costValue > 0);
        lblCost.text = info.costValue.ToString();
        if (!string.IsNullOrEmpty(info.costSprite))
        {
            sprCost.spriteName = info.costSprite;
        }
        sprIcon.isGreyColor = !info.isEnabled;
        UIEventListener.Get(gameObject).onClick = OnClick;
        if (!string.IsNullOrEmpty(info.triggerName))
        {
            FTEMask.AddTrigger(info.triggerName, gameObject, 0);
        }
    }

    private void OnClick(GameObject go)
    {
        if (_info == null)
        {
            return;
        }
        if (_info.isEnabled)
        {
            if (_info.clickHandler != null)
            {
                _info.clickHandler();
            }
            return;
        }
        if (!string.IsNullOrEmpty(_info.hint))
        {
            App.GUIMgr.ShowTextToaster(_info.hint);
        }
        if (_info.disabledHandler != null)
        {
            _info.disabledHandler();
        }
    }
}
