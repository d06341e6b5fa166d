using proto_structs;

/// <summary>
/// Sends a mail. The opener passes the recipient: nothing (typed by name), a player
/// (RpPlayerInfo), a player and a subject to reply to (Tupple&lt;RpPlayerInfo, string&gt;), or the
/// player's alliance (AllianceInfo), whose members all receive it. Empty text is not sent; the
/// dialog closes once the server took the mail.
/// </summary>
public class NewMailMediator : Mediator<NewMailDialog>
{
    string _recipientId;
    string _allianceId;

    public override void OnOpen(object param)
    {
        View.Init();
        View.hdlSend = OnSend;

        string recipientName = null;
        string subject = null;
        if (param is RpPlayerInfo)
        {
            var player = param as RpPlayerInfo;
            _recipientId = player.playerId;
            recipientName = player.playerName;
        }
        else if (param is Tupple<RpPlayerInfo, string>)
        {
            var reply = param as Tupple<RpPlayerInfo, string>;
            if (reply.Item1 != null)
            {
                _recipientId = reply.Item1.playerId;
                recipientName = reply.Item1.playerName;
            }
            subject = reply.Item2;
        }
        else if (param is AllianceInfo)
        {
            var alliance = param as AllianceInfo;
            _allianceId = alliance.id;
            recipientName = "[" + alliance.tag + "]" + alliance.name;
        }
        View.SetData(recipientName, subject);
    }

    void OnSend(string recipientName, string subject, string content)
    {
        if (string.IsNullOrEmpty(recipientName) || string.IsNullOrEmpty(content))
        {
            return;
        }
        var rq = RequestVO.Create<RqSendPlayerMail>();
        rq.subject = subject ?? string.Empty;
        rq.content = content;
        common.RequestId requestId;
        if (_allianceId != null)
        {
            // The alliance mail goes to every member: the alliance stands as the recipient.
            rq.recipientId = _allianceId;
            rq.recipientName = recipientName;
            requestId = common.RequestId.H_SEND_ALLIANCE_MESSAGE;
        }
        else
        {
            // Without a known id the server finds the player by name.
            rq.recipientId = _recipientId ?? string.Empty;
            rq.recipientName = recipientName;
            requestId = common.RequestId.H_SEND_PLAYER_MESSAGE;
        }
        View.btnSend.isEnabled = false;
        App.SocketMgr.SendProto(requestId, rq.rqData.seqNum, rq, true, () =>
        {
            if (View != null)
            {
                View.CloseSelf();
            }
        }, () =>
        {
            if (View != null)
            {
                View.btnSend.isEnabled = true;
            }
        });
    }
}
