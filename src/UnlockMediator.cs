/*
 * Drives UnlockDialog. The grid is built once on register, and each open fills it with the unlock
 * entries that require a player level above zero.
 */
using UnityEngine;
using proto_structs;

public class UnlockMediator : Mediator<UnlockDialog>
{
    public UnlockMediator() : base()
    {
        
    }

    public override void OnRegister()
    {
        base.OnRegister();

        View.InitGridView();
        
    }

    public override void OnOpen(object param)
    {
        View.SetData(GDSKit.function_unlock.Find(
            data => 0 < data.player_level));
    }
}
