/*
 * One selectable entry in the leaderboard filter list. SetData sets the label and the filter type,
 * picks the icon for that type and hooks clicks on the background. A click reports this entry's
 * filter type to the parent RankListView through OnSelectSubFilter. Select(bool) switches the item
 * between its active and normal look using the inspector colors and two background objects.
 */
using UnityEngine;


/// <summary>
/// 排行榜过滤器的子条目
/// </summary>
public class RankFilterItem : MonoBehaviour {
    /// <summary>
    ///  文字
    /// </summary>
    public UILabel lblText;
    /// <summary>
    /// 背景
    /// </summary>
    public UISprite sprBack;
    /// <summary>
    /// 选中图标
    /// </summary>
    public UISprite sprSelectImage;
    /// <summary>
    /// 图标
    /// </summary>
    public UISprite sprIcon;
    /// <summary>
    /// Alternate backgrounds: Select shows one and hides the other, style 1 when selected and style
    /// 2 when not.
    /// </summary>
    public GameObject sprBgStyle1;
    public GameObject sprBgStyle2;

    /// <summary>
    /// Stores the type set by SetData; OnSelect reports this value to the parent.
    /// </summary>
    public RankListView.PlayerFilterType filterType;
    public Color colTextNormal;
    public Color colTextActive;
    public Color colBgNormal;
    public Color colBgActive;
    public Color colIconActive;
    public Color colIconNormal;

    RankListView parentView;
    public void SetData(string text, RankListView.PlayerFilterType infilterType, RankListView parnetListView)
    {
        lblText.text = text;
        parentView = parnetListView;
        filterType = infilterType;
        // Each known filter type has its own icon sprite; any other type leaves the icon's sprite
        // name empty.
        switch (infilterType) 
        {
            case RankListView.PlayerFilterType.Level:
                sprIcon.spriteName = "menu_icon_rank_level";
                break;
            case RankListView.PlayerFilterType.Power:
                sprIcon.spriteName = "menu_icon_rank_power";
                break;
            case RankListView.PlayerFilterType.Feats:
                sprIcon.spriteName = "menu_icon_rank_glory";
                break;
            case RankListView.PlayerFilterType.AlliancePlaced:
                sprIcon.spriteName = "menu_icon_alliance_flag";
                break;
            case RankListView.PlayerFilterType.AlliancePower:
                sprIcon.spriteName = "menu_icon_alliance_power";
                break;
            case RankListView.PlayerFilterType.TerritoryArea:
                sprIcon.spriteName = "menu_icon_alliance_territory";
                break;
            case RankListView.PlayerFilterType.TerritoryScore:
                sprIcon.spriteName = "menu_icon_territoryscore";
                break;
            default:
                sprIcon.spriteName = string.Empty;
                break;
        }

        // The click is attached to the background sprite, not the label or the icon.
        UIEventListener.Get(sprBack.gameObject).onClick = OnSelect;
    }

    /// <summary>
    /// 选中
    /// </summary>
    /// <param name="flag"></param>
    public void Select(bool flag)
    {
        sprSelectImage.gameObject.SetActive(flag);
        Utils.SetActive(sprBgStyle1, flag);
        Utils.SetActive(sprBgStyle2, !flag);
        if (flag)
        {
            sprBack.color = colBgActive;
            lblText.color = colTextActive;
            sprIcon.color = colIconActive;
        }
        else
        {
            sprBack.color = colBgNormal;
            lblText.color = colTextNormal;
            sprIcon.color = colIconNormal;
        }
    }

    public void OnSelect(GameObject obj)
    {
        // Unity's bool check is false both when the parent is unset and when its object has been
        // destroyed, and then the click does nothing.
        if (parentView)
        {
            parentView.OnSelectSubFilter(filterType);
        }
    }
}
