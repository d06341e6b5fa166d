-- Buys the gift of level `level` of time-limit purchase activity id: RqBuyTimeLimitPurchaseGift as
-- H_BUY_TIME_LIMIT_PURCHASE_GIFT; the offer comes back as TIME_LIMIT_PURCHASE_ACTIVITY_LIST.
local H_BUY_TIME_LIMIT_PURCHASE_GIFT = 3623

return {
  Send = function(id, level, onSuccess, onFail)
    return LuaNet.Send(H_BUY_TIME_LIMIT_PURCHASE_GIFT, "RqBuyTimeLimitPurchaseGift", {id = id, level = level},
      onSuccess, onFail)
  end,
}
