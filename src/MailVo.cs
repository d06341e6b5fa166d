using proto_structs;

/// <summary>
/// A mail or report as stored in the local mail database (MailProxy): the summary columns, the
/// decoded content (MailContent for mails, ReportContent for reports) and what the mail lists
/// derive from them.
/// </summary>
public class MailVo
{
    /// <summary>
    /// The icon group a report is listed under.
    /// </summary>
    public enum SummaryType
    {
        None,
        Resource,
        Scout,
        Transport,
        ReinforceWon,
        ReinforceLose,
        Battle_Won,
        Battle_Lose,
        Treasure,
        Territory_Won,
        Territoty_Lose,
        Transport_Troop,
    }

    public string id;
    public string recipientId;
    public string contentId;
    public string senderId;
    public string senderName;
    public MailType mailType;
    public string subject;
    public TranslateHelper subjectTrans;
    public string summary;
    public RpPlayerInfo senderInfo;
    public bool markAsFavor;
    public bool hasAttachment;
    public bool attachmentClaimed;
    public ulong createdAt;
    public ulong readAt;
    public uint version;

    public ReportContent ReportContent;
    public MailContent MailContent;

    /// <summary>
    /// The mail's text; players' mails may be shown translated.
    /// </summary>
    public TranslateHelper contentTrans
    {
        // A new helper is built on each get. With no MailContent the text is empty and there is no
        // translation. Only player and alliance mails pass true as the last argument.
        get
        {
            return new TranslateHelper(App.ProxyMgr.ApplicationProxy.ApplicationLocale,
                MailContent != null ? MailContent.contTrans : null,
                MailContent != null ? MailContent.text : string.Empty,
                mailType == MailType.PLAYER_MAIL || mailType == MailType.ALLIANCE_MAIL);
        }
    }

    public bool HasRead()
    {
        // A readAt of 0 means unread.
        return readAt > 0;
    }

    public bool HasAttachment()
    {
        return hasAttachment;
    }

    public bool HasClaimed()
    {
        return attachmentClaimed;
    }

    /// <summary>
    /// Favourites and mails with unclaimed attachments are kept.
    /// </summary>
    public bool CanBeDeleted()
    {
        // A mail is kept if it is a favourite, or if it has an attachment not yet claimed.
        return !markAsFavor && !(hasAttachment && !attachmentClaimed);
    }

    public bool IsSystemMessage()
    {
        return mailType == MailType.SYSTEM_MAIL;
    }

    /// <summary>
    /// System, player and alliance mails are not reports.
    /// </summary>
    public bool IsReport()
    {
        switch (mailType)
        {
            case MailType.PVP_BATTLE_REPORT:
            case MailType.GATHER_REPORT:
            case MailType.TRANSPORT_REPORT:
            case MailType.SPY_MAIL:
            case MailType.REINFORCE:
            case MailType.SPYED_MAIL:
            case MailType.PVE_BATTLE_REPORT:
            case MailType.TREASURE_REPORT:
            case MailType.TRANS_TROOP_REPORT:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// For a battle report: whether the player's side won the last battle (winner_faction_id 0 is
    /// the attacker). For a reinforcement report: whether the troops arrived.
    /// </summary>
    public bool Won()
    {
        if (ReportContent == null)
        {
            return false;
        }
        if (mailType == MailType.REINFORCE)
        {
            // A reinforcement counts as won when its march team is present.
            return ReportContent.reinforceContent != null && ReportContent.reinforceContent.marchTeam != null;
        }
        BattleReportContent report = ReportContent.battleReportContent;
        // With no content or an empty battle list the report counts as lost.
        if (report == null || report.battleList.Count == 0)
        {
            return false;
        }
        // Only the last battle decides the result.
        Battle last = report.battleList[report.battleList.Count - 1];
        string playerId = App.ProxyMgr.PlayerProxy.player.id;
        if (last.result == null)
        {
            return false;
        }
        // Faction 0 is the attacker and 1 the defender. Any other winner, or a player on neither
        // side, counts as lost.
        return (last.result.winner_faction_id == 0 && last.attacker != null && last.attacker.player_id == playerId)
            || (last.result.winner_faction_id == 1 && last.defender != null && last.defender.player_id == playerId);
    }

    public SummaryType GetSummaryType()
    {
        switch (mailType)
        {
            case MailType.GATHER_REPORT:
                return SummaryType.Resource;
            case MailType.SPY_MAIL:
            case MailType.SPYED_MAIL:
                return SummaryType.Scout;
            case MailType.TRANSPORT_REPORT:
                return SummaryType.Transport;
            case MailType.REINFORCE:
                return Won() ? SummaryType.ReinforceWon : SummaryType.ReinforceLose;
            case MailType.PVP_BATTLE_REPORT:
            case MailType.PVE_BATTLE_REPORT:
                // A non-empty territoryType picks the territory icons instead of the battle icons.
                bool territory = ReportContent != null && ReportContent.battleReportContent != null
                    && !string.IsNullOrEmpty(ReportContent.battleReportContent.territoryType);
                if (territory)
                {
                    return Won() ? SummaryType.Territory_Won : SummaryType.Territoty_Lose;
                }
                return Won() ? SummaryType.Battle_Won : SummaryType.Battle_Lose;
            case MailType.TREASURE_REPORT:
                return SummaryType.Treasure;
            case MailType.TRANS_TROOP_REPORT:
                return SummaryType.Transport_Troop;
            default:
                return SummaryType.None;
        }
    }
}
