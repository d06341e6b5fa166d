-- Draws lucky draw `type` `times` times at price ptype (LuckDrawPrice): RqDrawLucky as H_DRAW_LUCKY; the records come
-- back as LUCKY_DRAW_RECORDS.
local H_DRAW_LUCKY = 3100

return {
  Send = function(type, times, ptype, onSuccess, onFail)
    return LuaNet.Send(H_DRAW_LUCKY, "RqDrawLucky", {type = type, times = times, ptype = ptype}, onSuccess, onFail)
  end,
}
