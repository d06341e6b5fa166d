/*
 * Shows one general combination icon and reports presses and releases on its own GameObject
 * through CallbackPress, along with the stored combo. Init must run before presses are routed, and
 * Dispose removes the handler.
 */
using System;
using UnityEngine;

public class ArenaTeamComboItem : MonoBehaviour
{
    public Action<GeneralProxy.GeneralCombInfo, bool> CallbackPress;
    public UISprite spriteIcon;
    public GameObject effect;
    GeneralProxy.GeneralCombInfo comboInfo;

    public void Init()
    {
        UIEventListener.Get(gameObject).onPress = OnComboPress;
    }
    public void SetData(GeneralProxy.GeneralCombInfo comboInfo)
    {
        this.comboInfo = comboInfo;
        this.spriteIcon.spriteName = "combo_" + comboInfo.gds.general_composition_icon;
        effect.SetActive(false);
    }
    public void Dispose()
    {
        UIEventListener.Get(gameObject).onPress = null;
    }
    void OnComboPress(GameObject go,bool state)
    {
        // CallbackPress must be assigned before any press, since invoking a null delegate throws.
        CallbackPress.Invoke(comboInfo, state);
    }
}
