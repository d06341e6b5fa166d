-- The time-limit purchase activity (TIME_LIMIT_PURCHASE_ACTIVITY_LIST): the first offer that has not ended, its gift
-- levels and how many of each the player has bought (buyTimes, by level order).
activityTimeLimitPurchaseDataManager = {TYPES = {ActivityType.TimeLimitPurchase}}

local M = activityTimeLimitPurchaseDataManager

function M.Instance() return M end

function M:Get(type) return self.current end

function M:HasNotify(type) return false end

function M:Bought(pos)
  local buyTimes = self.current.buyTimes
  return pos < buyTimes.Count and buyTimes:getItem(pos) or 0
end

LuaNet.AddHandler(213, function(message)
  M.current = nil
  for _, a in ipairs(LuaScreen.Items(message.timeLimitPurchaseActivityInfoList)) do
    if M.current == nil and a.endTime > activityDataManager.Now() then M.current = a end
  end
  activityDataManager:Changed()
end)
