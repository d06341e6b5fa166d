/*
 * Opens the squad info dialog from a Tupple holding the general list and the detail flag,
 * initializing the view before filling it, and releases its OK handler on removal.
 */
using System.Collections.Generic;

public class MassSquadInfoMediator : Mediator<MassSquadInfoDialog> {

    public override void OnOpen(object param) {
        base.OnOpen(param);
        var paramHolder = param as Tupple<List<proto_structs.General>, bool>;
        List<proto_structs.General> general_list = paramHolder.Item1;
        bool showDetail = paramHolder.Item2;
        View.Init();
        View.SetData(general_list, showDetail);
    }

    public override void OnRemove() {
        base.OnRemove();
        View.Dispose();
    }
}
