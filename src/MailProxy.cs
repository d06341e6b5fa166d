/*
 * Keeps a local SQLite copy of the player's mail and reports and keeps it in step with the server
 * over the socket. DoInit registers the socket handlers and then builds the database: a
 * per-account directory path, the directory itself, the messages table with its indexes, and
 * one-time column additions. Mail lists from the server arrive in OnMailListUpdated, are inserted
 * row by row, and advance a per-category last-fetch time kept in PlayerPrefs, which the next
 * GetMailList request sends back. Read, claim and delete actions send a bulk update request and
 * also apply the same change to the local rows, and the paging and count queries read only the
 * local table. Database access always goes through DbInstance, and most operations close the
 * connection as soon as they finish.
 */
using ProtoBuf;
using proto_structs;
using common;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System;
using System.IO;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// Proxy for mail and reports that pairs socket requests and handlers with a local SQLite cache.
/// Call DoInit before any query method, because the database path is only set during init.
/// </summary>
public class MailProxy : Proxy
{
    /// <summary>
    /// Rows per page for SelectTotalMessageByTypeAndPage. The constructor sets it to 10, and it is
    /// used both as the SQL LIMIT count and as the divisor for the page total.
    /// </summary>
    private int numPerPage;

    /// <summary>
    /// Scratch field shared by TotalMessageCount and UnreadMessageCount. Each call resets it to 0
    /// and then stores that call's own result, so it only ever holds the latest count asked for.
    /// </summary>
    private int totalMessageCount;

    // type of message
    public List<string> mailTypes;

    /// <summary>
    /// Mail type values, held as decimal strings, that the queries treat as reports. They are
    /// joined into SQL IN lists.
    /// </summary>
    public List<string> reportTypes;

    /// <summary>
    /// A subset of reportTypes without PVE_BATTLE_REPORT and GATHER_REPORT. Within this class only
    /// UnreadMessageCount reads it, so those two report types never add to the unread report count.
    /// </summary>
    public List<string> unreadReportHintTypes;

    // database connection instance
    private DbAccess db;

    // table name of inbox messages
    private string messageTableName = "messages";

    /// <summary>
    /// Prefixed to dbName in CreateDefaultDirectory to give the file name, for example dbDirPath +
    /// "v06_messageDb.sqdb". If this value changes, a different, new file is opened.
    /// </summary>
    private string dbVersion = "v06_";

    /// used for message sqlite db
    private string dbName = "messageDb.sqdb";

    /// path of sqlite db.
    private string dbPath = string.Empty;

    /// directory of sqlite db.
    private string dbDirPath = string.Empty;

    /// columns of message db
    private Dictionary<string, string> mailSummaryDBTable = new Dictionary<string, string>
    {
        {"id", "text"},
        {"contentId", "text"},
        {"recipientId", "text"},
        {"senderId", "text"},
        {"senderName", "text"},
        {"senderIcon", "text"},
        {"mailType", "integer"},
        {"subject", "text"},
        {"subjectTrans", "text"},
        {"summary", "text"},
        {"content", "text"},
        {"markAsFavor", "integer"},
        {"hasAttachment", "integer"},
        {"attachmentClaimed", "integer"},
        {"createdAt", "integer"},
        {"updatedAt", "integer"},
        {"readAt", "integer"},
        {"senderInfo", "text"},
        {"version", "integer"},
    };

    /// <summary>
    /// Builds the three type lists. Each enum value is stored as its integer rendered as a string,
    /// so the lists can be joined straight into quoted SQL IN clauses.
    /// </summary>
    public MailProxy()
    {
        numPerPage = 10;
        // Mail categories for player, system and alliance mail. These are used for the MAILS
        // category and as the default in every category switch.
        mailTypes = new List<string> {
            Convert.ToInt32(MailType.PLAYER_MAIL).ToString(),
            Convert.ToInt32(MailType.SYSTEM_MAIL).ToString(),
            Convert.ToInt32(MailType.ALLIANCE_MAIL).ToString(),
        };

        // Every type that the REPORTS category pages, counts and deletes.
        reportTypes = new List<string> {
            Convert.ToInt32(MailType.PVE_BATTLE_REPORT).ToString(),
            Convert.ToInt32(MailType.PVP_BATTLE_REPORT).ToString(),
            Convert.ToInt32(MailType.GATHER_REPORT).ToString(),
            Convert.ToInt32(MailType.TRANSPORT_REPORT).ToString(),
            Convert.ToInt32(MailType.REINFORCE).ToString(),
            Convert.ToInt32(MailType.SPY_MAIL).ToString(), // my spy result
            Convert.ToInt32(MailType.SPYED_MAIL).ToString(), // spy result of your city
            Convert.ToInt32(MailType.TREASURE_REPORT).ToString(), // treasure exploring result
            Convert.ToInt32(MailType.TRANS_TROOP_REPORT).ToString(), // transfer troops result
        };

        unreadReportHintTypes = new List<string> {
            Convert.ToInt32(MailType.PVP_BATTLE_REPORT).ToString(),
            Convert.ToInt32(MailType.TRANSPORT_REPORT).ToString(),
            Convert.ToInt32(MailType.REINFORCE).ToString(),
            Convert.ToInt32(MailType.SPY_MAIL).ToString(), // my spy result
            Convert.ToInt32(MailType.SPYED_MAIL).ToString(), // spy result of your city
            Convert.ToInt32(MailType.TREASURE_REPORT).ToString(), // treasure exploring result
            Convert.ToInt32(MailType.TRANS_TROOP_REPORT).ToString(), // transfer troops result
        };
    }

    /************************************
     * Proxy Functions
     * Initialize, Destroy and AddEvents
    *************************************/
    public override void DoInit()
    {
        // Each handler registered here must be removed with the same delegate in DoDestroy.
        App.SocketMgr.AddListener(ResponseId.MAIL_LIST, OnMailListUpdated);
        App.SocketMgr.AddListener(ResponseId.MAIL_CONTENT, OnMailContentUpdated);
        App.SocketMgr.AddListener(ResponseId.REPORT_CONTENT, OnReportContentUpdated);
        App.SocketMgr.AddListener(ResponseId.CLAIM_MAIL_ATTACHMENT_LIST, OnRewardsReceived);

        // Runs after the listeners are registered. It reads the current user and player to choose
        // the database file, and falls back to zeros when either one is null.
        InitDBCache();
    }

    public override void DoDestroy()
    {
        // Removes the four handlers added in DoInit.
        App.SocketMgr.RmListener(ResponseId.MAIL_LIST, OnMailListUpdated);
        App.SocketMgr.RmListener(ResponseId.MAIL_CONTENT, OnMailContentUpdated);
        App.SocketMgr.RmListener(ResponseId.REPORT_CONTENT, OnReportContentUpdated);
        App.SocketMgr.RmListener(ResponseId.CLAIM_MAIL_ATTACHMENT_LIST, OnRewardsReceived);
    }

    // Get reward info by using mail attachment
    public static Reward GetRewardInfoByMailAttachment(MailAttachment mailInfo)
    {
        // Copies the attachment fields one to one, with quantity cast to uint for num.
        return new Reward()
        {
            num = (uint)mailInfo.quantity,
            name = mailInfo.name,
            type = mailInfo.type,
        };
    }

    /************************************
     * Functions for Manage Mail
    *************************************/
    public string lastFetchTimeKey(MailCategory mailCategory)
    {
        // The key is "lft" followed by realmId, player id and the category's integer value. For
        // example, realm 3, player "abc" and a category value of 1 give "lft3abc1". With no player
        // loaded, every category shares the bare key "lft".
        string id = "lft";

        var player = App.ProxyMgr.PlayerProxy.player;
        if (player != null)
        {
            id += player.realmId.ToString() + player.id + (Convert.ToInt32(mailCategory)).ToString();
        }
        return id;
    }

    public string migratedConfirmedKey()
    {
        // Same pattern as lastFetchTimeKey but without a category, so the migration flag is stored
        // once per realm and player.
        string id = "040migrated";

        var player = App.ProxyMgr.PlayerProxy.player;
        if (player != null)
        {
            id += player.realmId.ToString() + player.id;
        }
        return id;
    }

    public ulong GetLastFetchTime(MailCategory mailCategory)
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first fetch sends 0. Negative
        // stored values are clamped to 0 before the unsigned conversion.
        int time = UnityEngine.PlayerPrefs.GetInt(lastFetchTimeKey(mailCategory));
        if (time < 0)
        {
            time = 0;
        }
        return Convert.ToUInt64(time);
    }

    public void UpdateLastFetchTime(MailCategory mailCategory, ulong time)
    {
        // The time is stored as an int. Convert.ToInt32 throws OverflowException for any value
        // above int.MaxValue.
        UnityEngine.PlayerPrefs.SetInt(lastFetchTimeKey(mailCategory), Convert.ToInt32(time));
    }

    /// <summary>
    /// Asks only for mail newer than the stored fetch time of this category. The reply is handled
    /// by OnMailListUpdated.
    /// </summary>
    public void GetMailList(MailCategory category)
    {
        RqGetMailList rq = RequestVO.Create<RqGetMailList>();
        rq.lastFetchTime = GetLastFetchTime(category);
        rq.category = category;
        App.SocketMgr.SendProto(RequestId.H_GET_MAIL_LIST, rq.rqData.seqNum, rq);
    }

    public void GetMailContent(string mailId)
    {
        RqGetMailContent rq = RequestVO.Create<RqGetMailContent>();
        rq.reportNotificationId = mailId;
        App.SocketMgr.SendProto(RequestId.H_GET_MAIL_CONTENT, rq.rqData.seqNum, rq, true);
        // Marks the row read locally right after sending, without waiting for the content reply.
        ReadMessage(mailId);
    }

    public void GetReportContent(string mailId)
    {
        RqGetReportContent rq = RequestVO.Create<RqGetReportContent>();
        rq.reportNotificationId = mailId;
        App.SocketMgr.SendProto(RequestId.H_GET_REPORT_CONTENT, rq.rqData.seqNum, rq, true);
        // Same flow as GetMailContent, but the reply is handled by OnReportContentUpdated.
        ReadMessage(mailId);
    }

    public void MarkFavorMail(string mailId)
    {
        var rq = RequestVO.Create<RqBulkUpdateMails>();
        rq.operation = MailOperation.MARK_AS_FAVOR;
        // Only the server is told. The local markAsFavor column is not changed here.
        rq.mailIds.AddRange(new string[] { mailId });
        App.SocketMgr.SendProto(RequestId.H_BULK_UPDATE_MAILS, rq.rqData.seqNum, rq, true);
    }

    /// <summary>
    /// Only unread mails are sent. Their in-memory readAt is set from Utils.UnixTime, while the
    /// database row gets ApplicationProxy.CurrentServerTime through ReadMessage.
    /// </summary>
    public void BulkReadMails(List<MailVo> mails)
    {
        List<string> mailIds = new List<string>();
        foreach (var mail in mails)
        {
            if (!mail.HasRead())
            {
                mailIds.Add(mail.id);
                mail.readAt = Utils.UnixTime;
            }
        }

        // When every mail is already read, nothing is sent and no MailReaded event is posted.
        if (mailIds.Count <= 0)
        {
            return;
        }

        var rq = RequestVO.Create<RqBulkUpdateMails>();
        rq.operation = MailOperation.READ_MAILS;
        rq.mailIds.AddRange(mailIds);
        App.SocketMgr.SendProto(RequestId.H_BULK_UPDATE_MAILS, rq.rqData.seqNum, rq);

        // Brings the local rows in line with the objects updated above, then tells listeners.
        ReadMessage(mailIds);
        App.EventMgr.Post(EventId.MailReaded, null);
    }

    public void DeleteMail(string mailId, SocketMgr.SuccessCallback successCallback = null)
    {
        // Single-id wrapper around BulkDeleteMails.
        BulkDeleteMails(new string[] { mailId }, successCallback);
    }

    public void BulkDeleteMails(string[] mailIds, SocketMgr.SuccessCallback successCallback = null)
    {
        var rq = RequestVO.Create<RqBulkUpdateMails>();
        rq.operation = MailOperation.DELETE_MAILS;
        rq.mailIds.AddRange(mailIds);
        // The callback is passed only to the socket request. The local delete and the event below
        // happen at once, whatever the server answers.
        App.SocketMgr.SendProto(RequestId.H_BULK_UPDATE_MAILS, rq.rqData.seqNum, rq, true, successCallback);

        DeleteMessage(mailIds);

        List<string> delMailIds = new List<string>();
        delMailIds.AddRange(mailIds);
        // Listeners get a new list copy of the deleted ids.
        App.EventMgr.Post(EventId.MailDeleted, delMailIds);
    }

    /// <summary>
    /// Sets attachmentClaimed on each object, and then sets attachmentClaimed and readAt on the
    /// rows. Nothing is sent to the server.
    /// </summary>
    public void SetMailsReaded(List<MailVo> mails)
    {
        string[] ids = new string[mails.Count];
        for (var i = 0; i < mails.Count; ++i)
        {
            ids[i] = mails[i].id;
            mails[i].attachmentClaimed = true;
        }
        ClaimMessage(ids);
    }

    /// <summary>
    /// The objects and the local rows are updated before the request goes out. An empty list still
    /// sends a CLAIM_ATTACHMENT request with no ids.
    /// </summary>
    public void BulkClaimAttachments(List<MailVo> mails)
    {
        string[] ids = new string[mails.Count];
        for (var i = 0; i < mails.Count; ++i)
        {
            ids[i] = mails[i].id;
            mails[i].attachmentClaimed = true;
        }

        var rq = RequestVO.Create<RqBulkUpdateMails>();
        rq.operation = MailOperation.CLAIM_ATTACHMENT;
        rq.mailIds.AddRange(ids);

        ClaimMessage(ids);

        App.SocketMgr.SendProto(RequestId.H_BULK_UPDATE_MAILS, rq.rqData.seqNum, rq, true);
    }

    public void SendPlayerMail()
    {
        var rq = RequestVO.Create<RqSendPlayerMail>();
        // Sends a player mail whose recipient, name, subject and content are the literal strings
        // assigned below.
        rq.recipientId = "playerId";
        rq.recipientName = "playerNameWhenPlayerIdIsNull";
        rq.subject = "mailSubject";
        rq.content = "mailContent";
        App.SocketMgr.SendProto(RequestId.H_SEND_PLAYER_MESSAGE, rq.rqData.seqNum, rq, true);
    }

    /************************************
     * Socket.IO Receiver
    *************************************/
    private void OnMailListUpdated(object rp)
    {
        // Rows are stored through the MailProxy registered with ProxyMgr before the fetch time
        // moves forward.
        RpMailList dr = rp as RpMailList;
        if (dr != null)
        {
            App.ProxyMgr.MailProxy.SeedMailList(dr);
        }

        // update last fetch time
        ulong time = GetLastFetchTime(dr.category);
        // The stored fetch time moves on to the newest createdAt in this batch. An empty list
        // keeps the stored time, so the next request starts where this one did.
        foreach (var mail in dr.mailList)
        {
            // The test time == 0 takes the first mail when nothing has been stored. For example, a
            // stored value of 100 with mails at 90 and 150 gives a new value of 150.
            if (time == 0 || time < mail.createdAt)
            {
                time = mail.createdAt;
            }
        }
        UpdateLastFetchTime(dr.category, time);
        // Posted after the insert and the fetch-time update, so listeners that query the cache see
        // the new rows.
        App.EventMgr.Post(EventId.MailsReceived, null);
    }

    private void OnMailContentUpdated(object rp)
    {
        RpMailContent dr = rp as RpMailContent;
        if (dr != null)
        {
            // The content is stored as base64 protobuf over the empty content written by
            // InsertMessages. GenerateData decodes it back into MailContent.
            string sql = "UPDATE messages SET content = '" + ProtoBufToBase64(dr.mailContent) + "' WHERE id = '" + SqlEscape(dr.reportNotificationId) + "'";
            DbInstance().ExecuteNonQuery(sql);
            DbInstance().CloseSqlConnection();
        }
        // Posted whether or not the cast succeeded, so listeners can receive null.
        App.EventMgr.Post(EventId.MailContentReceived, dr);
    }

    private void OnReportContentUpdated(object rp)
    {
        RpReportContent dr = rp as RpReportContent;
        // A shared report is only played back. It is not stored and no ReportContentReceived event
        // is posted.
        if (dr.isShare)
        {
            GameUtils.PlaybackCommonBattle(dr.reportContent.battleReportContent, true);
        }
        else
        {
            if (dr != null)
            {
                // Stored the same way as mail content. GenerateData decodes it as ReportContent
                // because the row's type is a report type.
                string sql = "UPDATE messages SET content = '" + ProtoBufToBase64(dr.reportContent) + "' WHERE id = '" + SqlEscape(dr.reportNotificationId) + "'";
                DbInstance().ExecuteNonQuery(sql);
                DbInstance().CloseSqlConnection();
            }
            App.EventMgr.Post(EventId.ReportContentReceived, dr);

            // While a spy march is running, the first page of reports is reloaded from the cache.
            // The Report dialog is then opened with that page and the id of the report that just
            // arrived.
            if (App.ProxyMgr.MarchProxy.Spying)
            {
                string reportId = dr.reportNotificationId;
                var ml = SelectTotalMessageByTypeAndPage(MailCategory.MAIL_CATEGORY_REPORTS);
                var tuple = new Tupple<MailList, string>();
                tuple.Item1 = ml;
                tuple.Item2 = reportId;
                App.GUIMgr.OpenDialog(GUIDialogId.Report, tuple);
            }
        }
    }

    /************************************
     * Functions for Database Request
    *************************************/
    /// <summary>
    /// Seeds the mail list.
    /// </summary>
    /// <param name="dr">Dr.</param>
    private void SeedMailList(RpMailList dr)
    {
        // Writes the received batch straight into the local table.
        InsertMessages(dr);
    }

    /// <summary>
    /// The local delete keeps mails whose attachments are still unclaimed. The server gets a
    /// DELETE_ALL_MAILS request for the category with the single id "-1". For FAVOR,
    /// DeleteCacheByType deletes nothing locally, but the request is still sent.
    /// </summary>
    public void DeleteAllByType(MailCategory messageCategory)
    {
        DeleteCacheByType(messageCategory);

        RqBulkUpdateMails rq = RequestVO.Create<RqBulkUpdateMails>();
        rq.operation = MailOperation.DELETE_ALL_MAILS;
        rq.category = messageCategory;
        rq.mailIds.Add("-1");
        App.SocketMgr.SendProto(RequestId.H_BULK_UPDATE_MAILS, rq.rqData.seqNum, rq, true);

        // Posts an empty id list.
        App.EventMgr.Post(EventId.MailDeleted, new List<string>());
    }

    /// <summary>
    /// Selects the total.
    /// </summary>
    /// <returns>The total.</returns>
    public MailList SelectTotalMessageByTypeAndPage(MailCategory messageCategory, int page = 1)
    {
        // Runs two queries against the local cache, filtered by the current player as recipient: a
        // COUNT to size the pages, then a SELECT for one page newest first. It needs
        // PlayerProxy.player to be set.
        string sqlCount = null;
        switch (messageCategory)
        {
            case MailCategory.MAIL_CATEGORY_MAILS:
                sqlCount = "SELECT COUNT(0) FROM " + messageTableName + " WHERE recipientId='" + SqlEscape(App.ProxyMgr.PlayerProxy.player.id) + "' and mailType IN ('" + string.Join("','", mailTypes.ToArray()) + "')";
                break;
            case MailCategory.MAIL_CATEGORY_REPORTS:
                sqlCount = "SELECT COUNT(0) FROM " + messageTableName + " WHERE recipientId='" + SqlEscape(App.ProxyMgr.PlayerProxy.player.id) + "' and mailType IN ('" + string.Join("','", reportTypes.ToArray()) + "')";
                break;
            case MailCategory.MAIL_CATEGORY_FAVOR:
                sqlCount = "SELECT COUNT(0) FROM " + messageTableName + " WHERE recipientId='" + SqlEscape(App.ProxyMgr.PlayerProxy.player.id) + "' and markAsFavor = 1";
                break;
            default:
                sqlCount = "SELECT COUNT(0) FROM " + messageTableName + " WHERE recipientId='" + SqlEscape(App.ProxyMgr.PlayerProxy.player.id) + "' and mailType IN ('" + string.Join("','", mailTypes.ToArray()) + "')";
                break;
        }
        var sqliteReader = DbInstance().ExecuteQuery(sqlCount);
        // The count is read as a double so the division below is not integer division.
        var count = Convert.ToDouble(sqliteReader.GetValue(0));
        sqliteReader.Close();
        DbInstance().CloseSqlConnection();

        // For example, 23 rows at 10 per page gives Math.Ceiling(2.3) = 3 pages.
        int totalPage = Convert.ToInt32(Math.Ceiling(count / Convert.ToDouble(numPerPage)));
        // A page out of range falls back to 1. With no rows, totalPage is 0, so any request
        // becomes page 1 with an empty list.
        if (page < 1 || page > totalPage)
        {
            page = 1;
        }
        // Page 3 gives offset 20, which SQLite's LIMIT offset, count turns into rows 21 to 30.
        int offset = (page - 1) * numPerPage;

        string sql = null;
        switch (messageCategory)
        {
            case MailCategory.MAIL_CATEGORY_MAILS:
                sql = "SELECT * FROM " + messageTableName + " WHERE recipientId='" + SqlEscape(App.ProxyMgr.PlayerProxy.player.id) + "' and mailType IN ('" + string.Join("','", mailTypes.ToArray()) + "') ORDER BY createdAt DESC LIMIT " + offset + ", " + numPerPage;
                break;
            case MailCategory.MAIL_CATEGORY_REPORTS:
                sql = "SELECT * FROM " + messageTableName + " WHERE recipientId='" + SqlEscape(App.ProxyMgr.PlayerProxy.player.id) + "' and mailType IN ('" + string.Join("','", reportTypes.ToArray()) + "') ORDER BY createdAt DESC LIMIT " + offset + ", " + numPerPage;
                break;
            case MailCategory.MAIL_CATEGORY_FAVOR:
                sql = "SELECT * FROM " + messageTableName + " WHERE recipientId='" + SqlEscape(App.ProxyMgr.PlayerProxy.player.id) + "' and markAsFavor = 1 ORDER BY createdAt DESC LIMIT " + offset + ", " + numPerPage;
                break;
            default:
                sql = "SELECT * FROM " + messageTableName + " WHERE recipientId='" + SqlEscape(App.ProxyMgr.PlayerProxy.player.id) + "' and mailType IN ('" + string.Join("','", mailTypes.ToArray()) + "') ORDER BY createdAt DESC LIMIT " + offset + ", " + numPerPage;
                break;
        }

        sqliteReader = DbInstance().ExecuteQuery(sql);
        var ml = new MailList();
        // GenerateData walks the reader, so the reader must stay open until SetData has its list.
        ml.SetData(GenerateData(sqliteReader));
        ml.currentPage = page;
        ml.totalPage = totalPage;
        sqliteReader.Close();
        DbInstance().CloseSqlConnection();
        return ml;
    }

    /// <summary>
    /// Selects all.
    /// </summary>
    /// <returns>The all.</returns>
    public MailList SelectAllCategroyMails()
    {
        // Returns every non-report mail of the current player, newest first, with no paging.
        // currentPage and totalPage are left unset.
        string sql = "SELECT * FROM " + messageTableName + " WHERE recipientId='" + SqlEscape(App.ProxyMgr.PlayerProxy.player.id) + "' and mailType IN ('" + string.Join("','", mailTypes.ToArray()) + "') ORDER BY createdAt DESC";
        var sqliteReader = DbInstance().ExecuteQuery(sql);
        var ml = new MailList();
        ml.SetData(GenerateData(sqliteReader));
        sqliteReader.Close();
        DbInstance().CloseSqlConnection();
        return ml;
    }

    /// <summary>
    /// Deletes the message.
    /// </summary>
    /// <returns><c>true</c>, if message was deleted, <c>false</c> otherwise.</returns>
    /// <param name="messageIds">Message identifiers.</param>
    public bool DeleteMessage(string[] messageIds)
    {
        // Deletes the local rows only. It always returns true.
        _bulkDeleteMessages(messageIds);
        return true;
    }

    private void _bulkDeleteMessages(string[] messageIds)
    {
        // SqlJoin escapes each id, and the surrounding quotes here complete the list, for example
        // IN ('a','b').
        var id = SqlJoin(messageIds);
        string sqlSentence = "DELETE FROM " + messageTableName + " WHERE id IN ('" + id + "')";
        DbInstance().ExecuteNonQuery(sqlSentence);
        DbInstance().CloseSqlConnection();
    }

    /// <summary>
    /// Reads the message.
    /// </summary>
    /// <returns><c>true</c>, if message was read, <c>false</c> otherwise.</returns>
    /// <param name="messageId">Message identifier.</param>
    public bool ReadMessage(string messageId)
    {
        List<string> messageIds = new List<string> { messageId };
        _bulkReadMessages(messageIds);
        return true;
    }

    /// <summary>
    /// Reads the message.
    /// </summary>
    /// <param name="messageIds">Message identifier.</param>
    public bool ReadMessage(List<string> messageIds)
    {
        _bulkReadMessages(messageIds);
        return true;
    }

    private bool _bulkReadMessages(List<string> messageIds)
    {
        // readAt is set to the server time for every listed id, including rows that were already
        // read.
        string sqlSentence = "UPDATE messages SET readAt = " + App.ProxyMgr.ApplicationProxy.CurrentServerTime.ToString() + " WHERE id IN ('" + SqlJoin(messageIds.ToArray()) + "')";
        DbInstance().ExecuteNonQuery(sqlSentence);
        DbInstance().CloseSqlConnection();
        return true;
    }

    /// <summary>
    /// Claims the attachment of the message.
    /// </summary>
    /// <returns><c>true</c>, if the attachment was claimed, <c>false</c> otherwise.</returns>
    /// <param name="messageId">Message identifier.</param>
    public bool ClaimMessage(string messageId)
    {
        _bulkClaimAttachments(new string[] { messageId });
        return true;
    }

    public bool ClaimMessage(string[] messageIds)
    {
        _bulkClaimAttachments(messageIds);
        return true;
    }

    private bool _bulkClaimAttachments(string[] messageIds)
    {
        // A claim also counts as a read, so both columns are set in one statement.
        string sqlSentence = "UPDATE messages SET attachmentClaimed = 1, readAt = " + App.ProxyMgr.ApplicationProxy.CurrentServerTime.ToString() + " WHERE id IN ('" + SqlJoin(messageIds) + "')";
        DbInstance().ExecuteNonQuery(sqlSentence);
        DbInstance().CloseSqlConnection();
        return true;
    }

    public void ClearCache()
    {
    }

    /// <summary>
    /// Unlike the paging queries, these counts have no recipientId filter and cover every row in
    /// the file. The FAVOR case counts only unread favorites.
    /// </summary>
    public int TotalMessageCount(MailCategory category)
    {
        totalMessageCount = 0;
        string sqlCount = null;
        switch (category)
        {
            case MailCategory.MAIL_CATEGORY_MAILS:
                sqlCount = "SELECT COUNT(0) FROM " + messageTableName + " WHERE mailType IN ('" + string.Join("','", mailTypes.ToArray()) + "')";
                break;
            case MailCategory.MAIL_CATEGORY_REPORTS:
                sqlCount = "SELECT COUNT(0) FROM " + messageTableName + " WHERE mailType IN ('" + string.Join("','", reportTypes.ToArray()) + "')";
                break;
            case MailCategory.MAIL_CATEGORY_FAVOR:
                sqlCount = "SELECT COUNT(0) FROM " + messageTableName + " WHERE markAsFavor = 1 AND readAt = 0";
                break;
            default:
                sqlCount = "SELECT COUNT(0) FROM " + messageTableName + " WHERE mailType IN ('" + string.Join("','", mailTypes.ToArray()) + "')";
                break;
        }

        var sqliteReader = DbInstance().ExecuteQuery(sqlCount);
        totalMessageCount = Convert.ToInt32(sqliteReader.GetValue(0));
        sqliteReader.Close();
        DbInstance().CloseSqlConnection();

        // Clamps any negative result to 0.
        if (totalMessageCount < 0)
        {
            totalMessageCount = 0;
        }

        return totalMessageCount;
    }

    /// <summary>
    /// A readAt of 0 marks an unread row. Reports are counted from unreadReportHintTypes rather
    /// than reportTypes.
    /// </summary>
    public int UnreadMessageCount(MailCategory category)
    {
        totalMessageCount = 0;
        string sqlCount = null;
        switch (category)
        {
            case MailCategory.MAIL_CATEGORY_MAILS:
                sqlCount = "SELECT COUNT(0) FROM " + messageTableName + " WHERE mailType IN ('" + string.Join("','", mailTypes.ToArray()) + "') AND readAt = 0";
                break;

            case MailCategory.MAIL_CATEGORY_REPORTS:
                sqlCount = "SELECT COUNT(0) FROM " + messageTableName + " WHERE mailType IN ('" + string.Join("','", unreadReportHintTypes.ToArray()) + "') AND readAt = 0";
                break;

            case MailCategory.MAIL_CATEGORY_FAVOR:
                sqlCount = "SELECT COUNT(0) FROM " + messageTableName + " WHERE markAsFavor = 1 AND readAt = 0";
                break;

            default:
                sqlCount = "SELECT COUNT(0) FROM " + messageTableName + " WHERE mailType IN ('" + string.Join("','", mailTypes.ToArray()) + "') AND readAt = 0";
                break;
        }

        var sqliteReader = DbInstance().ExecuteQuery(sqlCount);
        totalMessageCount = Convert.ToInt32(sqliteReader.GetValue(0));
        sqliteReader.Close();
        DbInstance().CloseSqlConnection();

        if (totalMessageCount < 0)
        {
            totalMessageCount = 0;
        }

        return totalMessageCount;
    }

    /// <summary>
    /// Forwards the reply to listeners unchanged. It is null when the cast fails.
    /// </summary>
    private void OnRewardsReceived(object param)
    {
        RpClaimMailRewards rp = param as RpClaimMailRewards;
        App.EventMgr.Post(EventId.CollectAllRewardReceived, rp);
    }

    public static void Clear()
    {
    }

    /// <summary>
    /// Inits the message cache.
    /// </summary>
    private void InitDBCache()
    {
        // Order matters here. The directory path must exist before CreateDefaultDirectory builds
        // dbPath from it, and dbPath must exist before any DbInstance call.
        SetDbDirPath();
        // Create Default directory if it does not exist.
        CreateDefaultDirectory();
        // Create Default tables.
        CreateDefaultTables();
    }

    private void SetDbDirPath()
    {
        // Defaults used when no user or player is loaded.
        string aid = "000";
        string realmId = "0";
        string playerId = "0";

        if (App.ProxyMgr.ApplicationProxy.user != null)
        {
            realmId = App.ProxyMgr.ApplicationProxy.user.currentRealmId.ToString();
            aid = App.ProxyMgr.ApplicationProxy.user.createdAt.ToString();
        }
        if (App.ProxyMgr.PlayerProxy.player != null)
        {
            playerId = App.ProxyMgr.PlayerProxy.player.id;
        }

        // For example, createdAt 1500, realm 2 and player "p9" give "cat_1500r_2_p_p9".
        string dbDir = "cat_" + aid + "r_" + realmId + "_p_" + playerId;
        string dbFileName = dbDir;

        //do not hash the string if dev env.
        if(!AppEnv.IsDebug)
        {
            // Outside debug builds, the folder name is the lowercase hex MD5 of that string, 32
            // characters with the dashes removed.
            byte[] buffer = new UTF8Encoding().GetBytes(dbDir);
            byte[] finalBuffer = MD5.Create().ComputeHash(buffer);
            dbFileName = BitConverter.ToString(finalBuffer).Replace("-", string.Empty).ToLower();
        }
        dbDirPath = Application.persistentDataPath + "/" + dbFileName + "/";

        //delete database directory if realmId and playerId equals 0.
        if (realmId == "0" && playerId == "0")
        {
            if(Directory.Exists(dbDirPath))
            {
                var dir = new DirectoryInfo(dbDirPath);
                foreach(var file in dir.GetFiles())
                {
                    file.Delete();
                }
            }
        }
    }

    /// <summary>
    /// Creates the default directory.
    /// </summary>
    private void CreateDefaultDirectory()
    {
        // dbPath is set only here, so DbInstance depends on this having run.
        dbPath = dbDirPath + dbVersion + dbName;
        if (!Directory.Exists(dbDirPath))
        {
            Directory.CreateDirectory(dbDirPath);
        }
    }

    /// <summary>
    /// Creates the default tables.
    /// </summary>
    private void CreateDefaultTables()
    {
        // Exceptions from table setup are swallowed, so init carries on even if the database could
        // not be prepared.
        try
        {
            CreateMessageTable();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Creates the message table.
    /// </summary>
    private void CreateMessageTable()
    {
        try
        {
            // When CreateTable returns 1, the indexes are added and every category's fetch time is
            // reset to 0, so the next list request asks the server for everything. The unique
            // index is on the pair (id, mailType).
            if (DbInstance().CreateTable(messageTableName, mailSummaryDBTable) == 1)
            {
                string[] indexes = new string[] {
                    "CREATE UNIQUE INDEX index_on_" + messageTableName + "_id_and_mailType ON "
                    + messageTableName + " (id, mailType) ",
                    "CREATE INDEX index_on_" + messageTableName + "_created_at ON "
                    + messageTableName + " (createdAt) ",
                    "CREATE INDEX index_on_" + messageTableName + "_read_at ON "
                    + messageTableName + " (readAt) ",
                    "CREATE INDEX index_on_" + messageTableName + "_markAsFavor ON "
                    + messageTableName + " (markAsFavor) "
                };
                foreach (var index in indexes)
                {
                    DbInstance().ExecuteNonQuery(index);
                }
                DbInstance().CloseSqlConnection();

                UpdateLastFetchTime(MailCategory.MAIL_CATEGORY_MAILS, 0);
                UpdateLastFetchTime(MailCategory.MAIL_CATEGORY_REPORTS, 0);
                UpdateLastFetchTime(MailCategory.MAIL_CATEGORY_FAVOR, 0);
            }

            // subjectTrans is added only in the case where adding version returns 1.
            if (DbInstance().AddColumnToTable(messageTableName, "version", "integer") == 1)
            {
                DbInstance().AddColumnToTable(messageTableName, "subjectTrans", "text");
            }

            // The migration runs once per realm and player key. It deletes reports locally
            // (keeping those with unclaimed attachments), sends the server a delete-all for
            // reports, and adds the contentId column. The flag is written last, so if anything
            // before it throws, the migration runs again at the next init.
            string migrated = UnityEngine.PlayerPrefs.GetString(migratedConfirmedKey());
            if(migrated != "040migratedConfirmed")
            {
                Debug.LogWarning("Do Mail Migrate, Remove all reports");
                DeleteAllByType(MailCategory.MAIL_CATEGORY_REPORTS);

                DbInstance().AddColumnToTable(messageTableName, "contentId", "text");

                UnityEngine.PlayerPrefs.SetString(migratedConfirmedKey(), "040migratedConfirmed");
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Gets the db instance.
    /// </summary>
    /// <returns>The db instance.</returns>
    public DbAccess DbInstance()
    {
        // Asks DbAccess.GetInstance for the "message" instance at the current dbPath on every
        // call, and stores the result in db.
        db = DbAccess.GetInstance(dbPath, "message");
        return db;
    }

    /// <summary>
    /// Generates the data.
    /// </summary>
    /// <returns>The data.</returns>
    /// <param name="sqReader">Sq reader.</param>
    private List<MailVo> GenerateData(Mono.Data.Sqlite.SqliteDataReader sqReader)
    {
        // The first Read is done here so that an empty result returns at once. The do-while below
        // then starts on that first row.
        List<MailVo> dbMessageIList = new List<MailVo>();
        if (!sqReader.Read())
        {
            return dbMessageIList;
        }

        // Column ordinals are looked up once per result set. Columns missing from the file, such
        // as those added later by AddColumnToTable, get -1 and are skipped for every row.
        System.Collections.Generic.Dictionary<string, string>.KeyCollection keyCol = mailSummaryDBTable.Keys;

        string[] colList = new string[keyCol.Count];
        int[] ordList = new int[keyCol.Count];
        keyCol.CopyTo(colList, 0);
        for (int currentPark = 0; currentPark < colList.Length; currentPark++)
        {
            try
            {
                ordList[currentPark] = sqReader.GetOrdinal(colList[currentPark]);
            }
            catch
            {
                ordList[currentPark] = -1;
            }
        }

        do
        {
            MailVo vo = new MailVo();
            TextWithTrans subjectTrans = null;
            for (int i = 0; i < colList.Length; i++)
            {
                if (ordList[i] < 0)
                {
                    continue;
                }

                // Each value is decoded by column name. senderIcon has no case and is not copied
                // into the MailVo.
                var colValue = sqReader.GetValue(ordList[i]);
                switch (colList[i])
                {
                    case "id":
                        vo.id = DBColumn2String(colValue);
                        break;
                    case "recipientId":
                        vo.recipientId = DBColumn2String(colValue);
                        break;
                    case "contentId":
                        vo.contentId = DBColumn2String(colValue);
                        break;
                    case "senderId":
                        vo.senderId = DBColumn2String(colValue);
                        break;
                    case "senderName":
                        vo.senderName = DBColumn2String(colValue);
                        break;
                    case "mailType":
                        vo.mailType = DBColumn2Enum<MailType>(colValue);
                        break;
                    case "subject":
                        vo.subject = DBColumn2String(colValue);
                        break;
                    case "subjectTrans":
                        // An empty subjectTrans leaves the variable null, and TranslateHelper then
                        // receives null.
                        if (!String.IsNullOrEmpty(Convert.ToString(colValue)))
                        {
                            var shkStream = new MemoryStream(Convert.FromBase64String(Convert.ToString(colValue)));
                            subjectTrans = Serializer.Deserialize<TextWithTrans>(shkStream);
                        }
                        break;
                    case "summary":
                        vo.summary = DBColumn2String(colValue);
                        break;
                    case "content":
                        if (!String.IsNullOrEmpty(Convert.ToString(colValue)))
                        {
                            var cntStream = new MemoryStream(Convert.FromBase64String(Convert.ToString(colValue)));
                            // IsReport depends on mailType, which must already be set when content
                            // is reached. mailType is listed before content in mailSummaryDBTable.
                            if (vo.IsReport())
                            {
                                vo.ReportContent = Serializer.Deserialize<ReportContent>(cntStream);
                            }
                            else
                            {
                                vo.MailContent = Serializer.Deserialize<MailContent>(cntStream);
                            }
                        }
                        break;
                    case "senderInfo":
                        if (Convert.ToString(colValue) != string.Empty)
                        {
                            var stream = new MemoryStream(Convert.FromBase64String(Convert.ToString(colValue)));
                            vo.senderInfo = Serializer.Deserialize<RpPlayerInfo>(stream);
                        }
                        break;
                    case "markAsFavor":
                        vo.markAsFavor = DBColumn2Boolean(colValue);
                        break;
                    case "hasAttachment":
                        vo.hasAttachment = DBColumn2Boolean(colValue);
                        break;
                    case "attachmentClaimed":
                        vo.attachmentClaimed = DBColumn2Boolean(colValue);
                        break;
                    case "createdAt":
                        vo.createdAt = DBColumn2UInt64(colValue);
                        break;
                    case "readAt":
                        vo.readAt = DBColumn2UInt64(colValue);
                        break;
                    case "version":
                        vo.version = DBColumn2UInt32(colValue);
                        break;
                    default:
                        break;
                }
            }
            // Built after all columns are read, because it needs both the decoded translation and
            // the plain subject.
            vo.subjectTrans = new TranslateHelper(App.ProxyMgr.ApplicationProxy.ApplicationLocale, subjectTrans, vo.subject, true);
            dbMessageIList.Add(vo);
        } while (sqReader.Read());

        return dbMessageIList;
    }

    /// <summary>
    /// DB column to Enum.
    ///
    /// </summary>
    ///
    /// <param name="colValue">object.</param>
    ///
    /// <returns></returns>
    ///
    private T DBColumn2Enum<T>(object colValue)
    {
        // Non-integer text, including the empty string that a NULL becomes, returns default(T).
        // Otherwise Enum.Parse takes the numeric string, so "3" becomes the member with value 3,
        // even if no named member has that value.
        string valueString = Convert.ToString(colValue);
        int value;
        if (!int.TryParse(valueString, out value))
        {
            return default(T);
        }

        object result = System.Enum.Parse(typeof(T), valueString);
        if (result == null)
        {
            return default(T);
        }
        return (T)result;
    }

    /// <summary>
    /// DB column to string.
    ///
    /// </summary>
    ///
    /// <param name="colValue">object.</param>
    ///
    /// <returns></returns>
    ///
    private string DBColumn2String(object colValue)
    {
        return Convert.ToString(colValue);
    }

    /// <summary>
    /// DB column to boolean.
    ///
    /// </summary>
    ///
    /// <param name="colValue">object.</param>
    ///
    /// <returns></returns>
    ///
    private Boolean DBColumn2Boolean(object colValue)
    {
        // Any non-zero integer gives true. For example, "2" gives true, while "0" and non-numeric
        // text give false.
        string valueString = Convert.ToString(colValue);
        int value;
        if (!int.TryParse(valueString, out value))
        {
            value = 0;
        }
        return Convert.ToBoolean(value);
    }

    /// <summary>
    /// DB column to ulong.
    ///
    /// </summary>
    ///
    /// <param name="colValue">object.</param>
    ///
    /// <returns></returns>
    ///
    private ulong DBColumn2UInt64(object colValue)
    {
        // NULL converts to an empty string and falls back to 0. A negative or non-numeric value
        // also gives 0.
        string valueString = Convert.ToString(colValue);
        ulong value;
        if (!ulong.TryParse(valueString, out value))
        {
            value = 0;
        }
        return value;
    }

    /// <summary>
    /// DB column to uint.
    ///
    /// </summary>
    ///
    /// <param name="colValue">object.</param>
    ///
    /// <returns></returns>
    ///
    private uint DBColumn2UInt32(object colValue)
    {
        // Same fallback to 0 as DBColumn2UInt64, for a 32-bit unsigned value.
        string valueString = Convert.ToString(colValue);
        uint value;
        if (!uint.TryParse(valueString, out value))
        {
            value = 0;
        }
        return value;
    }

    private string ProtoBufToBase64<T>(T proto) where T : IExtensible
    {
        using (MemoryStream stream = new MemoryStream())
        {
            // Serializes with protobuf-net into memory and returns it as base64. The content,
            // subjectTrans and senderInfo columns are all written this way.
            Serializer.Serialize<T>(stream, proto);
            return Convert.ToBase64String(stream.ToArray());
        }
    }

    private static string SqlEscape(string value)
    {
        // Doubles single quotes so a value can sit inside a quoted SQL literal. For example,
        // O'Neil becomes O''Neil. null is returned as null, and string concatenation then adds
        // nothing.
        return value == null ? null : value.Replace("'", "''");
    }

    private static string SqlJoin(string[] values)
    {
        string[] escaped = new string[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            escaped[i] = SqlEscape(values[i]);
        }
        // For example, ["a", "b'c"] gives a','b''c. The caller adds the outer quote and
        // parentheses.
        return string.Join("','", escaped);
    }

    /// <summary>
    /// Inserts the message.
    /// </summary>
    /// <param name="dr">Dr.</param>
    public void InsertMessages(RpMailList dr)
    {
        // Inserts one row per message and closes the connection after each one. An empty list does
        // nothing.
        if (dr.mailList.Count > 0)
        {
            var columnValueDictionary = new Dictionary<string, string>();
            foreach (var message in dr.mailList)
            {
                // One dictionary is cleared and reused for each message. subjectTrans is added
                // only when the message has one, so that column is left out of the insert
                // otherwise.
                columnValueDictionary.Clear();
                columnValueDictionary.Add("id", message.id);
                columnValueDictionary.Add("contentId", message.reportContentId);
                columnValueDictionary.Add("recipientId", message.recipientId);
                columnValueDictionary.Add("senderId", message.senderId);
                columnValueDictionary.Add("senderName", message.senderName);
                columnValueDictionary.Add("senderIcon", message.senderIcon);
                columnValueDictionary.Add("mailType", Convert.ToInt32(message.mailType).ToString());
                columnValueDictionary.Add("summary", message.summary);
                columnValueDictionary.Add("subject", message.subject);
                if(message.subjectTrans != null)
                {
                    columnValueDictionary.Add("subjectTrans", ProtoBufToBase64(message.subjectTrans));
                }
                // Content starts empty and is filled in later by OnMailContentUpdated or
                // OnReportContentUpdated.
                columnValueDictionary.Add("content", string.Empty);
                columnValueDictionary.Add("createdAt", message.createdAt.ToString());
                columnValueDictionary.Add("readAt", message.readAt.ToString());
                columnValueDictionary.Add("markAsFavor", Convert.ToInt32(message.markAsFavor).ToString());
                columnValueDictionary.Add("hasAttachment", Convert.ToInt32(message.hasAttachment).ToString());
                columnValueDictionary.Add("attachmentClaimed", Convert.ToInt32(message.attachmentClaimed).ToString());
                columnValueDictionary.Add("version", message.version.ToString());
                columnValueDictionary.Add("senderInfo", ProtoBufToBase64(message.senderInfo));

                // A Dictionary enumerates Keys and Values in matching order, so col[i] always
                // pairs with val[i].
                var col = new string[columnValueDictionary.Keys.Count];
                var val = new string[columnValueDictionary.Values.Count];
                columnValueDictionary.Keys.CopyTo(col, 0);
                columnValueDictionary.Values.CopyTo(val, 0);

                DbInstance().InsertIntoSpecific(messageTableName, col, val);
                DbInstance().CloseSqlConnection();
            }
        }
    }

    /// <summary>
    /// Only MAILS and REPORTS are deleted, and only for the current player. Rows that have an
    /// attachment not yet claimed are kept. Any other category returns without touching the table.
    /// </summary>
    private void DeleteCacheByType(MailCategory messageCategory)
    {
        var sql = string.Empty;
        switch (messageCategory)
        {
            case MailCategory.MAIL_CATEGORY_MAILS:
                sql = "DELETE FROM " + messageTableName + " WHERE recipientId='" + SqlEscape(App.ProxyMgr.PlayerProxy.player.id) + "' and mailType IN ('" + string.Join("','", mailTypes.ToArray()) + "') and (hasAttachment = 0 or attachmentClaimed = 1)";
                break;
            case MailCategory.MAIL_CATEGORY_REPORTS:
                sql = "DELETE FROM " + messageTableName + " WHERE recipientId='" + SqlEscape(App.ProxyMgr.PlayerProxy.player.id) + "' and mailType IN ('" + string.Join("','", reportTypes.ToArray()) + "') and (hasAttachment = 0 or attachmentClaimed = 1)";
                break;
            default:
                return;
        }
        DbInstance().ExecuteNonQuery(sql);
        DbInstance().CloseSqlConnection();
    }
}

/// <summary>
/// A two-field pair with public, writable fields. This file uses it to hand a report page and a
/// report id to the Report dialog.
/// </summary>
public class Tupple<T, T2> {
    public T Item1;
    public T2 Item2;
    public Tupple() { }
    public Tupple(T item1, T2 item2) { Item1 = item1; Item2 = item2; }
}
