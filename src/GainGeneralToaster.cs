/*
 * Fills the label from a lower-cased key, for example general.<name>.name, and names the sprite
 * with the general name unchanged.
 */
using UnityEngine;

/// <summary>
/// Tells the player which general just joined.
/// </summary>
public class GainGeneralToaster : Toaster
{
    public class GainGeneralToasterInfo : ToasterInfo
    {
        public string generalName;

        public GainGeneralToasterInfo(string generalName)
        {
            this.generalName = generalName;
            toasterType = ToasterType.GainGeneral;
        }
    }

    public UILabel lblName;
    public UISprite sprGeneral;

    public override void Init(ToasterInfo info)
    {
        base.Init(info);
        // Any other ToasterInfo subtype throws InvalidCastException here. A null name becomes
        // empty, giving the key general..name.
        string name = ((GainGeneralToasterInfo)info).generalName ?? string.Empty;
        lblName.text = DI18n.T("general." + name.ToLower() + ".name");
        sprGeneral.spriteName = name;
    }
}
