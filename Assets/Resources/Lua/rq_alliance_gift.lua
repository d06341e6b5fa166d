-- The alliance gifts: List asks for ALLIANCE_GIFT_LIST (RqData as H_GET_ALLIANCE_GIFT_LIST); Send claims (claim true)
-- or deletes gift giftId (RqAllianceGiftOperation as H_CLAIM_ALLIANCE_GIFT or H_DELETE_ALLIANCE_GIFT), answered by
-- UPDATE_ALLIANCE_GIFT or DELETE_ALLIANCE_GIFT.
local H_GET_ALLIANCE_GIFT_LIST, H_CLAIM_ALLIANCE_GIFT, H_DELETE_ALLIANCE_GIFT = 3625, 3626, 3627

return {
  List = function(onSuccess)
    return LuaScreen.SendEmpty(H_GET_ALLIANCE_GIFT_LIST, onSuccess)
  end,
  Send = function(giftId, claim, onSuccess, onFail)
    return LuaNet.Send(claim and H_CLAIM_ALLIANCE_GIFT or H_DELETE_ALLIANCE_GIFT, "RqAllianceGiftOperation",
      {giftId = giftId}, onSuccess, onFail)
  end,
}
