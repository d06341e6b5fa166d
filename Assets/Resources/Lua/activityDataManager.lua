-- The activities that Lua runs: which are open, have something to claim, start and end (told to C# through the
-- updateActivity* events, which ActivityLuaManager keeps for the activity proxies), and their panels, drawn under the
-- activity dialog's subview root when it shows one of them.
require "LuaScreen"
require "ActivityPlayerShortTermDataManager"
require "activityLoopChargeDataManager"
require "activityTimeLimitPurchaseDataManager"

activityDataManager = {panels = {}}

local M = activityDataManager
local SOURCES = {ActivityPlayerShortTermDataManager, activityLoopChargeDataManager, activityTimeLimitPurchaseDataManager}
local PANELS = {"ActivityArenaLayout", "ActivityMysteryShopLayout", "ActivityOnlineTimeLayout",
  "ActivitySuperLuckydrawLayout", "ActivitySuperPveLayout", "ActivityTapResourceLayout",
  "ActivityTimeLimitPurchaseLayout", "ActivityTreasureLayout", "activityLoopChargeLayout"}

function M.Instance() return M end

function M.Now() return App.ProxyMgr.ApplicationProxy.CurrentServerTime end

-- Checks now and then every second, so that the activities open and close on time.
function M:StartChecking()
  self:Check()
  if self.timer == nil then
    self.timer = TimerManager.Instance():RepeatCallFunc(function() M:Check() end, 1, 0, nil, nil)
  end
end

-- Each source sets, for each ActivityType it runs, open, notify, start and end; an activity it no longer has reads
-- closed.
function M:Check()
  local open, notify, startTime, endTime = {}, {}, {}, {}
  local now = M.Now()
  for _, source in ipairs(SOURCES) do
    for _, type in ipairs(source.TYPES) do
      local a = source:Get(type)
      open[type] = a ~= nil and a.startTime <= now and now < a.endTime
      notify[type] = open[type] and source:HasNotify(type)
      startTime[type] = a and a.startTime or 0
      endTime[type] = a and a.endTime or 0
    end
  end
  LuaEventManager.PostCSEvent("updateActivityOpen", open)
  LuaEventManager.PostCSEvent("updateActivityNotify", notify)
  LuaEventManager.PostCSEvent("updateActivityStartTime", startTime)
  LuaEventManager.PostCSEvent("updateActivityEndTime", endTime)
end

-- The panel of ActivityType type under parent, filled from its data (again after each change while it shows).
function M:Show(type, parent)
  local panel = self.panels[type]
  if panel == nil then return end
  self:Hide(self.type)
  self.type, self.parent = type, parent
  self.root = LuaResMananger.LoadPrefab(panel.prefab, parent)
  panel.Fill(self.root)
end

function M:Hide(type)
  if self.parent ~= nil and type == self.type then
    Utils.DestroyAllChildren(self.parent)
    self.type, self.parent, self.root = nil, nil, nil
  end
end

-- After new data: the list's flags, and the panel showing drawn again.
function M:Changed()
  self:Check()
  if self.root ~= nil then self:Show(self.type, self.parent) end
end

-- Clears the panel's Grid and adds a row (prefab ActivityLuaRow) per line; a line with onClick gets its button.
function M.Rows(root, lines)
  local grid = LuaScreen.Find(root, "Grid")
  Utils.DestroyAllChildren(grid)
  for i, line in ipairs(lines) do
    local row = LuaResMananger.LoadPrefab("ActivityLuaRow", grid)
    row.name = "Row" .. i
    LuaScreen.SetText(row, "lblText", line.text)
    local button = LuaScreen.Find(row, "btnClaim")
    button:SetActive(line.onClick ~= nil)
    if line.onClick then
      LuaScreen.SetText(button, "Label", line.button)
      UIEventListener.Get(button).onClick = function() line.onClick() end
    end
  end
end

function M.TimeLeft(endTime)
  local left = math.max(0, endTime - M.Now())
  return string.format("%dd %02d:%02d:%02d", left // 86400, left % 86400 // 3600, left % 3600 // 60, left % 60)
end

-- The rows of game table name, as a Lua list.
function M.Table(name)
  return LuaScreen.Items(LuaUtils.GetGDSRows(name))
end

function LuaEvents.activityShow(type)
  local dialog = App.GUIMgr:GetDialog(GUIDialogId.ActivityDialog)
  if dialog ~= nil then M:Show(type, dialog.dialog.transSubViewRoot.gameObject) end
end

function LuaEvents.activityHide(type) M:Hide(type) end

for _, name in ipairs(PANELS) do
  local panel = require(name)
  M.panels[panel.type] = panel
end
