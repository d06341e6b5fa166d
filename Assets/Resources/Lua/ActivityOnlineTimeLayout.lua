-- The online time activity: its reward tiers, the online gifts of game table online_gift.
local S = ActivityPlayerShortTermDataManager

return {type = ActivityType.OnlineTime, prefab = "ActivityOnlineTimeLayout", Fill = function(root)
  local lines = {}
  for _, row in ipairs(activityDataManager.Table("online_gift")) do
    lines[#lines + 1] = "Online " .. row.online_gift_time // 60 .. " min, level " .. row.online_gift_need_player_level .. ": gift " .. row.online_gift_id
  end
  S.Fill(ActivityType.OnlineTime, root, lines, nil)
end}
