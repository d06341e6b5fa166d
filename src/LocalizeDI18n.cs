using UnityEngine;


/// <summary>
/// 翻译组件
/// </summary>
public class LocalizeDI18n : MonoBehaviour
{
    /// <summary>
    /// 翻译的内容
    /// </summary>
    public string Str = string.Empty;

    /// <summary>
    /// Runs on every enable, so text follows the current language; requires a UILabel on this
    /// object.
    /// </summary>
    void OnEnable()
    {
        UILabel component = gameObject.GetComponent<UILabel>();
        component.text = DI18n.T(Str);
    }
}
