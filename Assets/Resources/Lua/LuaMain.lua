-- The entry script (LuaGameManager.InitAllManager runs it): the globals C# calls and the tables the Lua screens share.

require "LuaNet"
require "BattleServer"

-- What the Lua screens read: the tutorial's offline data, the server time, and Lua-cared responses by ResponseId name.
LuaData = {}

-- Handlers of App.EventMgr.PostLuaEvent(name, ...) by name; a name with no handler is ignored.
LuaEvents = {}

function OnLuaEvent(name, ...)
  local handler = LuaEvents[name]
  if handler ~= nil then handler(...) end
end

function LuaEvents.fakePlayer(player) LuaData.player = player end
function LuaEvents.fakeCity(city) LuaData.city = city end
function LuaEvents.fakeBuildingList(buildingList) LuaData.buildingList = buildingList end
function LuaEvents.UpdatePlayerMissionInfo(missionInfo) LuaData.missionInfo = missionInfo end
function LuaEvents.application(info) LuaData.serverTime = info:getItem("serverTime") end
function LuaEvents.firstEnterCity(first) LuaData.firstEnterCity = first end

-- The screens Lua draws.
require "LuaScreen"
require "TradePortLayout"
require "GameLevelLayout"
require "DailyActivityLayout"
require "LuckyDrawLayout"
require "AllianceGiftsLayout"
require "EventCenterLayout"
require "OfflineRewardLayout"

-- ResourceStatDialog: what an attacker takes of the unprotected amount at ratio percent (never more than all of it).
hijackFormula = {}

function hijackFormula.CalculateHijackRescource(unprotected, ratio)
  return math.floor(unprotected * math.min(ratio, 100) / 100)
end

-- The first finger as InputManager forwards it: down or not, where it went down and where it is now.
Touch = {down = false}

function HandleTouchDown(x, y)
  Touch.down, Touch.startX, Touch.startY, Touch.x, Touch.y = true, x, y, x, y
end

function HandleTouchMove(x, y)
  Touch.x, Touch.y = x, y
end

function HandleTouchUp(x, y)
  Touch.down, Touch.x, Touch.y = false, x, y
end

require "activityDataManager"
