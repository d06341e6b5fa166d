/*
 * Fills one requirement row from a DependencyStatus. It picks a sprite icon, or a loaded texture
 * for items, builds a localized label from the dependency type, name and value, and colors the
 * label and check mark by isOk. It then sets up an optional jump button and, for player-level
 * rows, a tooltip.
 */
using UnityEngine;

public class RequirementViewItem : MonoBehaviour
{
    public UISprite sprIsOK;
    public UILabel lblName;
    public UISprite sprIcon;
    public LoadTexture texIcon;
    public Color yesColor,noColor;
    public UIButton btnJump;
    public UILabel lblJump;
    public TooltipBtn tooltip;

    public void SetData(RequirementProxy.CheckResult.DependencyStatus ds, bool showJump = false, EventDelegate.Callback onJump = null)
    {
        var extendStr = string.Empty;
        var targetStr = ds.dependency.name;
        var isItem = ds.dependency.type == RequirementProxy.Dependency.DepType.ITEM;

        // Items show the texture icon and every other type shows the sprite, so exactly one of the
        // two is active.
        sprIcon.gameObject.SetActive(!isItem);
        texIcon.gameObject.SetActive(isItem);

        switch (ds.dependency.type)
        {
            case RequirementProxy.Dependency.DepType.RESOURCE:
                // A resource row shows no name text; with both strings empty, the label is a space
                // and the value, e.g. " 500".
                targetStr = string.Empty;
                sprIcon.spriteName = "icon_" + ds.dependency.name.ToLower();             
            break;
            case RequirementProxy.Dependency.DepType.BUILDING:
                sprIcon.spriteName = "icon_build";
                targetStr = DI18n.T("building." + ds.dependency.name.ToLower()+".name");
                extendStr = " " + DI18n.T("common.level");
            break;  
        case RequirementProxy.Dependency.DepType.RESEARCH:
                targetStr = DI18n.T("research." + ds.dependency.name.ToLower()+".name");
                extendStr = " " + DI18n.T("common.level");
            break;
        case RequirementProxy.Dependency.DepType.TROOP:
                // The troop key includes the value, e.g. name "Archer" with value 3 gives
                // "troop.archer-3.name", and the value is appended again as the level.
                targetStr = DI18n.T("troop." + ds.dependency.name.ToLower()+"-"+ds.dependency.value.ToString().ToLower()+".name");
                extendStr = " " + DI18n.T("common.level");
            break;
        case RequirementProxy.Dependency.DepType.PLAYER_LEVEL:
                sprIcon.spriteName = "icon_playerlevel";
                targetStr = DI18n.T("common.player-level");
                extendStr = " " + DI18n.T("common.level");
            break;
        case RequirementProxy.Dependency.DepType.ITEM:
                var iInfo = GDSKit.item.GetInstance(ds.dependency.name);
                texIcon.spriteName = iInfo.item_icon;
                // The item key uses the item_name from the item table, not the dependency name.
                targetStr = DI18n.T("item." + iInfo.item_name + ".name");
                extendStr = " ";
            break;
        }
        // For example, BUILDING "Farm" with value 5 gives the translated building name, a space
        // and the translated level word, then " 5".
        lblName.text = targetStr + extendStr + " " + ds.dependency.value;
        lblName.color = ds.isOk ? yesColor : noColor;
        sprIsOK.spriteName = "com_icon_" + (ds.isOk ? "true" : "false");
        sprIsOK.color = ds.isOk ? yesColor : noColor;

        lblJump.text = DI18n.T("button.go_to");
        if (showJump)
        {
            btnJump.gameObject.SetActive(true);
            // onJump is appended as a click handler; the hidden path clears all handlers instead.
            btnJump.onClick.Add(new EventDelegate(onJump));
        }
        else
        {
            btnJump.gameObject.SetActive(false);
            btnJump.onClick.Clear();
        }
        // The tooltip is optional and appears only for player-level requirements.
        if (tooltip != null)
        {
            tooltip.gameObject.SetActive(ds.dependency.type == RequirementProxy.Dependency.DepType.PLAYER_LEVEL);
            if (ds.dependency.type == RequirementProxy.Dependency.DepType.PLAYER_LEVEL)
            {
				tooltip.msg = DI18n.T("hint.player_level_condition");
            }
        }
    }
}
