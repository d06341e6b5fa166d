/*
 * Tracks the player's current challenge mission and the reward earned by the latest challenge
 * victory, both filled in by socket responses. Sending a challenge request clears any stored
 * reward. A later idle-reward response of challenge type stores the new one. Returning to the city
 * shows that reward in a toaster and then drops it. After login, outside FTE, it also asks the
 * server for the login idle reward.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using proto_structs;
using common;
using EventKit;

public class GameLevelProxy : Proxy, IEventListener
{
    /// <summary>
    /// Stays null until the first mission-info response arrives, so GetCurrectMissionLevel returns
    /// 0 before then.
    /// </summary>
    private RpMissionInfo mission_info_;
    /// <summary>
    /// Holds only challenge-type reward lists; CheckPopupChallengeMissilon consumes it and sets it
    /// back to null.
    /// </summary>
    private RpIdleRewardList idle_reward_after_victory_;
    
    public GameLevelProxy() {}

    public override void DoInit()
    {
        App.SocketMgr.AddListener(ResponseId.PLAYER_MISSION_INFO, OnPlayerMissionInfo);
        App.SocketMgr.AddListener(ResponseId.PLAYER_IDLE_REWARD, OnRpPlayerIdleReward);
        // ToasterHided is not registered here; CheckPopupChallengeMissilon registers it only while
        // an item toaster is on screen.
        App.EventMgr.Register(EventId.LoginComplete, this);
    }
    
    public override void DoDestroy()
    {
        App.SocketMgr.RmListener(ResponseId.PLAYER_IDLE_REWARD, OnRpPlayerIdleReward);
        App.SocketMgr.RmListener(ResponseId.PLAYER_MISSION_INFO, OnPlayerMissionInfo);
        App.EventMgr.Remove(EventId.LoginComplete, this);
    }

    public void OnEvent(EventId eventId, object param)
    {
        switch (eventId)
        {
            case EventId.LoginComplete:
                if ( !AppEnv.IsFTE )
                {
                    RequestCollectOfflineReward();
                }
                break;
            case EventId.ToasterHided:
                App.EventMgr.PostLuaEvent("showGameLevelLayout");
                // Unregisters after the first hide, so toasters shown later from elsewhere do not
                // post the layout event again.
                App.EventMgr.Remove(EventId.ToasterHided, this);
                break;
            default:
                break;
        }
    }

    public int GetCurrectMissionLevel()
    {
        if ( mission_info_ != null )
        {
            return mission_info_.currentMission;
        }
        else
        {
            return 0;
        }
    }

    public void CheckPopupChallengeMissilon()
    {
        if ( idle_reward_after_victory_ != null )
        {
	        // Item drops get the full attachment toaster, with resources plus one drop entry per
	        // reward. A list of only silver, food, wood and general exp gets a plain text toaster.
	        if ( idle_reward_after_victory_.rewards.Count > 0 )
	        {
	            MailRewardToaster.MailAttachmentToasterInfo info = new MailRewardToaster.MailAttachmentToasterInfo();
                info.title = DI18n.T("toaster.game_level.random_rewards");
                info.silverReward = Convert.ToInt32(idle_reward_after_victory_.silver);
                info.foodReward = Convert.ToInt32(idle_reward_after_victory_.food);
                info.woodReward = Convert.ToInt32(idle_reward_after_victory_.wood);
                info.generalExpReward = Convert.ToInt32(idle_reward_after_victory_.generalexp);
	            for (int i = 0; i < idle_reward_after_victory_.rewards.Count; ++i)
	            {
	                Reward reward = idle_reward_after_victory_.rewards[i];
	                info.dropVOs.Add(DropItemVO.CreatDropItemVO(reward, DropItemVO.DropStyle.CountBelowIcon));
	            }
	            App.GUIMgr.ShowToaster(info);
                // The layout event is held back until this toaster hides (see OnEvent).
                App.EventMgr.Register(EventId.ToasterHided, this);
	        }
	        else
	        {
		        Dictionary<string,object> vars = new Dictionary<string, object>();
		        vars.Add( "general_exp", idle_reward_after_victory_.generalexp );
		        vars.Add( "silver", idle_reward_after_victory_.silver );
		        vars.Add( "food", idle_reward_after_victory_.food );
		        vars.Add( "wood", idle_reward_after_victory_.wood );
		        App.GUIMgr.ShowTextToaster(DI18n.T("toaster.game_level.fixed_rewards", vars));
                // A text toaster needs no hide callback, so the layout event is posted right away.
                App.EventMgr.PostLuaEvent("showGameLevelLayout");
        	}
        }
        
        // Cleared even when nothing was shown, so the same reward can never pop up twice.
        idle_reward_after_victory_ = null;
    }

    public void OnEnterCityFromBattle()
    {
        // When this check returns true, the popup is skipped. The stored reward then stays until
        // the next challenge request clears it.
        if (!FTETriggerCondition.CheckForGameLevelUnlockFTE(true))
        {
            CheckPopupChallengeMissilon();
        }
        
        if (AppEnv.IsFTE)
        {
            App.EventMgr.Post(EventId.FTEGamelevelBattleEnd);
        }
    }

    public void ClearIdleRewardAfterVictory()
    {
        idle_reward_after_victory_ = null;
    }

    public void OnRpPlayerIdleReward(object param)
    {
        RpIdleRewardList reward_list = param as RpIdleRewardList;
        if (reward_list.typ == IdleRewardType.R_CHALLENGE_MISSION)
        {
            idle_reward_after_victory_ = reward_list;
        }
    }
    
    public void OnPlayerMissionInfo(object param)
    {
        mission_info_ = param as RpMissionInfo;
    }
    
    public void RequestChallengeMission(string marchTeamId, SocketMgr.SuccessCallback sc = null)
    {
        // Clears first so a reward left over from an earlier battle is never shown for this one.
        ClearIdleRewardAfterVictory();
        RqChallengeMissionBattle rq = RequestVO.Create<RqChallengeMissionBattle>();
        rq.marchTeamId = marchTeamId;
        // Relies on a mission-info response having already set mission_info_.
        rq.challengeMissionId = mission_info_.currentMission;
        App.SocketMgr.SendProto(RequestId.H_POST_CHALLENGE_NEXT_MISSION, rq.rqData.seqNum, rq, true, sc);
        App.ProxyMgr.BattleProxy.InitGeneralTempList();
    }

    public void RequestCollectOfflineReward()
    {
        RqGatherIdleReward rq = RequestVO.Create<RqGatherIdleReward>();
        // A login-type reward, so OnRpPlayerIdleReward does not store the reply for the victory
        // popup.
        rq.rewardType = IdleRewardType.R_LOGIN;
        App.SocketMgr.SendProto(RequestId.H_POST_GATHER_PLAYER_IDLE_REWARD, rq.rqData.seqNum, rq);
    }
	
}
