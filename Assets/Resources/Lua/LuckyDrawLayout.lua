-- The lucky draw and the fortune wheel (Lua events luckyDrawShow, gotoLuckyTurnTable and the tutorial's luckyDrawFTE*).
-- The draw tab lists lucky_draw with the draws made (LUCKY_DRAW_RECORDS) and draws once, free while today's free draws
-- last; the wheel tab lists the wheels (FORTUNE_WHEEL_LIST), draws one and shows the places won
-- (FORTUNE_WHEEL_REWARDS_RESULT_LIST).
local NAME = "LuckyDrawLayout"
local PRICE_NONE, PRICE_FREE = 0, 1
local Show

LuaScreen.Keep("LUCKY_DRAW_RECORDS", 66)

-- Tells C# (the event center's HUD) whether a fortune wheel is open, on entering the city and as the wheels change.
local function WheelStatus()
  local now, open = LuaData.serverTime or os.time(), false
  for _, wheel in ipairs(LuaScreen.Items(LuaData.FORTUNE_WHEEL_LIST and LuaData.FORTUNE_WHEEL_LIST.list)) do
    open = open or (wheel.openAt <= now and now < wheel.closeAt)
  end
  LuaEventManager.PostCSEvent("uptadeFortuneWheelStatus", open)
end

LuaNet.AddHandler(209, WheelStatus) -- FORTUNE_WHEEL_LIST, after LuaNet keeps it
local firstEnterCity = LuaEvents.firstEnterCity
function LuaEvents.firstEnterCity(...)
  firstEnterCity(...)
  WheelStatus()
end

local function Record(type)
  for _, record in ipairs(LuaScreen.Items(LuaData.LUCKY_DRAW_RECORDS and LuaData.LUCKY_DRAW_RECORDS.recs)) do
    if record.type == type then return record end
  end
end

local function Draw(root, row, times)
  local record = Record(row.luckydraw_type)
  local free = times == 1 and row.free_time_day > (record and record.dayDrawTimes or 0)
  LuaNet.Request("rq_draw_lucky", row.luckydraw_type, times, free and PRICE_FREE or PRICE_NONE,
    function() Show(root, "draw") end)
end

local function Lucky(root)
  local rows = LuaScreen.Items(LuaUtils.GetGDSRows("lucky_draw"))
  LuaScreen.SetText(root, "lblInfo", "")
  LuaScreen.FillList(root, "list", rows, function(item, row)
    local record = Record(row.luckydraw_type)
    LuaScreen.SetText(item, "lblName", row.luckydraw_type)
    LuaScreen.SetText(item, "lblInfo", "draws " .. (record and record.drawTimes or 0))
    LuaScreen.SetText(item, "btn/lblBtn", "draw")
    LuaScreen.OnClick(item, "btn", function() Draw(root, row, 1) end)
  end)
  return rows
end

local function Wheel(root)
  local wheels = LuaScreen.Items(LuaData.FORTUNE_WHEEL_LIST and LuaData.FORTUNE_WHEEL_LIST.list)
  LuaScreen.FillList(root, "list", wheels, function(item, wheel)
    local free = LuaData.FORTUNE_WHEEL_FREE_TIMES
    local freeTimes = free and free.id == wheel.id and free.freeTimes or wheel.freeTimes
    LuaScreen.SetText(item, "lblName", wheel.name)
    LuaScreen.SetText(item, "lblInfo", "free " .. freeTimes .. " cost " .. wheel.costPertime)
    LuaScreen.SetText(item, "btn/lblBtn", "draw")
    LuaScreen.OnClick(item, "btn", function()
      LuaNet.Request("rq_draw_fortune_wheel", wheel.id, 1, freeTimes > 0, function()
        local places = LuaScreen.Items(LuaData.FORTUNE_WHEEL_REWARDS_RESULT_LIST.posList)
        LuaScreen.SetText(root, "lblInfo", "won " .. table.concat(places, ","))
        Wheel(root)
      end)
    end)
  end)
end

Show = function(root, tab)
  LuaScreen.SetText(root, "lblTitle", tab)
  if tab == "draw" then Lucky(root) else Wheel(root) end
end

local function Open(tab)
  local root = LuaScreen.Open(NAME)
  LuaScreen.OnClick(root, "btnDraw", function() Show(root, "draw") end)
  LuaScreen.OnClick(root, "btnWheel", function() Show(root, "wheel") end)
  -- The tutorials' lucky draw starts from the draw tab (FTEStepLuckyDraw, FTETriggerLuckydraw).
  FTEMask.AddTrigger("LuckyDraw_OpenSuperDraw", LuaScreen.Find(root, "btnDraw"), 0, {x = 0, y = 0, z = 0}, {x = 0, y = 0, z = 0})
  Show(root, tab)
  return root
end

-- The tutorial's taps: the super draw's button (once), its row (ten times) and the close button.
local function AddTriggers(root)
  local zero = {x = 0, y = 0, z = 0}
  for i, row in ipairs(Lucky(root)) do
    if row.luckydraw_type == "superluckydraw" then
      FTEMask.AddTrigger("LuckyDraw_DrawFree", LuaScreen.Find(root, "list/item" .. i .. "/btn"), 0, zero, zero)
      FTEMask.AddTrigger("LuckyDraw_DrawTenTimes", LuaScreen.Find(root, "list/item" .. i), 0, zero, zero)
    end
  end
  FTEMask.AddTrigger("LuckyDraw_Back", LuaScreen.Find(root, "btnClose"), 0, zero, zero)
end

-- luckyDrawShow(false) closes the screen.
LuaEvents.luckyDrawShow = function(show)
  if show == false then LuaScreen.Open(NAME):SetActive(false) else Open("draw") end
end
LuaEvents.gotoLuckyTurnTable = function() Open("wheel") end
LuaScreen.layouts[NAME] = function() Open("draw") end

-- The tutorial (FTEStepLuckyDraw, FTETriggerLuckydraw) opens the draw tab and draws the super draw once or ten times.
-- Played offline, no server answers the draw: its records come as the server's LUCKY_DRAW_RECORDS would bring them.
local function TutorialDraw(times)
  local root = Open("draw")
  for _, row in ipairs(Lucky(root)) do
    if row.luckydraw_type == "superluckydraw" then
      Draw(root, row, times)
      OnProtobufCallBack(66, LuaUtils.EncodeRequest("RpLuckDrawRecords",
        {recs = {{type = row.luckydraw_type, dayDrawTimes = times, drawTimes = times}}}))
    end
  end
end

LuaEvents.luckyDrawFTE = function() AddTriggers(Open("draw")) end
LuaEvents.luckyDrawFTEDraw = function() TutorialDraw(1) end
LuaEvents.luckyDrawFTEDrawTen = function() TutorialDraw(10) end
