-- Messages between Lua and the game server. Requests are tables that LuaUtils encodes as their proto_structs class
-- and LuaNetWorkManager sends; the responses listed in Config/LuaCareResponseConfig come to OnProtobufCallBack.

LuaNet = {handlers = {}}

-- Sends request class protoName with fields as RequestId requestId under a fresh RqData seqNum, which it returns.
function LuaNet.Send(requestId, protoName, fields, onSuccess, onFail, showMask)
  local seqNum = LuaNetWorkManager.GetRequestVOSeqNum()
  fields.rqData = {seqNum = seqNum}
  LuaNetWorkManager.SendProto(requestId, seqNum, LuaUtils.EncodeRequest(protoName, fields), showMask ~= false,
    onSuccess, onFail)
  return seqNum
end

-- Sends through the request script `name` (one of ProtoConfig.GetLuaCareRequestFileConfig()).
function LuaNet.Request(name, ...)
  return require(name).Send(...)
end

-- handler(message) runs for each response responseId, with the message decoded.
function LuaNet.AddHandler(responseId, handler)
  local list = LuaNet.handlers[responseId] or {}
  list[#list + 1] = handler
  LuaNet.handlers[responseId] = list
end

function OnProtobufCallBack(responseId, data)
  local list = LuaNet.handlers[responseId]
  if list == nil then return end
  local message = LuaUtils.DecodeResponse(responseId, data)
  for _, handler in ipairs(list) do handler(message) end
end

-- The Lua-cared responses (ResponseId values), each kept in LuaData under its name.
local CARED = {FORTUNE_WHEEL_LIST = 209, FORTUNE_WHEEL_FREE_TIMES = 210, FORTUNE_WHEEL_REWARDS_RESULT_LIST = 211,
  DRAW_FORTUNE_WHEEL_BIG_REWARDS = 212, TIME_LIMIT_PURCHASE_ACTIVITY_LIST = 213, ALLIANCE_GIFT_LIST = 214,
  UPDATE_ALLIANCE_GIFT = 215, DELETE_ALLIANCE_GIFT = 216, PLAYER_SHORTERM_ACTIVITY_LIST = 218,
  PLAYER_SHORTERM_ACTIVITY_RECORD = 219, PLAYER_SHORTERM_ACTIVITY_RECORD_LIST = 220, BUY_OFFLINE_REWARD_TIMES = 223}

for name, responseId in pairs(CARED) do
  LuaNet.AddHandler(responseId, function(message) LuaData[name] = message end)
end
