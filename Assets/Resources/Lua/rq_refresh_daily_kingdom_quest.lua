-- Refreshes the daily kingdom quests (type a DailyKingdomQuestRefreshType): RqRefreshDailyKingdomQuest as
-- H_REFRESH_DAILY_KINGDOM_QUEST; the quests come back as DAILY_KINGDOM_QUEST_LIST.
local H_REFRESH_DAILY_KINGDOM_QUEST = 3306

return {
  Send = function(type, onSuccess, onFail)
    return LuaNet.Send(H_REFRESH_DAILY_KINGDOM_QUEST, "RqRefreshDailyKingdomQuest", {type = type}, onSuccess, onFail)
  end,
}
