-- Draws fortune wheel id `times` times (isFree for the free draw): RqDrawFortuneWheel as H_POST_DRAW_FORTUNE_WHEEL;
-- the rewards come back as FORTUNE_WHEEL_REWARDS_RESULT_LIST.
local H_POST_DRAW_FORTUNE_WHEEL = 3620

return {
  Send = function(id, times, isFree, onSuccess, onFail)
    return LuaNet.Send(H_POST_DRAW_FORTUNE_WHEEL, "RqDrawFortuneWheel", {id = id, times = times, isFree = isFree},
      onSuccess, onFail)
  end,
}
