-- Claims the daily activity reward rewardId: RqClaimActivityQuest as H_PUT_CLAIM_ACTIVITY_QUEST; the points and
-- claimed rewards come back as ACTIVITY_QUESTS.
local H_PUT_CLAIM_ACTIVITY_QUEST = 3115

return {
  Send = function(rewardId, onSuccess, onFail)
    return LuaNet.Send(H_PUT_CLAIM_ACTIVITY_QUEST, "RqClaimActivityQuest", {rewardId = rewardId}, onSuccess, onFail)
  end,
}
