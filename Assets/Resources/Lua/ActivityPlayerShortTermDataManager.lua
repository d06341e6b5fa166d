-- The player's short-term activities (PLAYER_SHORTERM_ACTIVITY_LIST) by ActivityType, with their records
-- (PLAYER_SHORTERM_ACTIVITY_RECORD and _RECORD_LIST: process, and which reward tiers are claimed).
ActivityPlayerShortTermDataManager = {activities = {}, records = {}}

local M = ActivityPlayerShortTermDataManager

-- PlayerShortermActivityType to ActivityType.
local KINDS = {ActivityType.SuperLuckydraw, ActivityType.SuperPve, ActivityType.Arena, ActivityType.TapResource,
  ActivityType.Treasure, ActivityType.MysteryShop, ActivityType.OnlineTime}
M.TYPES = KINDS

function M.Instance() return M end

function M:GetName(type)
  local a = self.activities[type]
  return a and a.name or ""
end

function M:Get(type) return self.activities[type] end

function M:Record(type)
  local a = self.activities[type]
  return a and self.records[a.id]
end

-- Tier pos (from 0): "done", "claim" or "todo".
function M:TierState(type, pos)
  local a, record = self.activities[type], self:Record(type)
  if record == nil then return "todo" end
  if pos < record.claimedStatus.Count and record.claimedStatus:getItem(pos) then return "done" end
  return record.process >= a.rewardInfoList:getItem(pos).param and "claim" or "todo"
end

function M:HasNotify(type)
  for pos = 0, self.activities[type].rewardInfoList.Count - 1 do
    if self:TierState(type, pos) == "claim" then return true end
  end
  return false
end

function M.Rewards(rewards)
  local text = {}
  for _, r in ipairs(LuaScreen.Items(rewards)) do text[#text + 1] = r.name .. " x" .. r.num end
  return table.concat(text, ", ")
end

-- Fills a short-term panel: name, time left, process, a row per reward tier (claimed through
-- rq_claime_player_shorterm_activity), then the lines the panel adds from its game table; its Go button does go.
function M.Fill(type, root, extra, go)
  local D, a, record = activityDataManager, M.activities[type], M:Record(type)
  LuaScreen.SetText(root, "lblName", a.name)
  LuaScreen.SetText(root, "lblTime", D.TimeLeft(a.endTime))
  LuaScreen.SetText(root, "lblProcess", "Progress: " .. (record and record.process or 0))
  local lines = {}
  for pos, tier in ipairs(LuaScreen.Items(a.rewardInfoList)) do
    local state = M:TierState(type, pos - 1)
    local line = {text = tier.param .. ": " .. M.Rewards(tier.rewards) .. " (" .. state .. ")", button = "Claim"}
    if state == "claim" then line.onClick = function() LuaNet.Request("rq_claime_player_shorterm_activity", a.id, pos - 1) end end
    lines[#lines + 1] = line
  end
  for _, text in ipairs(extra) do lines[#lines + 1] = {text = text} end
  D.Rows(root, lines)
  LuaScreen.Find(root, "btnGo"):SetActive(go ~= nil)
  if go then LuaScreen.OnClick(root, "btnGo", function() go() end) end
end

LuaNet.AddHandler(218, function(message)
  M.activities = {}
  for _, a in ipairs(LuaScreen.Items(message.list)) do M.activities[KINDS[a.type]] = a end
  activityDataManager:Changed()
end)

LuaNet.AddHandler(219, function(message)
  M.records[message.record.id] = message.record
  activityDataManager:Changed()
end)

LuaNet.AddHandler(220, function(message)
  for _, record in ipairs(LuaScreen.Items(message.list)) do M.records[record.id] = record end
  activityDataManager:Changed()
end)
