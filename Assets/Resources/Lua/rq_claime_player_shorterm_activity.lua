-- Claims reward tier pos (from 0) of short-term activity id: RqClaimPlayerShortermActivity as
-- H_CLAIM_PLAYER_SHORTERM_ACTIVITY_REWARD; the record comes back as PLAYER_SHORTERM_ACTIVITY_RECORD.
local H_CLAIM_PLAYER_SHORTERM_ACTIVITY_REWARD = 3631

return {
  Send = function(id, pos, onSuccess, onFail)
    return LuaNet.Send(H_CLAIM_PLAYER_SHORTERM_ACTIVITY_REWARD, "RqClaimPlayerShortermActivity", {id = id, pos = pos},
      onSuccess, onFail)
  end,
}
