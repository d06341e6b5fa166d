-- The super PVE activity: its reward tiers, the targets of game table super_pve_configuration; Go goes to the map.
local S = ActivityPlayerShortTermDataManager

return {type = ActivityType.SuperPve, prefab = "ActivitySuperPveLayout", Fill = function(root)
  local lines = {}
  for _, row in ipairs(activityDataManager.Table("super_pve_configuration")) do
    lines[#lines + 1] = row.pve_tile_name .. " Lv" .. row.pve_tile_level
  end
  S.Fill(ActivityType.SuperPve, root, lines, function() LuaEventManager.PostCSEvent("switchToMap") end)
end}
