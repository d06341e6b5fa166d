-- The loop charge activity: the recharge activities of type 1 in SUM_RECHARGE_ACTIVITY_LIST (ActivitySumRechargeProxy
-- keeps those of type 0), the first that has not ended. claimStatus per tier: 1 not reached, 2 to claim, 3 claimed.
activityLoopChargeDataManager = {TYPES = {ActivityType.LoopCharge}}

local M = activityLoopChargeDataManager
local H_PUT_CLAIM_SUMRECHARGE = 3523

function M.Instance() return M end

function M:GetName()
  return self.current and self.current.info.title or ""
end

function M:Get(type) return self.current end

function M:HasNotify(type)
  for _, status in ipairs(LuaScreen.Items(self.current.info.claimStatus)) do
    if status == 2 then return true end
  end
  return false
end

-- Claims tier pos (from 0), as ActivitySumRechargeProxy claims its own: RqClaimSumRecharge as H_PUT_CLAIM_SUMRECHARGE.
function M:Claim(pos)
  return LuaNet.Send(H_PUT_CLAIM_SUMRECHARGE, "RqClaimSumRecharge", {id = self.current.info.id, pos = pos})
end

LuaNet.AddHandler(124, function(message)
  M.current = nil
  for _, a in ipairs(LuaScreen.Items(message.sumRechargeActivityInfoList)) do
    if a.type == 1 and M.current == nil and a.tEnd > activityDataManager.Now() then
      M.current = {startTime = a.start, endTime = a.tEnd, info = a}
    end
  end
  activityDataManager:Changed()
end)
