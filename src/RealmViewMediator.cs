/*
 * Fills the realm view when it opens by turning an RpRealmList message into item infos. Realms are
 * first ordered by three keys in turn: being the player's current realm, hasPlayer, then matching
 * the application locale. Realms for which CanEnterRealm holds get a click handler that passes
 * their id to OnEnterRealm.
 */
using System;
using System.Collections.Generic;
using proto_structs;

public class RealmViewMediator : Mediator<UIRealmView>
{
	public override void OnOpen(object param) {
        base.OnOpen(param);
        View.SetInfo(GetRealmsInfo(param as RpRealmList));
	}

    #region private part
    private List<UIRealmView.RealmItemInfo> GetRealmsInfo(RpRealmList proto) {
        var list = new List<UIRealmView.RealmItemInfo>();
        // Sorts the message's own list in place, so the caller's RpRealmList sees the new order
        // too.
        proto.realmList.Sort(RealmComparer);
        
        foreach (var sourceInfo in proto.realmList) {
            var info = new UIRealmView.RealmItemInfo();
            {
                var realm = sourceInfo;
                info.metaData = realm;
                // Realms without hasPlayer keep a null handler.
                if( CanEnterRealm(realm) ) {
                    info.handler = new EventDelegate(() => OnEnterRealm(realm.id));
                }
            }
            
            list.Add( info );
        }
        return list;
    }

    private void OnEnterRealm(UInt32 realmId) {
    }

    /// <summary>
    /// One static builder is shared by every comparison and reset at each call.
    /// </summary>
    private static Utils.ComparerBuilder builder = new Utils.ComparerBuilder();
    private static int RealmComparer(Realm r1, Realm r2) {
        var curRealmId = App.ProxyMgr.PlayerProxy.player.realmId;
        var curLocale = App.ProxyMgr.ApplicationProxy.ApplicationLocale;

        builder.Reset();
        if( builder.TryJudgement(r1.id == curRealmId, r2.id == curRealmId) ) { return builder.GetResult(); }
        if( builder.TryJudgement(r1.hasPlayer, r2.hasPlayer) ) { return builder.GetResult(); }
        if( builder.TryJudgement(r1.locale == curLocale, r2.locale == curLocale) ) { return builder.GetResult(); }
        // Ties on all three keys return 0, and List.Sort is unstable, so tied realms can end up in
        // any order.
        return 0;
    }

    private bool CanEnterRealm(Realm r) {
        if (r.hasPlayer) {
            return true;
        }
        return false;
    }
	#endregion

}
