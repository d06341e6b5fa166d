/*
 * Looks up other players and edits the local player's name and icon, and builds sprite names for
 * player icons. Requests are built with RequestVO.Create and sent through App.SocketMgr. The
 * detail, simple-info and name-check responses arrive through listeners registered in DoInit and
 * are re-posted as EventMgr events, so callers wait on events rather than return values. A saved
 * icon is one string: the enum type name, an underscore, then a key. The static helpers split that
 * string and join the key onto a per-type sprite prefix for head or middle images.
 */
using System.Collections.Generic;

public class PlayerInfoProxy : Proxy
{
    private const char PlayerIconSpacer = '_';
    /// <summary>
    /// Filled by InitDefaultIcon during DoInit and empty until then, so GetSystemIcon's
    /// DefalutIconList[0] needs DoInit to have run first.
    /// </summary>
    List<string> _defaultIconList = new List<string>();

    /// <summary>
    /// 玩家更改名字需要的金币
    /// </summary>
    public static ulong ReanmeCostGold
    {
        // Read and parsed from the parameter table on every access, with no caching; ulong.Parse
        // throws if the stored value is not a plain non-negative integer.
        get
        {
            return ulong.Parse(GDSKit.parameter.GetInstance("gold_cost_by_change_name").parameter_value);
        }
    }

    public PlayerInfoProxy()
    {
    }
    #region methods

    public override void DoInit()
    {
        // The three listeners are registered before the default icon list is seeded; DoDestroy
        // removes the same three handler pairs.
        App.SocketMgr.AddListener(common.ResponseId.PLAYER_DETAIL_INFO, OnRpPlayerInfo);
        App.SocketMgr.AddListener(common.ResponseId.PLAYER_SIMPLE_INFO, OnRpPlayerSimpleInfo);
        App.SocketMgr.AddListener(common.ResponseId.CHECK_PLAYER_NAME, OnRpCheckPlayerName);
        InitDefaultIcon();
    }

    public override void DoDestroy()
    {
        App.SocketMgr.RmListener(common.ResponseId.PLAYER_DETAIL_INFO, OnRpPlayerInfo);
        App.SocketMgr.RmListener(common.ResponseId.PLAYER_SIMPLE_INFO, OnRpPlayerSimpleInfo);
        App.SocketMgr.RmListener(common.ResponseId.CHECK_PLAYER_NAME, OnRpCheckPlayerName);
    }

    #region handle net work
    private void OnRpPlayerInfo(object rp)
    {
        // If the object is not an RpPlayerDetailInfo, the as-cast yields null and null is what
        // gets posted.
        var result = rp as proto_structs.RpPlayerDetailInfo;
        App.EventMgr.Post(EventId.PlayerDetailInfo, result);
    }
    private void OnRpPlayerSimpleInfo(object rp)
    {
        var result = rp as proto_structs.RpPlayerSimpleInfo;
        // Posts only the inner info object, not the whole response, so PlayerSimpleInfo
        // subscribers receive a different type than PlayerDetailInfo subscribers.
        App.EventMgr.Post(EventId.PlayerSimpleInfo, result.info);
    }

    private void OnRpCheckPlayerName(object rp)
    {
        var result = rp as proto_structs.RpCheckPlayerName;
        App.EventMgr.Post(EventId.PlayerNameCheck, result);
    }
    #endregion handle net work

    #region RIM Zone player info
    public void GetPlayerDetailInfo(string playerId)
    {
        // No callbacks are passed; the answer is observed through the PlayerDetailInfo event that
        // OnRpPlayerInfo posts.
        proto_structs.RqGetPlayerDetailInfo op = RequestVO.Create<proto_structs.RqGetPlayerDetailInfo>();
        op.playerId = playerId;
        App.SocketMgr.SendProto(common.RequestId.H_GET_PLAYER_DETAIL_INFO, op.rqData.seqNum, op, true, null, null);
    }

    public void GetPlayerSimpleInfo(string playerId)
    {
        // Builds the same request type as GetPlayerDetailInfo and differs only in the request id;
        // the answer is observed through the PlayerSimpleInfo event.
        proto_structs.RqGetPlayerDetailInfo op = RequestVO.Create<proto_structs.RqGetPlayerDetailInfo>();
        op.playerId = playerId;
        App.SocketMgr.SendProto(common.RequestId.H_GET_PLAYER_SIMPLE_INFO, op.rqData.seqNum, op, true, null, null);
    }
    #endregion RIM Zone player info

    #region player info operation

    public void Rename(string name, SocketMgr.SuccessCallback sc)
    {
        // Rename, CheckName and ChangeIcon all send H_PLAYER_INFO_OPERATION and differ only in
        // op.type and in which field is filled; here only playerName is set, and the caller's
        // success callback goes to SendProto.
        proto_structs.RqPlayerInfoOperation op = RequestVO.Create<proto_structs.RqPlayerInfoOperation>();

        op.type = proto_structs.PlayerInfoOperationType.CHANGE_PLAYER_NAME;
        op.playerName = name;

        App.SocketMgr.SendProto(common.RequestId.H_PLAYER_INFO_OPERATION, op.rqData.seqNum, op, true, sc, null);
    }

    public void CheckName(string name)
    {
        // Passes no callbacks, so the outcome is observed through the PlayerNameCheck event posted
        // by OnRpCheckPlayerName.
        proto_structs.RqPlayerInfoOperation op = RequestVO.Create<proto_structs.RqPlayerInfoOperation>();

        op.type = proto_structs.PlayerInfoOperationType.CHECK_PLAYER_NAME;
        op.playerName = name;

        App.SocketMgr.SendProto(common.RequestId.H_PLAYER_INFO_OPERATION, op.rqData.seqNum, op, true, null, null);
    }

    public void ChangeIcon(string icon, SocketMgr.SuccessCallback sc)
    {
        proto_structs.RqPlayerInfoOperation op = RequestVO.Create<proto_structs.RqPlayerInfoOperation>();

        // Only playerIcon is filled here; playerName is left unset.
        op.type = proto_structs.PlayerInfoOperationType.CHANGE_PLAYER_ICON;
        op.playerIcon = icon;

        App.SocketMgr.SendProto(common.RequestId.H_PLAYER_INFO_OPERATION, op.rqData.seqNum, op, true, sc, null);
    }
    #endregion player info operation

    #region Icon

    public List<string> DefalutIconList { get { return _defaultIconList; } }

    private void InitDefaultIcon()
    {
        // Appends without clearing, so each call adds the seven keys again. GetSystemIcon relies
        // on index 0 holding "01".
        _defaultIconList.Add("01");
        _defaultIconList.Add("02");
        _defaultIconList.Add("03");
        _defaultIconList.Add("04");
        _defaultIconList.Add("05");
        _defaultIconList.Add("06");
        _defaultIconList.Add("07");
    }

    public static string GetHeadIconSpriteNamePrefix(PlayerIconPartType type)
    {
        string prefix = string.Empty;
        // Any enum value other than the two handled cases yields an empty prefix, so the sprite
        // name becomes just the key.
        switch (type)
        {
            case PlayerIconPartType.Defalut:
                prefix = "pla_Icon_";
                break;
            case PlayerIconPartType.General:
                prefix = "gnr_icon_";
                break;
        }
        return prefix;
    }

    public static string GetBustIconSpriteNamePrefix(PlayerIconPartType type)
    {
        string prefix = string.Empty;
        // Same mapping as the head prefix, but for the middle-size sprites that
        // GetPlayerIconSpriteName picks for PlayerIconType.Middle.
        switch (type)
        {
            case PlayerIconPartType.Defalut:
                prefix = "pl_middle_";
                break;
            case PlayerIconPartType.General:
                prefix = "gnr_middle_";
                break;
        }
        return prefix;
    }

    public static string GetBustIconSPriteNamePrefix(PlayerIconPartType type)
    {
        string prefix = string.Empty;
        return prefix;
    }

    public static string GetPlayerSaveIcon(PlayerIconPartType type, string iconKey)
    {
        // Builds the saved form from the enum's name; for example, (Defalut, "03") gives
        // "Defalut_03", which GetPlayerIconTypeAndKey reverses.
        return type.ToString() + PlayerIconSpacer + iconKey;
    }

    public static bool GetPlayerIconTypeAndKey(string saveIcon, out PlayerIconPartType type, out string iconKey)
    {
        // A string with no spacer returns false with Defalut and an empty key. Otherwise the first
        // segment must be an exact enum member name, since Enum.Parse throws for anything else.
        // The key is everything after the first spacer, because Remove drops the type name plus
        // one character instead of using folders[1]. For example, "General_a_b" gives General and
        // "a_b".
        string[] folders = saveIcon.Split(new char[] { PlayerIconSpacer });
        if (folders.Length < 2)
        {
            DebugLogger.LogError("Player icon error:  " + saveIcon.ToLower(), DebuggerType.Common);
            type = PlayerIconPartType.Defalut;
            iconKey = string.Empty;
            return false;
        }
        type = (PlayerIconPartType)System.Enum.Parse(typeof(PlayerIconPartType), folders[0]);
        iconKey = saveIcon;
        iconKey = iconKey.Remove(0, folders[0].Length + 1);
        return true;
    }

    public static string GetHeadIconSpriteName(PlayerIconPartType type, string iconKey)
    {
        return GetHeadIconSpriteNamePrefix(type) + iconKey;
    }

    public string GetPlayerIconSpriteName(PlayerIconType iconType, string saveIcon)
    {
        PlayerIconPartType type;
        string iconKey = string.Empty;
        // For example, (Head, "Defalut_01") gives "pla_Icon_01" and (Middle, "Defalut_01") gives
        // "pl_middle_01". A malformed saved string returns empty, and an iconType other than Head
        // or Middle returns the bare key.
        if (!GetPlayerIconTypeAndKey(saveIcon, out type, out iconKey))
            return string.Empty;

        string icon = string.Empty;
        switch (iconType)
        {
            case PlayerIconType.Head:
                icon = GetHeadIconSpriteNamePrefix(type);
                break;
            case PlayerIconType.Middle:
                icon = GetBustIconSpriteNamePrefix(type);
                break;
        }
        return icon + iconKey;
    }

    public static string GetCampSmallIcon(proto_structs.CampType camp)
    {
        // Indexes RankListProxy.CampIcon by the camp's numeric value, so that array must have an
        // entry for every CampType value passed in.
        return RankListProxy.CampIcon[(int)camp];//iconSmall almost equal to campIconName
    }

    public string GetSystemIcon()
    {
        // Returns "Defalut_01", the saved form of the first default icon.
        return GetPlayerSaveIcon(PlayerIconPartType.Defalut, DefalutIconList[0]);
    }
    #endregion Icon

    #endregion
}
