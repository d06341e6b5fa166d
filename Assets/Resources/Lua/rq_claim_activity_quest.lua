-- The daily activity: List asks for ACTIVITY_QUESTS (RqData as H_GET_ACTIVITY_QUEST_LIST); Send claims the reward
-- rewardId (RqClaimActivityQuest as H_PUT_CLAIM_ACTIVITY_QUEST), the points and claimed rewards coming back the same way.
local H_PUT_CLAIM_ACTIVITY_QUEST, H_GET_ACTIVITY_QUEST_LIST = 3115, 3116

return {
  List = function(onSuccess)
    return LuaScreen.SendEmpty(H_GET_ACTIVITY_QUEST_LIST, onSuccess)
  end,
  Send = function(rewardId, onSuccess, onFail)
    return LuaNet.Send(H_PUT_CLAIM_ACTIVITY_QUEST, "RqClaimActivityQuest", {rewardId = rewardId}, onSuccess, onFail)
  end,
}
