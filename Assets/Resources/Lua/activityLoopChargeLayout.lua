-- The loop charge activity: its title, time left, the amount recharged, a row per tier (amount, rewards, state),
-- claimed through activityLoopChargeDataManager.
local M = activityLoopChargeDataManager
local STATES = {"todo", "claim", "done"}

return {type = ActivityType.LoopCharge, prefab = "activityLoopChargeLayout", Fill = function(root)
  local D, a = activityDataManager, M.current.info
  LuaScreen.SetText(root, "lblName", a.title)
  LuaScreen.SetText(root, "lblTime", D.TimeLeft(a.tEnd))
  LuaScreen.SetText(root, "lblProcess", "Recharged: " .. a.currentAmount)
  local lines = {}
  for pos, tier in ipairs(LuaScreen.Items(a.rewardsInfoList)) do
    local state = pos <= a.claimStatus.Count and STATES[a.claimStatus:getItem(pos - 1)] or "todo"
    local line = {text = tier.amount .. ": " .. ActivityPlayerShortTermDataManager.Rewards(tier.rewards) .. " (" .. state .. ")",
      button = "Claim"}
    if state == "claim" then line.onClick = function() M:Claim(pos - 1) end end
    lines[#lines + 1] = line
  end
  D.Rows(root, lines)
end}
