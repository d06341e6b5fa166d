-- The arena activity: its reward tiers, the rank rewards of game table arena_rank; Go opens the arena.
local S = ActivityPlayerShortTermDataManager

return {type = ActivityType.Arena, prefab = "ActivityArenaLayout", Fill = function(root)
  local lines = {}
  for _, row in ipairs(activityDataManager.Table("arena_rank")) do
    lines[#lines + 1] = "Rank " .. row.rank_up .. "-" .. row.rank_low .. ": " .. row.gold_reward .. " gold"
  end
  S.Fill(ActivityType.Arena, root, lines, function() LuaEventManager.PostCSEvent("opendialog", "Arena", nil) end)
end}
