-- The daily activity (Lua event dailyActivity, "kingdom" or "active"): the kingdom tab lists the daily kingdom
-- quests (DAILY_KINGDOM_QUEST_LIST), taken, then claimed when completed, refreshes them and claims the star rewards
-- (daily_quest_stars) reached; the active tab shows the activity points (ACTIVITY_QUESTS) and claims the rewards of
-- dailyactivity_reward they reach.
local NAME = "DailyActivityLayout"
local TAKE, CLAIM = 0, 2 -- DailyKingdomQuestStatus NONE and COMPLETED
local Show

LuaScreen.Keep("DAILY_KINGDOM_QUEST_LIST", 106)
LuaScreen.Keep("ACTIVITY_QUESTS", 79)

local function Kingdom(root)
  local info = LuaData.DAILY_KINGDOM_QUEST_LIST
  if info == nil then return end
  LuaScreen.SetText(root, "lblInfo", "stars " .. info.score .. " taken " .. info.takenQty .. " free refresh " .. info.freeQty)
  LuaScreen.FillList(root, "list", LuaScreen.Items(info.quests), function(item, quest)
    LuaScreen.SetText(item, "lblName", quest.questId)
    LuaScreen.SetText(item, "lblInfo", quest.curProcess .. "/" .. quest.maxProcess)
    LuaScreen.SetText(item, "btn/lblBtn", quest.status == TAKE and "take" or quest.status == CLAIM and "claim" or "")
    LuaScreen.OnClick(item, "btn", function()
      if quest.status == TAKE or quest.status == CLAIM then
        LuaNet.Request("rq_daily_kingdom_quest_operation", quest.questId, quest.position, quest.status == CLAIM,
          function() Show(root, "kingdom") end)
      end
    end)
  end)
  local claimed = {}
  for _, name in ipairs(LuaScreen.Items(info.claimedRewards)) do claimed[name] = true end
  LuaScreen.FillList(root, "rewards", LuaScreen.Items(LuaUtils.GetGDSRows("daily_quest_stars")), function(item, reward)
    local name = reward.quest_stars_name
    local state = info.score < reward.quest_stars and "" or claimed[name] and "claimed" or "claim"
    LuaScreen.SetText(item, "lblName", name)
    LuaScreen.SetText(item, "lblInfo", reward.quest_stars .. " stars")
    LuaScreen.SetText(item, "btn/lblBtn", state)
    LuaScreen.OnClick(item, "btn", function()
      if state == "claim" then
        LuaNet.Request("rq_claim_daily_kingdom_quest_reward", name, function() Show(root, "kingdom") end)
      end
    end)
  end)
end

local function Active(root)
  local info = LuaData.ACTIVITY_QUESTS
  local score, claimed = info and info.score or 0, {}
  for _, name in ipairs(LuaScreen.Items(info and info.claimed)) do claimed[name] = true end
  LuaScreen.SetText(root, "lblInfo", "points " .. score)
  LuaScreen.FillList(root, "list", LuaScreen.Items(LuaUtils.GetGDSRows("dailyactivity_reward")), function(item, reward)
    local name, need = reward.dailyactivity_reward_name, reward.need_dailyactivity_score
    local state = claimed[name] and "claimed" or score >= need and "claim" or ""
    LuaScreen.SetText(item, "lblName", name)
    LuaScreen.SetText(item, "lblInfo", need)
    LuaScreen.SetText(item, "btn/lblBtn", state)
    LuaScreen.OnClick(item, "btn", function()
      if state == "claim" then LuaNet.Request("rq_claim_activity_quest", name, function() Show(root, "active") end) end
    end)
  end)
end

Show = function(root, tab)
  LuaScreen.SetText(root, "lblTitle", tab)
  LuaScreen.Find(root, "btnRefresh"):SetActive(tab == "kingdom")
  LuaScreen.Find(root, "rewards"):SetActive(tab == "kingdom")
  if tab == "kingdom" then
    FTETriggerCondition.StartPreparedFTE(5) -- TriggerFTE.KingdomQuest, as the C# daily activity's quest tab did
    Kingdom(root)
  else Active(root) end
end

local function Open(tab)
  local root = LuaScreen.Open(NAME)
  LuaEventManager.PostCSEvent("initTglQuestPosition", LuaScreen.Find(root, "btnKingdom"))
  LuaScreen.OnClick(root, "btnKingdom", function() Show(root, "kingdom") end)
  LuaScreen.OnClick(root, "btnActive", function() Show(root, "active") end)
  LuaScreen.OnClick(root, "btnRefresh", function()
    LuaNet.Request("rq_refresh_daily_kingdom_quest", 2, function() Show(root, "kingdom") end) -- REFRESH_TYPE_NORMAL
  end)
  Show(root, tab == "kingdom" and "kingdom" or "active")
  require("rq_claim_activity_quest").List(function() Show(root, tab == "kingdom" and "kingdom" or "active") end)
end

LuaEvents.dailyActivity = Open
LuaScreen.layouts[NAME] = Open
