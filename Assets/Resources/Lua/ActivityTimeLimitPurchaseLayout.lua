-- The time-limit purchase activity: the offer's title and text, a row per gift level (price, discount, bought of the
-- limit, rewards), bought through timeLimitPurchaseActivity.
local M = activityTimeLimitPurchaseDataManager

return {type = ActivityType.TimeLimitPurchase, prefab = "ActivityTimeLimitPurchaseLayout", Fill = function(root)
  local D, a = activityDataManager, M.current
  LuaScreen.SetText(root, "lblName", a.title)
  LuaScreen.SetText(root, "lblTime", D.TimeLeft(a.endTime))
  LuaScreen.SetText(root, "lblProcess", a.discribe)
  local lines = {}
  for pos, gift in ipairs(LuaScreen.Items(a.giftInfoList)) do
    local bought = M:Bought(pos - 1)
    local line = {text = "Level " .. gift.level .. ": " .. gift.price .. " gold (" .. gift.discount .. "% off), bought " ..
      bought .. "/" .. gift.limit .. ", " .. ActivityPlayerShortTermDataManager.Rewards(gift.rewards), button = "Buy"}
    if bought < gift.limit then line.onClick = function() LuaNet.Request("timeLimitPurchaseActivity", a.id, gift.level) end end
    lines[#lines + 1] = line
  end
  D.Rows(root, lines)
end}
