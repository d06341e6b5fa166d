using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Top area of the battle UI: the time left, the troop HP of both sides, and one head per player
/// of each side showing whether that player waits, fights or has died.
/// </summary>
public class BattleStatusUI : MonoBehaviour
{
    public UILabel lblTime;
    public UIProgressBar attackerHPBar;
    public UIProgressBar defenderHPBar;
    public GameObject playerHeadPrefab;
    public GameObject attackerHeadsAnchor;
    public GameObject defenderHeadsAnchor;
    // Players of each side who did not take part.
    public UILabel lblAbsentAttacker;
    public UILabel lblAbsentDefender;
    public float headWidth = 80f;

    public void Init(BattleUIData uiData)
    {
        if (uiData == null)
        {
            return;
        }
        AddHeads(attackerHeadsAnchor, uiData.attackers, true);
        AddHeads(defenderHeadsAnchor, uiData.defenders, false);
        lblAbsentAttacker.text = uiData.absentAttackerNum.ToString();
        lblAbsentDefender.text = uiData.absentDefenderNum.ToString();
        Utils.SetActive(lblAbsentAttacker.gameObject, uiData.absentAttackerNum > 0);
        Utils.SetActive(lblAbsentDefender.gameObject, uiData.absentDefenderNum > 0);
    }

    /// <summary>
    /// Attacker heads run left from the anchor, defender heads right, headWidth apart.
    /// </summary>
    void AddHeads(GameObject anchor, List<PlayerBattleStatus> players, bool isAttack)
    {
        if (players == null)
        {
            return;
        }
        for (int i = 0; i < players.Count; i++)
        {
            GameObject go = NGUITools.AddChild(anchor, playerHeadPrefab);
            go.transform.localPosition = new Vector3((isAttack ? -i : i) * headWidth, 0f, 0f);
            go.GetComponent<BattlePlayerHead>().SetPlayerBattleStatus(isAttack, players[i].battleStatus);
        }
    }

    public void SetData(BattleUIProxy vo)
    {
        lblTime.text = TimeFormatter.FormatH2M2S2Colon(vo.battleSecondLeft);
        // A side without troops shows an empty bar instead of dividing by zero.
        attackerHPBar.value = vo.attackerTroopsMaxHP > 0 ? vo.attackerTroopsCurHP / vo.attackerTroopsMaxHP : 0f;
        defenderHPBar.value = vo.defenderTroopsMaxHP > 0 ? vo.defenderTroopsCurHP / vo.defenderTroopsMaxHP : 0f;
    }
}
