-- The trade port: Index asks for TRADE_PORT_INDEX (RqData as H_GET_TRADE_PORT_INDEX); Send draws resType, costType 0
-- free and 1 paid with gold (RqDrawTradePort as H_POST_TRADE_PORT_DRAW), answered by TRADE_PORT_DRAW.
local H_GET_TRADE_PORT_INDEX, H_POST_TRADE_PORT_DRAW = 3542, 3543

return {
  Index = function(onSuccess)
    return LuaScreen.SendEmpty(H_GET_TRADE_PORT_INDEX, onSuccess)
  end,
  Send = function(resType, costType, onSuccess, onFail)
    return LuaNet.Send(H_POST_TRADE_PORT_DRAW, "RqDrawTradePort", {resType = resType, costType = costType}, onSuccess, onFail)
  end,
}
