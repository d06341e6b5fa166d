-- The battle behind OnStartBattleServer (BattleViewNew.CallLuaBattle): the squads fight tick by tick (30 a second)
-- and the result goes to BattlePlayerToLua.SetInstruction as the BattleV3 instructions that BattlePlayer replays.
-- The same inputs, battleId and createdAt give the same battle.

local TICKS_PER_SECOND = 30
local MAX_TICKS = 180 * TICKS_PER_SECOND -- BattleConfig.BATTLE_MAX_DURATION
local CRIT_FACTOR = 1.5
local LEAST_DAMAGE = 0.1 -- the share of an attack that gets through any defense
local ATTACKER = 0 -- BattleInputToLua.Typ; any other is the defender

-- Places as BattleConfig has them: 20 start slots (attackers 1-10, defenders 11-20) and the towers'.
local SLOT_X = {-1200, -1650, 300, 750}
local TOWER_X = {1474, 1451.587, 1524.725, 1490.857, 1453.815, 1542.571, 1472.756, 1472.756, 1524.168, 1551.428, 1453.258,
  1452.144, 1483.714, 1556.571, 1483.765, 1462.729, 1471.643, 1464.824, 1450.473, 1445.459, 1457.158, 1487.532, 1466.495,
  1479.866}
local TOWER_Y = {-326, -816.0912, 92.1237, -352.8572, -654.4824, 276, 719.1938, 719.1938, 51.721, 369.7142, -694.8849,
  -775.6892, -275.4284, 434.857, 52.2783, -8.0465, 638.3896, -1321.399, -896.8962, -1260.516, -412.0691, -1139.867,
  -1200.191, -230.5375}

-- The fighter id and start place BattleInput gives the squad at this place in the march team.
local function place(typ, pos)
  local slot = pos
  if typ ~= ATTACKER then
    if pos == 0 then return 10000, 1400, 0 end -- the wall
    if pos > 20000 then return pos, TOWER_X[pos - 20000], TOWER_Y[pos - 20000] end
    slot = pos + 10
  end
  return (typ == ATTACKER and 0 or 100) + pos, SLOT_X[(slot - 1) // 5 + 1], 940 - (slot - 1) % 5 * 470
end

-- Numbers in [0, 1) from a seed made of battleId and createdAt (a 64-bit linear congruential generator).
local function random(battleId, createdAt)
  local seed = math.tointeger(createdAt) or 0
  for i = 1, #battleId do seed = seed * 31 + battleId:byte(i) end
  return function()
    seed = seed * 6364136223846793005 + 1442695040888963407
    return (seed >> 33) / 2147483648.0
  end
end

local function units(squad)
  return math.ceil(squad.life / squad.unitLife)
end

local function distance(a, b)
  return math.sqrt((a.x - b.x) ^ 2 + (a.y - b.y) ^ 2)
end

local function nearestEnemy(squads, squad)
  local best, bestDistance
  for _, other in ipairs(squads) do
    if other.life > 0 and other.side ~= squad.side then
      local d = distance(squad, other)
      if best == nil or d < bestDistance then best, bestDistance = other, d end
    end
  end
  return best, bestDistance
end

function OnStartBattleServer(inputs, battleId, createdAt)
  local rand = random(tostring(battleId), createdAt)
  local list = List_Instruction()
  local function add(instruction, tick, squad, state, withPosition)
    instruction.Tick = tick
    instruction.SelfID = squad.id
    instruction.SelfState = state
    if withPosition then instruction.Position = {x = squad.x, y = squad.y} end
    list:Add(instruction)
    return instruction
  end

  local squads = {}
  for i = 0, inputs.Count - 1 do
    local input = inputs:getItem(i)
    local side = input.Typ == ATTACKER and ATTACKER or 1
    local id, x, y = place(input.Typ, input.PosInMarchTeam)
    squads[#squads + 1] = {id = id, side = side, x = x, y = y, qty = input.UnitQty, unitLife = input.UnitLife,
      life = input.UnitLife * input.UnitQty, attack = input.Attack, defense = input.Defense, speed = input.MoveSpeed,
      interval = math.max(1, math.floor(input.AttackSpeed * TICKS_PER_SECOND + 0.5)), range = input.Range,
      hit = input.Hit, dodge = input.Dodge, crit = input.Crit, impale = input.Impale, cooldown = 0,
      state = FighterState.Idle}
  end

  local tick, winner = 0, nil
  while winner == nil do
    for _, squad in ipairs(squads) do
      local target, d = nearestEnemy(squads, squad)
      if squad.life > 0 and target ~= nil then
        squad.cooldown = squad.cooldown - 1
        if d > squad.range and squad.speed > 0 then
          -- Walk towards the nearest enemy until it is in range (a thousandth inside, which rounding cannot undo); the
          -- replay is told again each second.
          local share = (d - squad.range) / d
          if squad.state ~= FighterState.Moving or squad.target ~= target or squad.moved + TICKS_PER_SECOND <= tick then
            local move = add(MoveInstruction(), tick, squad, FighterState.Moving, true)
            move.Destination = {x = squad.x + (target.x - squad.x) * share, y = squad.y + (target.y - squad.y) * share}
            move.TargetID = target.id
            move.Speed = squad.speed
            squad.state, squad.target, squad.moved = FighterState.Moving, target, tick
          end
          local step = math.min(squad.speed / TICKS_PER_SECOND, d - squad.range + 0.001) / d
          squad.x, squad.y = squad.x + (target.x - squad.x) * step, squad.y + (target.y - squad.y) * step
        elseif d <= squad.range and squad.attack > 0 and squad.cooldown <= 0 then
          -- Attack: a hit by hit against dodge, a crit by crit, an impale (no defense) by impale.
          local cast = add(CastSkillInstruction(), tick, squad, FighterState.CastSkill, true)
          cast.TargetID = target.id
          squad.state, squad.target, squad.cooldown = FighterState.CastSkill, target, squad.interval
          local context = SkillContext()
          context.IsHit = rand() < squad.hit - target.dodge
          context.IsCritical = context.IsHit and rand() < squad.crit
          local damage = 0
          if context.IsHit then
            local defense = rand() < squad.impale and 0 or target.defense
            damage = units(squad) * math.max(squad.attack - defense, squad.attack * LEAST_DAMAGE)
            damage = math.min(target.life, damage * (context.IsCritical and CRIT_FACTOR or 1))
          end
          context.Attr = FighterAttr()
          context.Attr:Set(FighterAttrType.Life, -damage)
          add(DamageInstruction(), tick, target, FighterState.None).TargetDeltaAttr = context
          target.life = target.life - damage
          if target.life <= 0 then
            add(DeadInstruction(), tick, target, FighterState.Dead)
            -- The towers fall with the wall (as FighterManager has it).
            for _, other in ipairs(squads) do
              if target.id == 10000 and other.id > 20000 then other.life = 0 end
            end
          end
        end
      end
    end
    local alive = {}
    for _, squad in ipairs(squads) do
      if squad.life > 0 then alive[squad.side] = true end
    end
    if not alive[ATTACKER] then winner = 1 elseif not alive[1] then winner = ATTACKER end
    tick = tick + 1
    if winner == nil and tick >= MAX_TICKS then winner = 1 end -- time is up: the attack has failed
  end

  local losses = {[ATTACKER] = 0, [1] = 0}
  for _, squad in ipairs(squads) do
    losses[squad.side] = losses[squad.side] + squad.qty - units(squad)
    if squad.life > 0 then add(IdleInstruction(), tick, squad, FighterState.Idle, true) end
  end
  BattlePlayerToLua.SetInstruction(list)
  return {winner = winner, attackerLosses = losses[ATTACKER], defenderLosses = losses[1], ticks = tick, list = list}
end
