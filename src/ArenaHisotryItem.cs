/*
 * Shows one arena battle record as a list row: a win or lose icon, the time since the battle, a
 * result line naming the opponent, and a rank-change line. Init wires the replay and share buttons
 * to private handlers, and Dispose clears them again. SetData stores the record, and both handlers
 * read that stored record, so SetData must run before either button is clicked. Replay passes the
 * record id to CallbackReplay. Share builds a "name(rank) VS name(rank)" summary and passes it to
 * CallbackShare.
 */
using System;
using UnityEngine;
using proto_structs;
using EventKit;

public class ArenaHisotryItem : MonoBehaviour
{
    public System.Action<string> CallbackReplay;
    public System.Action<ChatShareInfo> CallbackShare;

    [SerializeField]
    public UISprite spriteWin;
    [SerializeField]
    public UISprite spriteLose;
    [SerializeField]
    public UILabel labelResult;
    [SerializeField]
    public UILabel labelRankChange;
    [SerializeField]
    public UILabel labelTime;
    [SerializeField]
    public UIButton buttonReplay;
    [SerializeField]
    public UIButton buttonShare;

    ArenaHistory history;


    public void Init()
    {
        UIEventListener.Get(buttonReplay.gameObject).onClick = OnReplay;
        UIEventListener.Get(buttonShare.gameObject).onClick = OnShare;
    }

    public void SetData(ArenaHistory history)
    {
        this.history = history;

        // The viewer won if they attacked and winner is 0, or defended and winner is not 0, so
        // winner 0 counts as an attacker victory. For example, isAttack false with winner 1 gives
        // false == false, which is true, a defence win.
        bool isWin = history.isAttack == (history.winner == 0);
        this.spriteWin.gameObject.SetActive(isWin);
        this.spriteLose.gameObject.SetActive(!isWin);

        // Seconds elapsed since the record's createdAt, formatted as relative mail-style time
        // text.
        ulong secSinceBorned = App.ProxyMgr.ApplicationProxy.SecondsSince((ulong)history.createdAt);
        this.labelTime.text = TimeFormatter.FormatForMailDisplay(secSinceBorned);

        if (history.isAttack)
        {
            // An empty defender name means the opponent was a robot, so the localized robot name
            // is shown instead.
            string strDefName = GetDefName(history.defName);
            if (isWin)
            {
                // 攻击  赢
                if (history.attRank == 0 || history.defRank < history.attRank)
                {
                    // Rank 0 means the attacker was unranked. A smaller defRank is a better
                    // position, so with attRank 50 and defRank 20 the row shows rank_up followed
                    // by 20.
                    labelRankChange.text = "[c4b596]" + DI18n.T("dialog.arena.log.rank_up") + "[f0c067]" + history.defRank;
                }
                else
                {
                    labelRankChange.text = "[c4b596]" + DI18n.T("dialog.arena.log.rank_same");
                }
                labelResult.text = DI18n.T("dialog.arena.log.attack_win").Replace("%{player_name}", strDefName);
            }
            else
            {
                // 攻击  输
                labelRankChange.text = "[c4b596]" + DI18n.T("dialog.arena.log.rank_same");
                labelResult.text = DI18n.T("dialog.arena.log.attack_lose").Replace("%{player_name}", strDefName);
            }
        }
        else
        {
            // 防守
            if (isWin)
            {
                // 防守   赢
                labelRankChange.text = "[c4b596]" + DI18n.T("dialog.arena.log.rank_same");
                labelResult.text = DI18n.T("dialog.arena.log.defense_win").Replace("%{player_name}", history.attName);
            }
            else
            {
                // 防守   输
                if (history.attRank > 0)
                {
                    // The defender lost, so the row shows the attacker's old rank when it is a
                    // larger number than the defender's. For example, attRank 30 and defRank 12
                    // shows rank_down followed by 30.
                    if (history.attRank > history.defRank)
                    {
                        // 攻击者跌落竞技场排名
                        labelRankChange.text = "[c4b596]" + DI18n.T("dialog.arena.log.rank_down") + "[f0c067]" + history.attRank;
                    }
                    else
                    {
                        // 攻击者没有跌落竞技场排名
                        labelRankChange.text = "[c4b596]" + DI18n.T("dialog.arena.log.rank_same");
                    }
                }
                else
                {
                    // 攻击者没有排名
                    labelRankChange.text = "[c4b596]" + DI18n.T("dialog.arena.log.rank_out_list");
                }
                labelResult.text = DI18n.T("dialog.arena.log.defense_lose").Replace("%{player_name}", history.attName);
            }
        }
    }

    public void Dispose()
    {
        // Clears the click handlers that Init set.
        UIEventListener.Get(buttonReplay.gameObject).onClick = null;
        UIEventListener.Get(buttonShare.gameObject).onClick = null;
    }

    private void OnReplay(GameObject go)
    {
        // Hands only the record id to the owner, which requests the battle replay.
        CallbackReplay(history.id);
    }

    private void OnShare(GameObject go)
    {
        if (CallbackShare != null)
        {
            string strAttName = history.attName;
            // A rank of zero or less is shown as "(--)". For example, attRank 7 gives "Name(7)".
            if (history.attRank <= 0)
            {
                strAttName += "(--)";
            }
            else
            {
                strAttName += "(" + history.attRank + ")";
            }

            string strDefName = string.Empty;
            // Same robot-name substitution as GetDefName, applied here before the rank suffix is
            // added.
            if (string.IsNullOrEmpty(history.defName))
            {
                strDefName = DI18n.T("dialog.arena.robot.name");
            }
            else
            {
                strDefName = history.defName;
            }
            if (history.defRank <= 0)
            {
                strDefName += "(--)";
            }
            else
            {
                strDefName += "(" + history.defRank + ")";
            }
            ChatShareInfo shareInfo = new ChatShareInfo();
            shareInfo.shareId = history.id;
            // Gives a description such as "Alice(3) VS Robot(--)" and reuses the record id as the
            // share id.
            shareInfo.shareDesc = strAttName + " VS " + strDefName;
            CallbackShare(shareInfo);
        }
    }

    private string GetDefName(string name)
    {
        // Only the defender name is substituted. Attacker names in the result lines are used as
        // they are.
        return string.IsNullOrEmpty(name) ? DI18n.T("dialog.arena.robot.name") : name;
    }
}
