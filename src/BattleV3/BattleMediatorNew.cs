/*
 * Connects the battle view to battle-data and march-team events. If a march-team update arrives
 * while a battle is playing, the parade refresh is put off with a flag and done after the next
 * battle-data update, once the view's data has been set.
 */
using UnityEngine;

namespace BattleV3
{
    public class BattleMediatorNew : Mediator<BattleViewNew>
    {
        bool updateParadeLater = false;
        public BattleMediatorNew()
        {
        }

        public override void OnRegister()
        {
            base.OnRegister();
            AddListener(EventId.BattleDataUpdated, OnBattleDataUpdated);
            AddListener(EventId.MarchTeamsReceived, OnMarchTeamUpdate);
        }

        void OnBattleDataUpdated(object param)
        {
            View.SetBattleData();

            if (updateParadeLater)
            {
                View.UpdateParade();
                updateParadeLater = false;
            }
        }

        void OnMarchTeamUpdate(object param)
        {
            if (BattlePlayer.Instance.IsPlaying)
            {
                updateParadeLater = true;
            }
            else
            {
                View.UpdateParade();
            }
        }
    }
}
