/*
 * Fills one row of an unlock list from a function_unlock table entry and the player's level.
 * UpdateItem works out a locked flag once. That flag picks the title background, shows or hides
 * the lock icon and greys out the picture. All text comes from localisation keys built from the
 * entry's unlock_function name.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnlockItem : MonoBehaviour
{
    public UILabel title_label;
    public UILabel unlock_level;
    public UILabel desc_label;
    public LoadTexture unlock_content;
    public UISprite title_bg;
    public GameObject lock_icon;

    private static string origShaderName = "Unlit/Transparent Colored";
    private static string greyShaderName = "Custom/GreyColor";

    private static string lockTitleBgName = "locktitle";
    private static string unlockTitleBgName = "unlocktitle";

	public void UpdateItem(GDSKit.function_unlock func, int now_level) 
	{
        string functionName = func.unlock_function;
        // Locked only while the player is below the required level, so an equal level counts as
        // unlocked (level 10 against a requirement of 10 is unlocked).
        bool isLocked = now_level < func.player_level;

        title_label.text = DI18n.T("unlock." + functionName + ".name");

        title_bg.spriteName = isLocked ? lockTitleBgName : unlockTitleBgName;

        Utils.SetActive(lock_icon, isLocked ? true : false);

        Dictionary<string, object> param = new Dictionary<string, object>();
        // The required level is wrapped in an NGUI colour tag before it is passed to the localised
        // level text.
        param.Add("level", "： [f5bc59]" + func.player_level + "[-]");

        unlock_level.text = DI18n.T("dialog.unlock.level", param);
        desc_label.text = DI18n.T("unlock." + functionName + ".desc");

        unlock_content.spriteName = "unlock_" + functionName;

        string shaderName = isLocked ? greyShaderName : origShaderName;
        // The shader is swapped only when it differs, so repeated updates skip Shader.Find.
        if (unlock_content.shader.name != shaderName)
        {
            unlock_content.shader = Shader.Find(shaderName);
        }
	}
}
