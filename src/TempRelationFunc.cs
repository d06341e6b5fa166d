/*
 * Classifies another player's relation to the local player, checking in order: same player, same
 * non-empty alliance, same camp, else other camp.
 */
using proto_structs;

public class TempRelationFunc
{
    public static RelationType GetRelation(string playerId, string allianceId, CampType campType)
    {
        PlayerProxy playerProxy = App.ProxyMgr.PlayerProxy;
        Utils.Assert(playerProxy != null, "proxymgr not exits");

        if (playerId == playerProxy.playerId)
        {
            return RelationType.my;
        }

        // Empty alliance ids never match, so two players who both lack an alliance fall through to
        // the camp check.
        if (!string.IsNullOrEmpty(allianceId) && App.ProxyMgr.PlayerProxy.player.allianceId == allianceId)
        {
            return RelationType.guild;
        }

        if (App.ProxyMgr.PlayerProxy.player.campType == campType)
        {
            return RelationType.camp;
        }

        return RelationType.otherCamp;
    }
}
