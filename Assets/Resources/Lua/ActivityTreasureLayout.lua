-- The treasure activity: its reward tiers, the treasures of game table treasure; Go opens the treasure list.
local S = ActivityPlayerShortTermDataManager

return {type = ActivityType.Treasure, prefab = "ActivityTreasureLayout", Fill = function(root)
  local lines = {}
  for _, row in ipairs(activityDataManager.Table("treasure")) do
    lines[#lines + 1] = "Treasure " .. row.treasure_id .. ": digging " .. row.digging_time .. "s"
  end
  S.Fill(ActivityType.Treasure, root, lines, function() LuaEventManager.PostCSEvent("opendialog", "TreasureListDialog", nil) end)
end}
