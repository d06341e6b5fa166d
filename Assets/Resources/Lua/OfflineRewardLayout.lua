-- The offline reward: the login's PLAYER_IDLE_REWARD of type R_LOGIN (GameLevelProxy gathers it at login) shows what
-- was earned offline once the city is entered; its claim (or close) hides it and tells C# (ClaimedOfflineReward), which
-- lets the login's pop-ups come. A reward with nothing in it opens no screen and tells C# at once. The buy gets the
-- offline reward once more for gold (H_POST_BUY_PLAYER_IDLE_REWARD, answered by PLAYER_IDLE_REWARD of type
-- R_BUY_OFFLINE), with the times left of BUY_OFFLINE_REWARD_TIMES (asked for by H_GET_BUY_PLAYER_IDLE_TIMES).
local NAME = "OfflineRewardLayout"
local R_LOGIN, R_BUY_OFFLINE = 1, 4 -- IdleRewardType
local H_POST_BUY_PLAYER_IDLE_REWARD, H_GET_BUY_PLAYER_IDLE_TIMES = 3633, 3634
local reward -- the login's, shown once the city is entered

local function Entries(message)
  local entries = {}
  for _, field in ipairs({{"food", "food"}, {"silver", "silver"}, {"wood", "wood"}, {"generalexp", "general exp"}}) do
    local num = message[field[1]]
    if num > 0 then entries[#entries + 1] = {name = field[2], num = num} end
  end
  for _, item in ipairs(LuaScreen.Items(message.rewards)) do entries[#entries + 1] = item end
  return entries
end

local function ShowTimes(root)
  local times = LuaData.BUY_OFFLINE_REWARD_TIMES
  LuaScreen.SetText(root, "btnBuy/lblBtn", "buy (" .. (times and times.times or 0) .. " left)")
end

local function Show(root, title, message)
  LuaScreen.SetText(root, "lblTitle", title)
  LuaScreen.FillList(root, "list", Entries(message), function(item, entry)
    LuaScreen.SetText(item, "lblName", entry.name)
    LuaScreen.SetText(item, "lblInfo", entry.num)
    LuaScreen.SetText(item, "btn/lblBtn", "")
  end)
  ShowTimes(root)
end

local function Claim()
  LuaScreen.Open(NAME):SetActive(false)
  LuaEventManager.PostCSEvent("ClaimedOfflineReward")
end

local function Open()
  local message = reward
  reward = nil
  if #Entries(message) == 0 then
    LuaEventManager.PostCSEvent("ClaimedOfflineReward")
    return
  end
  local root = LuaScreen.Open(NAME)
  LuaScreen.OnClick(root, "btnClaim", Claim)
  LuaScreen.OnClick(root, "btnClose", Claim)
  LuaScreen.SetText(root, "btnClaim/lblBtn", "claim")
  LuaScreen.OnClick(root, "btnBuy", function()
    LuaNet.Send(H_POST_BUY_PLAYER_IDLE_REWARD, "RqGatherIdleReward", {rewardType = R_BUY_OFFLINE})
  end)
  Show(root, "Offline reward", message)
  LuaScreen.SendEmpty(H_GET_BUY_PLAYER_IDLE_TIMES)
end

LuaNet.AddHandler(221, function(message) -- PLAYER_IDLE_REWARD
  if message.typ == R_LOGIN then
    reward = message
    if LuaData.firstEnterCity then Open() end
  elseif message.typ == R_BUY_OFFLINE and LuaScreen.screens[NAME] ~= nil then
    Show(LuaScreen.screens[NAME], "Offline reward bought", message)
  end
end)
LuaNet.AddHandler(223, function() -- BUY_OFFLINE_REWARD_TIMES, after LuaNet keeps it
  if LuaScreen.screens[NAME] ~= nil then ShowTimes(LuaScreen.screens[NAME]) end
end)

local firstEnterCity = LuaEvents.firstEnterCity
function LuaEvents.firstEnterCity(...)
  firstEnterCity(...)
  if reward ~= nil then Open() end
end
