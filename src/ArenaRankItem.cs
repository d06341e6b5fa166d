/*
 * Fills one arena leaderboard row from a rank record. Ranks 1 to 3 show a medal sprite, rank 0
 * shows the "--" text and other ranks show the number. Robot rows get a localized name and
 * placeholder alliance text. The row's labels are restyled when the record's player id matches the
 * local player.
 */
using UnityEngine;
using proto_structs;

public class ArenaRankItem : MonoBehaviour
{
    public const string OUT_BOARD_RANK = "--";
    public UISprite spriteRank;
    public UISprite spriteRankBack;
    public UILabel labelRank;
    public UILabel labelPlayerName;
    public UISprite spriteCamp;
    public UILabel labelCamp;
    public AllianceBanner spriteAllianceBanner;
    public UILabel labelAllianceName;
    public UILabel labelPower;

    private string[] rankSpriteNames = 
    {
        "icon_1st",
        "icon_2nd",
        "icon_3rd",
    };
    public void SetData(RpPlayerRankInfo rankInfo, bool isRobot)
    {
        var hasRankSprite = (rankInfo.rank <= 3 && rankInfo.rank > 0);
        var isOutBoard = (rankInfo.rank == 0);
        spriteRank.gameObject.SetActive(hasRankSprite);
		spriteRankBack.gameObject.SetActive(hasRankSprite);
        labelRank.gameObject.SetActive(!hasRankSprite);

        if (hasRankSprite)
        {
            // Ranks 1 to 3 map to indexes 0 to 2, so rank 2 picks "icon_2nd".
            spriteRank.spriteName = rankSpriteNames[rankInfo.rank - 1];
        }
        else if(isOutBoard)
        {
            labelRank.text = OUT_BOARD_RANK;
        }
        else
        {
            labelRank.text = rankInfo.rank.ToString();
        }
        labelPlayerName.text = isRobot ? DI18n.T("dialog.arena.robot.name") : rankInfo.name;
        labelAllianceName.text = isRobot ? OUT_BOARD_RANK : App.ProxyMgr.RankListProxy.GetAllianceText(rankInfo.allianceTag, rankInfo.allianceName);

        // The camp icon is only looked up for real players, using the camp value as the key.
        spriteCamp.spriteName = isRobot?string.Empty:RankListProxy.CampIcon[rankInfo.camp];
        labelCamp.gameObject.SetActive(isRobot);
        labelPower.text = rankInfo.info;
        // The banner is shown only when an alliance tag is present.
        if (!string.IsNullOrEmpty(rankInfo.allianceTag))
        {
            spriteAllianceBanner.gameObject.SetActive(true);
            spriteAllianceBanner.SetFlagStr(rankInfo.allianceFlag);
        }
        else
        {
            spriteAllianceBanner.gameObject.SetActive(false);
        }
        // Runs after the SetActive calls above, which decide which labels get restyled.
        SetLabelStyle(rankInfo.playerId == App.ProxyMgr.PlayerProxy.playerId);
    }

    private void SetLabelStyle(bool isMe)
    {
        // Without the includeInactive argument, only active labels are returned, so a rank label
        // hidden behind a medal keeps its old style.
        var labels = transform.GetComponentsInChildren<UILabel>();
        foreach (var label in labels)
        {
            label.color = isMe ? Utils.ParseColorStr("F0C067FF") : Utils.ParseColorStr("FFF8CAFF");
            label.effectStyle = isMe ? UILabel.Effect.Shadow : UILabel.Effect.None;
        }
    }
}
