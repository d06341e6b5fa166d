/*
 * Wraps a received chat proto with a TranslateHelper for the app locale, set to translate only
 * other players' non-system messages. ChatShareUtils.AnalyzeChatMessage then fills text and
 * shareInfos, which Text exposes.
 */
using System.Collections.Generic;
using proto_structs;

public class ChatMessageTrans
{
    public RpChatMessage proto;
    public TranslateHelper transHelper;

    public string text = string.Empty;
    public List<ShareInfo> shareInfos = new List<ShareInfo>();
    
    public ChatMessageTrans(RpChatMessage proto)
    {
        this.proto = proto;
        bool originIsMy = ChatUtil.IsSystem(proto) || ChatUtil.IsMine(proto);
        transHelper = new TranslateHelper(App.ProxyMgr.ApplicationProxy.ApplicationLocale, proto.messageInfo.trans, proto.messageInfo.chatMessage, !originIsMy);

        ChatShareUtils.AnalyzeChatMessage(this);
    }

    public string Text
    {
        get
        {
            //text currently display
            return text;
        }
    }
}
