-- The alliance gifts (Lua event showAllianceGiftsLayout): the gifts of ALLIANCE_GIFT_LIST as UPDATE_ALLIANCE_GIFT and
-- DELETE_ALLIANCE_GIFT change them, each claimed while it can be and deleted once claimed; C# hears of the newest gift
-- (uptadeLatestAllianceGift) and that the player has seen it (uptadeReadLatestAllianceGift). A gift icon's tap
-- (showAllianceGiftInfo) shows that gift's alliance_gift row.
local NAME, INFO = "AllianceGiftsLayout", "AllianceGiftInfoLayout"
local CAN_CLAIM, HAS_CLAIM = 2, 3 -- ClaimButtonStatus
local gifts = {}

local function Latest()
  local latest = 0
  for _, gift in ipairs(gifts) do latest = math.max(latest, gift.startAt) end
  return latest
end

local function Show()
  local root = LuaScreen.screens[NAME]
  if root == nil or not root.activeSelf then return end
  LuaScreen.SetText(root, "lblInfo", #gifts .. " gifts")
  LuaScreen.FillList(root, "list", gifts, function(item, gift)
    LuaScreen.SetText(item, "lblName", gift.giftName)
    LuaScreen.SetText(item, "lblInfo", "from " .. gift.from)
    LuaScreen.SetText(item, "btn/lblBtn", gift.status == CAN_CLAIM and "claim" or gift.status == HAS_CLAIM and "delete" or "")
    LuaScreen.OnClick(item, "btn", function()
      if gift.status == CAN_CLAIM or gift.status == HAS_CLAIM then
        LuaNet.Request("rq_alliance_gift", gift.giftId, gift.status == CAN_CLAIM, Show)
      end
    end)
  end)
end

local function Changed()
  LuaEventManager.PostCSEvent("uptadeLatestAllianceGift", Latest())
  Show()
end

LuaNet.AddHandler(214, function(message) gifts = LuaScreen.Items(message.lists) Changed() end) -- ALLIANCE_GIFT_LIST
LuaNet.AddHandler(215, function(message) -- UPDATE_ALLIANCE_GIFT
  local gift = message.gift
  for i, old in ipairs(gifts) do
    if old.giftId == gift.giftId then gifts[i] = gift; Changed() return end
  end
  table.insert(gifts, 1, gift)
  Changed()
end)
LuaNet.AddHandler(216, function(message) -- DELETE_ALLIANCE_GIFT
  for i, old in ipairs(gifts) do
    if old.giftId == message.giftId then table.remove(gifts, i) break end
  end
  Show()
end)

local function Open()
  local root = LuaScreen.Open(NAME)
  LuaScreen.SetText(root, "lblTitle", "Alliance gifts")
  Show()
  require("rq_alliance_gift").List(function()
    Show()
    LuaEventManager.PostCSEvent("uptadeReadLatestAllianceGift", Latest())
  end)
end

LuaEvents.showAllianceGiftsLayout = Open
LuaScreen.layouts[NAME] = Open

LuaEvents.showAllianceGiftInfo = function(param)
  local gift = param:getItem("giftConfig")
  local root = LuaScreen.Open(INFO)
  LuaScreen.SetText(root, "lblName", gift.alliance_gift_name)
  LuaScreen.SetText(root, "lblInfo", "quality " .. gift.alliance_gift_quality .. " fund " .. gift.alliance_gift_get_fund ..
    " contribution " .. gift.alliance_gift_get_contribute)
end
