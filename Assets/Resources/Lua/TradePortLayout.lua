-- The trade port (Lua event tradePort): the free draws left and one draw per resource from TRADE_PORT_INDEX;
-- a draw sends the resource, free while free draws are left, and shows the multiple it brought.
local NAME = "TradePortLayout"
local RESOURCES = {"food", "wood", "silver", "gold"}

LuaScreen.Keep("TRADE_PORT_INDEX", 135)
LuaScreen.Keep("TRADE_PORT_DRAW", 136)

local function Show(root)
  local index = LuaData.TRADE_PORT_INDEX
  if index == nil then return end
  LuaScreen.SetText(root, "lblInfo", "free " .. index.freeTimes .. " vip " .. index.vipTimes)
  LuaScreen.FillList(root, "list", LuaScreen.Items(index.baseValue), function(item, base)
    LuaScreen.SetText(item, "lblName", RESOURCES[base.resType])
    LuaScreen.SetText(item, "lblInfo", base.value)
    LuaScreen.SetText(item, "btn/lblBtn", index.freeTimes > 0 and "free" or "gold")
    LuaScreen.OnClick(item, "btn", function()
      LuaNet.Request("trade_port", base.resType, index.freeTimes > 0 and 0 or 1, function()
        LuaScreen.SetText(root, "lblResult", RESOURCES[base.resType] .. " x" .. LuaData.TRADE_PORT_DRAW.multiple)
        Show(root)
      end)
    end)
  end)
end

local function Open()
  local root = LuaScreen.Open(NAME)
  LuaScreen.SetText(root, "lblTitle", "Trade port")
  LuaScreen.SetText(root, "lblResult", "")
  Show(root)
  require("trade_port").Index(function() Show(root) end)
end

LuaEvents.tradePort = Open
LuaScreen.layouts[NAME] = Open
