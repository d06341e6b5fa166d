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
        var proxy = App.ProxyMgr.ChatProxy;
        // Bits of channels the dialog has no toggle for keep their current value.
        int filter = proxy.GetChannelFilter();
        int voiceFilter = proxy.GetVoiceChannelFilter();
        for (int i = 0; i < ChatSettingDialog.Channels.Length; i++)
        {
            int bit = (int)ChatSettingDialog.Channels[i];
            if (i < View.tglChannels.Length) filter = View.tglChannels[i].value ? filter | bit : filter & ~bit;
            if (i < View.tglVoiceChannels.Length) voiceFilter = View.tglVoiceChannels[i].value ? voiceFilter | bit : voiceFilter & ~bit;
        }
        proxy.SetAllChannelFilter(filter, voiceFilter, View.tglWifiAutoPlay.value ? 1 : 0);
        View.CloseSelf();
    }
}
