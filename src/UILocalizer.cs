using UnityEngine;

/// <summary>
/// Localizes labels laid out in a prefab by their object names: a label whose object is named
/// after a locale key gets that key's text.
/// </summary>
public class UILocalizer : MonoBehaviour
{
    public static void LocalizeByName(Transform root)
    {
        foreach (UILabel label in root.GetComponentsInChildren<UILabel>(true))
        {
            string text;
            if (DI18n.Lookup(label.gameObject.name, out text))
            {
                label.text = text;
            }
        }
    }
}
