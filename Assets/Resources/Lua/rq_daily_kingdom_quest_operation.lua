-- Takes (claim false) or claims (claim true) the daily kingdom quest at position: RqDailyKingdomQuestOperation as
-- H_TAKE_DAILY_KINGDOM_QUEST or H_CLAIM_DAILY_KINGDOM_QUEST.
local H_TAKE_DAILY_KINGDOM_QUEST, H_CLAIM_DAILY_KINGDOM_QUEST = 3307, 3308

return {
  Send = function(questId, position, claim, onSuccess, onFail)
    return LuaNet.Send(claim and H_CLAIM_DAILY_KINGDOM_QUEST or H_TAKE_DAILY_KINGDOM_QUEST, "RqDailyKingdomQuestOperation",
      {questId = questId, position = position}, onSuccess, onFail)
  end,
}
