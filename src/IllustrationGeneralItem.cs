/*
 * Fills one illustration grid cell from an IllustrationGeneralInfo record and forwards taps to the
 * callback stored in that record. SetData sets the portrait, name, quality and troop sprites.
 * Locked generals are drawn with a grey shader and a half-brightness tint. Reset clears the cell
 * so it can be reused.
 */
using UnityEngine;
using System;

public class IllustrationGeneralItem : MonoBehaviour
{
    // icon
    public LoadTexture generalTexture;
    // font
    public GeneralColor colorPicker;
    public UILabel lblGeneralName;
    public UISprite sprNewFlag;
    public UISprite sprQuality;
    public UISprite sprTroop;
    public Action hdlDetail;

    private IllustrationView.IllustrationGeneralInfo vo;

    private static string origShaderName = "Unlit/Transparent Colored";
    private static string greyShaderName = "Custom/GreyColor";

    public void SetData(IllustrationView.IllustrationGeneralInfo gi)
    {
        vo = gi;
        generalTexture.spriteName = "gnr_middle_" + gi.gds.general_icon.ToLower();
        lblGeneralName.text = DI18n.T("general." + gi.gds.general_name + ".name");
        lblGeneralName.color = colorPicker.GetGeneralColor(gi.gds.general_quality);
        sprNewFlag.gameObject.SetActive(gi.isUnlocked && gi.isNew);
        sprQuality.spriteName = "general_quality" + gi.gds.general_quality;
        sprTroop.spriteName = "icon_" + gi.gds.recommend_troop;
        string shaderName = gi.isUnlocked ? origShaderName : greyShaderName;
        hdlDetail = gi.callback;
        // Shader.Find runs only when the wanted shader differs from the current one, so repeated
        // refreshes of an unchanged cell skip the lookup.
        if (generalTexture.shader.name != shaderName)
        {
            generalTexture.shader = Shader.Find(shaderName);
        }
        generalTexture.color = vo.isUnlocked ? Color.white : new Color(0.5f, 0.5f, 0.5f);
    }

    public void Reset()
    {
        vo = null;
        generalTexture.spriteName = string.Empty;
        hdlDetail = null;
    }


    public void OnBtnDetailClicked()
    {
        if (hdlDetail != null)
        {
            hdlDetail();
            // The callback can change the shared record, for example clearing isNew, so the cell
            // is redrawn from vo to drop the new flag at once.
            SetData(vo);
        }
    }
}
