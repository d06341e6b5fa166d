/*
 * Drives the troop-training confirmation dialog for one troop type and level, passed in as a
 * troop_stats when the dialog opens. OnOpen wires the view's long-press add and subtract buttons
 * and its normal and instant training handlers, then fills the view through a local reset action.
 * reset reads the owned count, the per-batch cap from the troop's camp, and the count affordable
 * with food, and closes the dialog when both the cap and that count are zero. Normal training
 * sends the request and closes the dialog. Instant training keeps it open and runs reset again
 * when the request succeeds.
 */
using System;
using UnityEngine;
using GDSKit;
using proto_structs;

public class TrainingConfirmMediator : Mediator<TrainingConfirmDialog> 
{
    private troop_stats _troopStats;

	public TrainingConfirmMediator()
	{
	}

	public override void OnOpen(object param)
	{
		// The cast uses 'as', so a parameter that is not a troop_stats leaves this null, and every
		// handler below that reads troop_name or troop_level would then fail.
		_troopStats = (param as troop_stats);
        View.btnAdd.GetComponent<UILongPressButton>().OnLongPress = AddOneTroop;
        View.btnSubstract.GetComponent<UILongPressButton>().OnLongPress = RemoveOneTroop;


		View.trainingHdl = delegate(UInt64 count) {
            if (App.SoundMgr != null)
            {
                App.SoundMgr.Play("se_city_trooptraining");
            }
			App.ProxyMgr.TroopProxy.TrainUnit(_troopStats.troop_name, _troopStats.troop_level, count);
			View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore);
		};
        Action reset = delegate() {
            UInt64 num = App.ProxyMgr.TroopProxy.GetOwnedTroopCount(TroopProxy.TroopNameToType(_troopStats.troop_name), _troopStats.troop_level);
            int maxTroopCount = this.GetMaxTroopCount();
            // The batch size shown is the smaller of the food limit and the cap, e.g. food for 500
            // units and a cap of 200 gives 200; Mathf.Min works on floats, so the result is cast
            // back to UInt64.
            UInt64 count = (UInt64)Mathf.Min((float)App.ProxyMgr.TroopProxy.GetAvailableTroopTrainingCount(_troopStats), (float)maxTroopCount);
            if (count == 0UL && maxTroopCount == 0)
            {
                View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore);
            }
            else
            {
                View.SetData(maxTroopCount, count, App.ProxyMgr.PlayerProxy.player.gold, num, _troopStats);
            }
        };



		View.instanceTrainingHdl = delegate(UInt64 count) {
			// The success callback reruns reset so the owned count, food limit and free room
			// reflect the troops just trained.
			App.ProxyMgr.TroopProxy.InstantTrainUnit(_troopStats.troop_name, _troopStats.troop_level, count, delegate {
                reset();
			});
		};


        reset();
	}
    UInt64 GetAvailableTroopTrainingCount(troop_stats troopStats)
    { 
        return App.ProxyMgr.TroopProxy.GetAvailableTroopTrainingCount(troopStats);
    }

    int GetMaxTroopCount()
    {
        // The camp is found by its name, e.g. "archer" + "camp"; the asserts expect it to exist
        // and be built (level above zero).
        Building building = App.ProxyMgr.CityProxy.GetBuilding(
            (Building obj) => { return obj.name == _troopStats.troop_name + "camp"; });
        Utils.AssertNotNull(building);
        Utils.Assert(building.level != 0, string.Empty);

        var dic = App.ProxyMgr.TroopProxy.TroopBuildingProps;
        var troopType = TroopProxy.TroopNameToType(_troopStats.troop_name);
        if (!dic.ContainsKey(troopType))
        {
            return 0;
        }
        var props = dic[troopType];
        if (props == null || !props.ContainsKey((int)building.level))
        {
            return 0;
        }
        
        // Returns the camp's trainCap at its level, limited by the city's free troop room, e.g.
        // trainCap 100 and MaxTrainingNumber 40 gives 40; a type or level with no properties gives
        // 0.
        return Mathf.Min(props[(int)building.level].trainCap, (int)App.ProxyMgr.TroopProxy.MaxTrainingNumber);
    }

    
	/// <summary>
	/// Long-press callback; it acts only while the flag reports the button as pressed, so each
	/// pulse adds one step.
	/// </summary>
	void AddOneTroop(bool isPressed)
	{
        if (isPressed)
        {
            View.OnAddClick();
        }
	}
	void RemoveOneTroop(bool isPressed)
	{
        if (isPressed)
        {
            View.OnSubstractClick();
        }
	}
}
