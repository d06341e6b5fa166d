-- The event center (Lua event eventcenter): the events it leads to, each opening its Lua screen or, through
-- LuaEventManager, its C# screen.
local NAME = "EventCenterLayout"
local EVENTS = {
  {"fortune wheel", function() OnLuaEvent("gotoLuckyTurnTable") end},
  {"lucky draw", function() OnLuaEvent("luckyDrawShow", true) end},
  {"daily activity", function() OnLuaEvent("dailyActivity", "active") end},
  {"campaign", function() OnLuaEvent("showGameLevelLayout") end},
  {"tournament", function() LuaEventManager.PostCSEvent("openTournamentView") end},
}

local function Open()
  local root = LuaScreen.Open(NAME)
  LuaScreen.SetText(root, "lblTitle", "Event center")
  LuaScreen.FillList(root, "list", EVENTS, function(item, event)
    LuaScreen.SetText(item, "lblName", event[1])
    LuaScreen.SetText(item, "btn/lblBtn", "go")
    LuaScreen.OnClick(item, "btn", function()
      root:SetActive(false)
      event[2]()
    end)
  end)
end

LuaEvents.eventcenter = Open
LuaScreen.layouts[NAME] = Open
