-- The tap resource activity: its reward tiers, the lucky multiples of game table tap_resource_weight; Go collects food.
local S = ActivityPlayerShortTermDataManager

return {type = ActivityType.TapResource, prefab = "ActivityTapResourceLayout", Fill = function(root)
  local lines = {}
  for _, row in ipairs(activityDataManager.Table("tap_resource_weight")) do
    lines[#lines + 1] = "Lucky x" .. row.lucky_times .. ": weight " .. row.lucky_weight
  end
  S.Fill(ActivityType.TapResource, root, lines, function() LuaEventManager.PostCSEvent("collectResources", "FOOD") end)
end}
