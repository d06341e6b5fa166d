-- The super lucky draw activity: its reward tiers, the draws of game table lucky_draw; Go opens the lucky draw.
local S = ActivityPlayerShortTermDataManager

return {type = ActivityType.SuperLuckydraw, prefab = "ActivitySuperLuckydrawLayout", Fill = function(root)
  local lines = {}
  for _, row in ipairs(activityDataManager.Table("lucky_draw")) do
    lines[#lines + 1] = row.luckydraw_type .. ": " .. row.draw_time .. " draws"
  end
  S.Fill(ActivityType.SuperLuckydraw, root, lines, function() LuaEventManager.PostCSEvent("opendialog", "LuckyDraw", nil) end)
end}
