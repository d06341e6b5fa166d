/*
 * Starts the tutorial battle, waits 30 frames, posts a battle-UI click event, then waits again
 * before checking the battle.
 */
using BattleV3;
using System.Collections;

public class FTEStepBattle : FTEStepBase
{
    public FTEStepBattle() :
        base()
    {
    }

    public override IEnumerator Exec()
    {
        BattleViewNew battleView = BattleViewNew.Instance;
        battleView.StartFTEBattle();
        yield return Task.WaitForFrames(30);
        App.EventMgr.Post(EventId.ClickBattleUI);
        yield return Task.Wait(20);

        // fallback for FTE glitch
        if (BattlePlayer.Instance.IsPlaying)
        {
            // Ends the battle that is still playing, using its own current battle data.
            battleView.EndBattle(battleView.BattleData);
        }
    }
}
