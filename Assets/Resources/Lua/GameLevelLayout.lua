-- The campaign levels (Lua event showGameLevelLayout): the levels of game_level, each passed, current or locked by the
-- player's current mission (PLAYER_MISSION_INFO, as GameLevelProxy keeps it); the current one opens the C# squad
-- dialog (ChallengeGameLevel).
local NAME = "GameLevelLayout"

LuaScreen.Keep("PLAYER_MISSION_INFO", 224)

local function Open()
  local root = LuaScreen.Open(NAME)
  local info = LuaData.PLAYER_MISSION_INFO or LuaData.missionInfo
  local current = info and info.currentMission or 0
  local levels = LuaScreen.Items(LuaUtils.GetGDSRows("game_level"))
  table.sort(levels, function(a, b) return a.level < b.level end)
  LuaScreen.SetText(root, "lblTitle", "Campaign")
  LuaScreen.SetText(root, "lblInfo", "current level " .. current)
  LuaScreen.FillList(root, "list", levels, function(item, row)
    local state = row.level < current and "passed" or row.level == current and "current" or "locked"
    LuaScreen.SetText(item, "lblName", "level " .. row.level)
    LuaScreen.SetText(item, "lblInfo", state)
    LuaScreen.SetText(item, "btn/lblBtn", state == "current" and "challenge" or "")
    LuaScreen.OnClick(item, "btn", function()
      if state == "current" then LuaEventManager.PostCSEvent("ChallengeGameLevel", row.level) end
    end)
  end)
end

LuaEvents.showGameLevelLayout = Open
LuaScreen.layouts[NAME] = Open
