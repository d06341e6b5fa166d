/*
 * Fills the shared GameObject pool with battle soldier instances and arrow batches ahead of time.
 * It runs at most once per process because of a static flag. It looks up the human and zombie
 * shell resource names for four unit types and loads each prefab once. Over 32 rounds it then
 * instantiates copies and hands them to App.GameObjectPool.RecycleGo under their shell name,
 * yielding every other round to spread the cost across frames. It finishes with the two arrow
 * batches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DepositBattleGoTask : DepositGoTask
{
    /// <summary>
    /// Static, so it is shared by every instance. Once any instance has entered Exec, later runs
    /// stop at once, even if the first run was stopped partway.
    /// </summary>
    static bool hasRunned = false;
    public override IEnumerator Exec()
    {
        if (hasRunned)
        {
            yield break;
        }
        // Set before any work starts, so a second instance started while this one is still
        // yielding also exits straight away.
        hasRunned = true;

        // 人类士兵
        string humanBowmanShellName = BattleV3.BattleConfig.GetActorShellResName("archer", true);
        string humanCavalryShellName = BattleV3.BattleConfig.GetActorShellResName("cavalry", true);
        string humanPikemanShellName = BattleV3.BattleConfig.GetActorShellResName("pikeman", true);
        string humanSwordmanShellName = BattleV3.BattleConfig.GetActorShellResName("infantry", true);

        // 僵尸士兵
        string zombieBowmanShellName = BattleV3.BattleConfig.GetActorShellResName("archer", false);
        string zombieCavalryShellName = BattleV3.BattleConfig.GetActorShellResName("cavalry", false);
        string zombiePikemanShellName = BattleV3.BattleConfig.GetActorShellResName("pikeman", false);
        string zombieSwordmanShellName = BattleV3.BattleConfig.GetActorShellResName("infantry", false);

        // 人类士兵
        GameObject prefabHumanBowman = Load(humanBowmanShellName);
        GameObject prefabHumanCavalry = Load(humanCavalryShellName);
        GameObject prefabHumanPikeman = Load(humanPikemanShellName);
        GameObject prefabHumanSwordman = Load(humanSwordmanShellName);

        // 僵尸士兵
        GameObject prefabZombieBowman = Load(zombieBowmanShellName);
        GameObject prefabZombieCavalry = Load(zombieCavalryShellName);
        GameObject prefabZombiePikeman = Load(zombiePikemanShellName);
        GameObject prefabZombieSwordman = Load(zombieSwordmanShellName);

        // Each round adds 2 bowmen, 3 cavalry, 2 pikemen and 3 swordsmen per side. Over 32 rounds
        // that is 64 bowmen, 96 cavalry, 64 pikemen and 96 swordsmen per side, 640 objects in all.
        int batchRoundCount = 32;
        for (int batchRound = 0; batchRound < batchRoundCount; ++batchRound)
        {
            // 人类士兵
            App.GameObjectPool.RecycleGo(humanBowmanShellName, GameObject.Instantiate(prefabHumanBowman) as GameObject);
            App.GameObjectPool.RecycleGo(humanBowmanShellName, GameObject.Instantiate(prefabHumanBowman) as GameObject);

            // 僵尸士兵
            App.GameObjectPool.RecycleGo(zombieBowmanShellName, GameObject.Instantiate(prefabZombieBowman) as GameObject);
            App.GameObjectPool.RecycleGo(zombieBowmanShellName, GameObject.Instantiate(prefabZombieBowman) as GameObject);
           
            // 人类士兵
            App.GameObjectPool.RecycleGo(humanCavalryShellName, GameObject.Instantiate(prefabHumanCavalry) as GameObject);
            App.GameObjectPool.RecycleGo(humanCavalryShellName, GameObject.Instantiate(prefabHumanCavalry) as GameObject);
            App.GameObjectPool.RecycleGo(humanCavalryShellName, GameObject.Instantiate(prefabHumanCavalry) as GameObject);

            // 僵尸士兵
            App.GameObjectPool.RecycleGo(zombieCavalryShellName, GameObject.Instantiate(prefabZombieCavalry) as GameObject);
            App.GameObjectPool.RecycleGo(zombieCavalryShellName, GameObject.Instantiate(prefabZombieCavalry) as GameObject);
            App.GameObjectPool.RecycleGo(zombieCavalryShellName, GameObject.Instantiate(prefabZombieCavalry) as GameObject);

            // 人类士兵
            App.GameObjectPool.RecycleGo(humanPikemanShellName, GameObject.Instantiate(prefabHumanPikeman) as GameObject);
            App.GameObjectPool.RecycleGo(humanPikemanShellName, GameObject.Instantiate(prefabHumanPikeman) as GameObject);

            // 僵尸士兵
            App.GameObjectPool.RecycleGo(zombiePikemanShellName, GameObject.Instantiate(prefabZombiePikeman) as GameObject);
            App.GameObjectPool.RecycleGo(zombiePikemanShellName, GameObject.Instantiate(prefabZombiePikeman) as GameObject);

            // 人类士兵
            App.GameObjectPool.RecycleGo(humanSwordmanShellName, GameObject.Instantiate(prefabHumanSwordman) as GameObject);
            App.GameObjectPool.RecycleGo(humanSwordmanShellName, GameObject.Instantiate(prefabHumanSwordman) as GameObject);
            App.GameObjectPool.RecycleGo(humanSwordmanShellName, GameObject.Instantiate(prefabHumanSwordman) as GameObject);

            // 僵尸士兵
            App.GameObjectPool.RecycleGo(zombieSwordmanShellName, GameObject.Instantiate(prefabZombieSwordman) as GameObject);
            App.GameObjectPool.RecycleGo(zombieSwordmanShellName, GameObject.Instantiate(prefabZombieSwordman) as GameObject);
            App.GameObjectPool.RecycleGo(zombieSwordmanShellName, GameObject.Instantiate(prefabZombieSwordman) as GameObject);

            // Yields only after even rounds. Round 0 gets a frame of its own, then rounds 1 and 2,
            // 3 and 4 and so on share a frame, giving 16 yields across the 32 rounds.
            if ((batchRound % 2) == 0)
            {
                yield return null;
            }
        }

        // 放箭矢
        yield return DepositBatch("arrow", 100, 15);
        yield return DepositBatch("arrow_z", 100, 15);
    }
}
