/*
 * Marks the view's defence wall collapsed when that event arrives, passing along the bool payload
 * as the animation flag.
 */
using UnityEngine;
using proto_structs;
using GDSKit;

public class PVPMediator : Mediator<PVPView>
{
    public PVPMediator()
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.DefenceWallCollapsed , OnDefenceWallCollapsed);
    }

    private void OnDefenceWallCollapsed(object par){
        bool isAnimate = (bool)par;
        View.SetWallCollapsed(true , isAnimate);
    }

}
