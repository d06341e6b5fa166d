/// <summary>
/// Chat settings from ChatProxy's channel filters; confirm stores the toggles through
/// SetAllChannelFilter and closes.
/// </summary>
public class ChatSettingMediator : Mediator<ChatSettingDialog>
{
    public override void OnOpen(object param)
    {
        var proxy = App.ProxyMgr.ChatProxy;
        int n = ChatSettingDialog.Channels.Length;
        bool[] channels = new bool[n];
        bool[] voice = new bool[n];
        for (int i = 0; i < n; i++)
        {
            channels[i] = proxy.IsChannelFiltered(ChatSettingDialog.Channels[i]);
            voice[i] = proxy.IsVoiceChannelFiltered(ChatSettingDialog.Channels[i]);
        }
        View.hdlConfirm = OnConfirm;
        View.SetData(channels, voice, proxy.IsWifiAutoPlay());
    }

    void OnConfirm()
    {
        int filter = 0;
        int voiceFilter = 0;
        for (int i = 0; i < ChatSettingDialog.Channels.Length; i++)
        {
            int bit = (int)ChatSettingDialog.Channels[i];
            if (i < View.tglChannels.Length && View.tglChannels[i].value) filter |= bit;
            if (i < View.tglVoiceChannels.Length && View.tglVoiceChannels[i].value) voiceFilter |= bit;
        }
        App.ProxyMgr.ChatProxy.SetAllChannelFilter(filter, voiceFilter, View.tglWifiAutoPlay.value ? 1 : 0);
        View.CloseSelf();
    }
}
