/*
 * Classifies a rally march relative to the local player, whose player ID and alliance ID are read
 * from App.ProxyMgr.PlayerProxy on every call. The small predicates compare the march owner, its
 * member list and its PvP target with those IDs, and GetMassStatus combines them in a fixed order
 * with the march status to pick one MassStatus. The other helpers turn a job end time into
 * remaining time and a rally-centre level into a squad limit.
 */
using UnityEngine;
using System.Collections.Generic;
using proto_structs;
using GDSKit;


public static class MassUtils
{
    public static bool IsMyMarch(MarchInfo currentMarchInfo)
    {
        return currentMarchInfo.playerInfo.rpPlayerInfo.playerId == App.ProxyMgr.PlayerProxy.playerId;
    }

    public static bool MemberIsMe(MassMarchMember massMember)
    {
        return massMember.playerInfo.rpPlayerInfo.playerId == App.ProxyMgr.PlayerProxy.playerId;
    }

    //寻找自己的队伍，是否有队伍是自己的成员。
    public static bool IsMarchMember(MarchInfo currentMarchInfo)
    {
        // Linear scan of the member list, so an empty list gives false.
        List<MassMarchMember> memberList = currentMarchInfo.massMarchInfo.memberList;
        for (int i = 0; i < memberList.Count; i++)
        {
            MassMarchMember massMember = memberList[i];
            if (massMember.playerInfo.rpPlayerInfo.playerId == App.ProxyMgr.PlayerProxy.playerId)
            {
                return true;
            }
        }
        return false;
    }

    //寻找我的成员信息
    public static MassMarchMember GetMyMemberMarchInfo(MarchInfo currentMarchInfo)
    {
        // Returns null when the player is not listed. A caller that checked IsMarchMember first
        // gets a non-null result.
        List<MassMarchMember> memberList = currentMarchInfo.massMarchInfo.memberList;
        for (int i = 0; i < memberList.Count; i++)
        {
            MassMarchMember massMember = memberList[i];
            if (massMember.playerInfo.rpPlayerInfo.playerId == App.ProxyMgr.PlayerProxy.playerId)
            {
                return massMember;
            }
        }
        return null;
    }

    //参加集结的队伍，距离返回基地或者到达集结点的时间
    public static ulong GetMarchRemainingTime(JobParams jobParams)
    {
        // Both values are ulong, so the comparison keeps the subtraction from wrapping. For
        // example, endAt 1000 at time 940 gives 60, while endAt 900 gives 0.
        if (jobParams.endAt > App.ProxyMgr.ApplicationProxy.CurrentServerTime)
        {
            return jobParams.endAt - App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        }
        return 0;
    }

	public static  int  GetMassLimit(uint  massLevel){
		// Any nonzero level is cast to int and used as the key of the building_mass_center row
		// that supplies the limit.
		if(massLevel > 0) {
			building_mass_center  bmc = building_mass_center.GetInstance((int)massLevel);
			return bmc.mass_squad_quantity;
		}
		//2是没有建造集结营地的时候的默认值
		return 2;
	}
	//得到mass状态
	public  static  MassStatus  GetMassStatus(MarchInfo  currentMarchInfo){
		//1. 判断主目标是不是我发起的集结
		if(IsMyMarch(currentMarchInfo)){
			//1.1 在待集结
			if(currentMarchInfo.marchStatus == MarchStatus.MARCH_STATUS_WAIT_MASS){
				// Roles are tested in order: owner, member, target, other alliance, onlooker. The
				// first match wins, so a foreign march aimed at the local player yields Defender_*
				// and never Helper_*.
				return MassStatus.Attacker_Wait;
			}
			//1.2 在进攻途中
			if(currentMarchInfo.marchStatus == MarchStatus.MARCH_STATUS_MARCHING){
				return MassStatus.Attacker_March;
			}
			//1.3 到达战场
			if(currentMarchInfo.marchStatus == MarchStatus.MARCH_STATUS_BATTLE || currentMarchInfo.marchStatus == MarchStatus.MARCH_STATUS_WAITING){
				return MassStatus.Attacker_Battle;
			}
		}else if(IsMarchMember(currentMarchInfo)){
			//2自己是队伍的成员
			//找到自己的信息
			MassMarchMember  massMemberInfo = GetMyMemberMarchInfo(currentMarchInfo);
			//2.1 自己在行军途中
			if(massMemberInfo.marchStatus == MarchStatus.MARCH_STATUS_JOIN_MASS){
				// The member's own status is checked before the march status, so a member still
				// joining gets Member_March whatever the rally's state. The lookup cannot be null,
				// because IsMarchMember just found the same entry.
				return MassStatus.Member_March;
			}
			//2.3 自己在等待集结
			if(currentMarchInfo.marchStatus == MarchStatus.MARCH_STATUS_WAIT_MASS){
				return MassStatus.Member_Wait;
			}
			//2.4 自己在集结的途中
			if(currentMarchInfo.marchStatus == MarchStatus.MARCH_STATUS_MARCHING){
				return MassStatus.Member_MassMarch;
			}
			//2.5 自己集结的队伍战斗中
			if(currentMarchInfo.marchStatus == MarchStatus.MARCH_STATUS_BATTLE || currentMarchInfo.marchStatus == MarchStatus.MARCH_STATUS_WAITING){
				return MassStatus.Member_Battle;
			}
		}else if(IsOpponentMarchToMe(currentMarchInfo)){

			//3对方进攻玩家
			//3.1 等待集结
			if(currentMarchInfo.marchStatus == MarchStatus.MARCH_STATUS_WAIT_MASS){
				return  MassStatus.Defender_Wait;
			}
			//3.2 正在进攻的途中
			if(currentMarchInfo.marchStatus == MarchStatus.MARCH_STATUS_MARCHING){
				return  MassStatus.Defender_March;
			}
			//3.3 战场中
			if(currentMarchInfo.marchStatus == MarchStatus.MARCH_STATUS_BATTLE || currentMarchInfo.marchStatus == MarchStatus.MARCH_STATUS_WAITING){
				return  MassStatus.Defender_Battle;
			}
		}else if(IsOpponentMarch(currentMarchInfo)){
			//4别人进攻别人
			//4.1 在集结
			if(currentMarchInfo.marchStatus == MarchStatus.MARCH_STATUS_WAIT_MASS){
				return  MassStatus.Helper_Wait;
			}
			//4.2 行军
			if(currentMarchInfo.marchStatus == MarchStatus.MARCH_STATUS_MARCHING){
				return  MassStatus.Helper_March;
			}
			//4.3 战场中
			if(currentMarchInfo.marchStatus == MarchStatus.MARCH_STATUS_BATTLE || currentMarchInfo.marchStatus == MarchStatus.MARCH_STATUS_WAITING){
				return  MassStatus.Helper_Battle;
			}
		}else{
			//5 其他 : 观战
			//5.1 在集结
			if(currentMarchInfo.marchStatus == MarchStatus.MARCH_STATUS_WAIT_MASS){
				// Reached only for an own-alliance march that the player neither owns, joins nor
				// is targeted by.
				return  MassStatus.Audience_CanJoin;
			}
			//5.2 行军
			if(currentMarchInfo.marchStatus == MarchStatus.MARCH_STATUS_MARCHING){
				return  MassStatus.Audience_March;
			}
			//5.3 战场中
			if(currentMarchInfo.marchStatus == MarchStatus.MARCH_STATUS_BATTLE || currentMarchInfo.marchStatus == MarchStatus.MARCH_STATUS_WAITING){
				return  MassStatus.Audience_Battle;
			}
		}
		// Reached when no role branch matched the status. A recalled rally gives Recall for every
		// role except a member still joining, and any other unhandled status gives None.
		if(currentMarchInfo.marchStatus == MarchStatus.MARCH_STATUS_RECALL_MASS){
			return MassStatus.Recall;
		}
		return MassStatus.None;
	}

    //得到类型
    public static MassMarchType GetMassType(MarchInfo marchInfo) 
    {
        if (marchInfo.playerInfo.rpPlayerInfo.allianceId == App.ProxyMgr.PlayerProxy.player.allianceId)
            return MassMarchType.MASS_MARCH_TYPE_ATTACK;
        else
            return MassMarchType.MASS_MARCH_TYPE_DEFENSE;
    }

    public static bool IsOpponentMarch(MarchInfo marchInfo)
    {
        return marchInfo.playerInfo.rpPlayerInfo.allianceId != App.ProxyMgr.PlayerProxy.player.allianceId;
    }

    public static bool IsOpponentMarchToMe(MarchInfo marchInfo)
    {
        // Checks the target, not the owner, so this is true even for a march from the player's own
        // alliance.
        return marchInfo.pvpTargetInfo.rpPlayerInfo.playerId == App.ProxyMgr.PlayerProxy.playerId;
    }

}
