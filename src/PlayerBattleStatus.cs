/*
 * Holds one player's battle state, which BattlePlayerHead turns into visuals.
 */
using UnityEngine;

public class PlayerBattleStatus {

    public enum BattleStatus {
        Waiting,
        InBattle,
        Died
    }


    public BattleStatus battleStatus;
}
