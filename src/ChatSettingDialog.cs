using System;
using UnityEngine;

/// <summary>
/// Chat settings: for the realm, camp and alliance channels, whether their messages show in the
/// chat bar and whether their voice messages play by themselves, plus automatic voice play on
/// Wi-Fi. Toggles are indexed realm, camp, alliance; the mediator reads them on confirm.
/// </summary>
public class ChatSettingDialog : GUIDialog
{
    public UILabel[] lblChannels = new UILabel[0];
    public UIToggle[] tglChannels = new UIToggle[0];
    public UIToggle[] tglVoiceChannels = new UIToggle[0];
    public UIToggle tglWifiAutoPlay;
    public UIButton btnConfirm;
    public UILabel lblBtnConfirm;

    public Action hdlConfirm;

    public static readonly ChatProxy.ChannelSave[] Channels =
    {
        ChatProxy.ChannelSave.CH_REALM,
        ChatProxy.ChannelSave.CH_CAMP,
        ChatProxy.ChannelSave.CH_ALLIANCE,
    };

    static readonly string[] ChannelKeys =
    {
        "dialog.chat.channel.ch_realm",
        "dialog.chat.channel.ch_camp",
        "dialog.chat.channel.ch_alliance",
    };

    void Awake()
    {
        UIEventListener.Get(btnConfirm.gameObject).onClick = go =>
        {
            if (hdlConfirm != null)
                hdlConfirm();
        };
    }

    public void SetData(bool[] channels, bool[] voiceChannels, bool wifiAutoPlay)
    {
        lblBtnConfirm.text = DI18n.T("button.confirm");
        for (int i = 0; i < Channels.Length; i++)
        {
            if (i < lblChannels.Length) lblChannels[i].text = DI18n.T(ChannelKeys[i]);
            if (i < tglChannels.Length) tglChannels[i].value = channels[i];
            if (i < tglVoiceChannels.Length) tglVoiceChannels[i].value = voiceChannels[i];
        }
        tglWifiAutoPlay.value = wifiAutoPlay;
    }
}
