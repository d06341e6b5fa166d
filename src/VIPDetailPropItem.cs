/*
 * Writes one VIP property into lblName as a localised name plus an optional value, each wrapped in
 * its own colour prefix and closing tag.
 */
using UnityEngine;


public class VIPDetailPropItem : MonoBehaviour
{
    public UILabel lblName;
    public UILabel lblValue;

    public Color descColor;
    public Color valueColor;

    public void SetData(VIPProxy.VIPPropertyVO vo)
    {
        string name = DI18n.T("dialog.vip." + vo.keyName);
        string value = string.Empty;
        if (vo.propType == VIPProxy.VIPPropType.Percentage)
        {
            // Converts the fraction to a whole percent, so 0.25 becomes "+25%".
            value = "+" + Mathf.RoundToInt(vo.percentVal * 100) + "%";
        }
        else if (vo.propType == VIPProxy.VIPPropType.Value)
        {
            value = vo.intVal.ToString();
        }
        else if (vo.propType == VIPProxy.VIPPropType.Unlock)
        {
            value = string.Empty;
        }

        name = Utils.Color2NGUIPrefix(descColor) + name + "[-]";

        string output = string.Empty;
        // Unlock properties and unknown types have no value, so only the name is shown; otherwise
        // two spaces separate name and value.
        if (string.IsNullOrEmpty(value))
        {
            output = name;
        }
        else
        {
            value = Utils.Color2NGUIPrefix(valueColor) + value + "[-]";
            output = name + "  " + value;
        }

        lblName.text = output;
    }
}
