-- Claims the daily kingdom quest star reward rewardId: RqClaimDailyKingdomQuestReward as H_CLAIM_DAILY_KINGDOM_QUEST_REWARD.
local H_CLAIM_DAILY_KINGDOM_QUEST_REWARD = 3309

return {
  Send = function(rewardId, onSuccess, onFail)
    return LuaNet.Send(H_CLAIM_DAILY_KINGDOM_QUEST_REWARD, "RqClaimDailyKingdomQuestReward", {rewardId = rewardId},
      onSuccess, onFail)
  end,
}
