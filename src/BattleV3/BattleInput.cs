/*
 * Turns a server battle record, or a fixed first-time scripted setup, into a BattleInput: start
 * time, cheer length, side names and one FighterInput per fighter. Each FighterInput pairs
 * FighterData (identity, faction, per-unit attributes) with FighterInfo (position and whole-squad
 * attributes). Create walks the attacker groups, then the defender groups, then adds the wall and
 * the towers its level allows. The troop, wall and tower builders are shared by Create and
 * CreateFTE. CreateFTE fills the same lists from constants through the FTE squad helpers.
 */
namespace BattleV3
{
  using System;
  using System.Collections.Generic;
  using proto_structs;
  using UnityEngine;

  /// <summary>
  /// Holds everything a battle replay needs before it starts. Attackers and defenders are kept in
  /// separate lists, and their order is the order the builders added them.
  /// </summary>
  public class BattleInput
  {
    /// <summary>
    /// Start time of the battle. Create copies the server record's startedAt, and CreateFTE uses
    /// the current server time.
    /// </summary>
    public ulong StartTime;

    /// <summary>
    /// Length of the opening cheer in ticks of 1/30 s. BattlePlayer leaves its Start state once
    /// this many ticks have passed.
    /// </summary>
    public long StartCheerTicks;

    public string AttackerName;

    public string DefenderName;

    public List<FighterInput> AttackerList = new List<FighterInput>();

    public List<FighterInput> DefenderList = new List<FighterInput>();

    /// <summary>
    /// Builds the input from a server Battle record. The attacker list holds only the troop groups.
    /// The defender list holds its troop groups, then the wall, then the towers, in that order.
    /// </summary>
    public static BattleInput Create(Battle battle)
    {
      BattleInput input = new BattleInput();

      // 45 ticks is 1.5 s of opening cheer in FTE mode, and 120 ticks is 4 s otherwise.
      input.StartCheerTicks = AppEnv.IsFTE ? 45 : 120;
      input.StartTime = battle.startedAt;
      BattleUtil.FormatAttackerDefenderName(battle, out input.AttackerName, out input.DefenderName);

      // attacker
      input.AttackerList.Clear();
      {
        List<UnitGroupInfo> troopList = battle.attacker.groups;
        for(int i=0; i<troopList.Count; i++)
        {
          UnitGroupInfo tmpUnit = troopList[i];
          // Null entries and groups with no units are skipped, so list indices need not match
          // group positions.
          if(tmpUnit == null || tmpUnit.unit_qty <= 0)
          {
            continue;
          }

          FighterInput fInput = new FighterInput();
          // Attacker groups count as monsters only in challenge missions, and as human in every
          // other battle type.
          bool isMonster = battle.type == BattleType.BATTLE_TYPE_CHALLENGE_MISSION;
          bool isHuman = battle.type != BattleType.BATTLE_TYPE_CHALLENGE_MISSION;
          fInput.Data = CreateTroopData(tmpUnit, true, isMonster, isHuman);
          fInput.Info = CreateTroopInfo(tmpUnit, true);

          input.AttackerList.Add(fInput);
        }
      }
      // defender
      input.DefenderList.Clear();
      {
        List<UnitGroupInfo> unitList = battle.defender.groups;
        for(int i=0; i<unitList.Count; i++)
        {
          UnitGroupInfo tmpUnit = unitList[i];
          if(tmpUnit == null || tmpUnit.unit_qty <= 0)
          {
            continue;
          }

          FighterInput fInput = new FighterInput();

          // Defender flags are worked out per unit from its unit name rather than from the battle
          // type.
          bool isPVE = BattleUtil.IsPVE(battle.type) || BattleUtil.IsAllianceBoss(battle.type) || BattleUtil.IsArenaRobot(battle.type, tmpUnit.unit_name);
          bool isMonster = BattleUtil.IsMonsterUnit(tmpUnit.unit_name);
          bool isHuman = BattleUtil.IsHumanUnit(tmpUnit.unit_name);
          fInput.Data = CreateTroopData(tmpUnit, false, isMonster, isHuman);
          fInput.Info = CreateTroopInfo(tmpUnit, false);

          input.DefenderList.Add(fInput);
        }
      }

      // wall
      if(battle.type == BattleType.BATTLE_TYPE_CHALLENGE_MISSION || battle.defender.wall_hp > 0)
      {
        uint tmpWallLV = battle.defender.wall_lvl;
        int tmpWallHp = (int)battle.defender.wall_hp;
        {
          FighterInput wallInput = new FighterInput();
          // The wall always gets ID 10000 and sits at logic position (1400, 0). Its life is the
          // defender's current wall HP.
          wallInput.Data = CreateWallData(10000, tmpWallHp);
          wallInput.Info = CreateWallInfo(1400, 0, tmpWallHp);
          input.DefenderList.Add(wallInput);
        }
        // tower
        {
          // Tower stats come from the wall-level table row. Every tower of this battle shares the
          // same values.
          GDSKit.building_wall tmpBuildingWal = GDSKit.building_wall.GetInstance((int)(tmpWallLV));
          // Buff values use a 1/10000 scale and are added to the table value. For example, a buff
          // of 5000 adds 0.5 to tower_attack.
          float atk = tmpBuildingWal.tower_attack + battle.towerBuff.increaseTowerAttack / 10000f;// tower_attack
          // The speed buff is taken away before the /1000 scaling, unlike the other buffs, which
          // are added.
          float atkSpeed = (tmpBuildingWal.tower_attack_speed - battle.towerBuff.decreaseTowerSpeed / 10000f) / 1000f;// tower_attack_speed
          float range = tmpBuildingWal.tower_range + battle.towerBuff.increaseTowerRange / 10000f;// tower_range
          float hit = tmpBuildingWal.tower_hit;// tower_hit;
          float dodge = tmpBuildingWal.tower_dodge;// tower_dodge
          float crit = tmpBuildingWal.tower_crit;// tower_crit;
          float impale = tmpBuildingWal.tower_impale;// tower_impale;

          // archer_counts is read as a bit mask over 24 tower slots, and each set bit creates one
          // tower.
          int num = (int)(tmpBuildingWal.archer_counts);
          // Bits are scanned from 23 down to 0, so towers are added in ascending ID order. For
          // example, a mask of 5 (bits 2 and 0) creates slot 2 (ID 20022) and then slot 0 (ID
          // 20024).
          for(int m=23; m>=0; --m)
          {
            int tmpIndent = (((num>>m)&1) == 0 ? 0 : 1);
            if(0 == tmpIndent)
              continue;

            FighterInput towerInput = new FighterInput();
            towerInput.Data = CreateTowerData(m, atk, atkSpeed, range, hit, dodge, crit, impale);
            towerInput.Info = CreateTowerInfo(m, atk, atkSpeed, range, hit, dodge, crit, impale);
            input.DefenderList.Add(towerInput);
          }
        }
      }

      return input;
    }

    /// <summary>
    /// Builds the whole-squad view of a troop group. The server sends its values scaled by 10000,
    /// and this divides them back out. Life is multiplied by the unit count, so it is the squad's
    /// total HP.
    /// </summary>
    public static FighterInfo CreateTroopInfo(UnitGroupInfo unit, bool isAttacker)
    {
      int INT_PERSENTAGE = 10000;

      FighterAttr attr = new FighterAttr();
      // Example: life 5000000 with unit_qty 100 gives 500 × 100 = 50000 squad HP, while
      // CreateTroopData keeps the per-unit 500.
      attr.Set(FighterAttrType.Life, (float)unit.life / INT_PERSENTAGE * (int)unit.unit_qty);
      attr.Set(FighterAttrType.Attack, (float)unit.attack / INT_PERSENTAGE);
      attr.Set(FighterAttrType.Defense, (float)unit.defense / INT_PERSENTAGE);
      // attack_speed gets one more division by 1000. For example, 14285715 / 10000 / 1000 =
      // 1.4285715, the same value the FTE squads use.
      attr.Set(FighterAttrType.AttackSpeed, (float)unit.attack_speed / INT_PERSENTAGE / 1000f);
      attr.Set(FighterAttrType.MoveSpeed, (float)unit.move_speed / INT_PERSENTAGE);
      attr.Set(FighterAttrType.Range, (float)unit.range / INT_PERSENTAGE);
      attr.Set(FighterAttrType.Hit, (float)unit.hit / INT_PERSENTAGE);
      attr.Set(FighterAttrType.Dodge, (float)unit.dodge / INT_PERSENTAGE);
      attr.Set(FighterAttrType.Crit, (float)unit.crit / INT_PERSENTAGE);
      attr.Set(FighterAttrType.Impale, (float)unit.impale / INT_PERSENTAGE);

      FighterInfo info = new FighterInfo();
      // Position comes from the group's pos slot, mapped to battlefield coordinates for the given
      // side.
      info.Position = BattleUtil.FighterID2LogicPos(unit.pos, isAttacker);
      info.Attr = attr;

      return info;
    }

    /// <summary>
    /// Builds the per-unit view of a troop group. It uses the same 10000 scaling as
    /// CreateTroopInfo, but life is not multiplied by the unit count.
    /// </summary>
    public static FighterData CreateTroopData(UnitGroupInfo unit, bool isAttacker, bool isMonster, bool isHuman)
    {
      int INT_PERSENTAGE = 10000;
      FighterAttr attr = new FighterAttr();
      attr.Set(FighterAttrType.Life, (float)unit.life / INT_PERSENTAGE);
      attr.Set(FighterAttrType.Attack, (float)unit.attack / INT_PERSENTAGE);
      attr.Set(FighterAttrType.Defense, (float)unit.defense / INT_PERSENTAGE);
      attr.Set(FighterAttrType.AttackSpeed, (float)unit.attack_speed / INT_PERSENTAGE / 1000f);
      attr.Set(FighterAttrType.MoveSpeed, (float)unit.move_speed / INT_PERSENTAGE);
      attr.Set(FighterAttrType.Range, (float)unit.range / INT_PERSENTAGE);
      attr.Set(FighterAttrType.Hit, (float)unit.hit / INT_PERSENTAGE);
      attr.Set(FighterAttrType.Dodge, (float)unit.dodge / INT_PERSENTAGE);
      attr.Set(FighterAttrType.Crit, (float)unit.crit / INT_PERSENTAGE);
      attr.Set(FighterAttrType.Impale, (float)unit.impale / INT_PERSENTAGE);

      string troopType;
      // A monster's troop type comes from its monster_stats row. Any other unit uses its unit name
      // directly.
      if(isMonster)
      {
        GDSKit.monster_stats monsterStat = GDSKit.monster_stats.GetInstance(unit.unit_name);
        troopType = monsterStat.monster_type;
      }
      else
      {
        troopType = unit.unit_name;
      }

      FighterData data = new FighterData();
      // Attacker IDs start at 1 and defender IDs at 101. For example, pos 0 is ID 1 on the
      // attacking side and ID 101 on the defending side. These ranges stay clear of the wall's
      // 10000 and the towers' 20001–20024.
      data.ID = unit.pos + (isAttacker ? 1 : 101);//
      data.PosInMarchTeam = unit.pos + 1;//
      data.Type = FighterType.Troop;
      // Faction 1 is always the attacker and faction 2 the defender. BattlePlayer picks cheer and
      // flee targets by this ID.
      data.FactionID = isAttacker ? 1 : 2;//
      data.TroopType = troopType;
      data.IsHuman = isHuman;
      data.TroopLevel = (int)unit.unit_level;
      data.TroopQuantity = (int)unit.unit_qty;//
      data.UnitAttr = attr;
      data.GeneralName = unit.hero_name;
      data.GeneralLevel = (int)unit.hero_level;
      data.GeneralEvolveTimes = unit.hero_evolve;

      return data;
    }

    /// <summary>
    /// Wall attributes hold only life and zero defense. Any other attribute is left unset.
    /// </summary>
    public static FighterInfo CreateWallInfo(float posX, float posY, float life)
    {
      FighterAttr attr = new FighterAttr();
      attr.Set(FighterAttrType.Life, life);
      attr.Set(FighterAttrType.Defense, 0);

      FighterInfo info = new FighterInfo();
      info.Position = new Vector2(posX, posY);
      info.Attr = attr;

      return info;
    }

    /// <summary>
    /// The wall is a single-unit fighter of faction 2, at march position 0, with troop type "wall".
    /// </summary>
    public static FighterData CreateWallData(int id, float life)
    {
      FighterAttr attr = new FighterAttr();
      attr.Set(FighterAttrType.Life, life);
      attr.Set(FighterAttrType.Defense, 0);

      FighterData data = new FighterData();
      data.ID = id;
      data.PosInMarchTeam = 0;
      data.UnitAttr = attr;
      data.TroopLevel = 1;
      data.TroopQuantity = 1;
      data.TroopType = "wall";
      data.Type = FighterType.Wall;
      data.FactionID = 2;

      return data;
    }

    /// <summary>
    /// Slot index maps to entry 23 − index of the tower position tables. So slot 23 uses entry 0
    /// and slot 0 uses entry 23, and index must be in 0–23.
    /// </summary>
    public static FighterInfo CreateTowerInfo(int index, float attack, float attackSpeed, float range, float hit, float dodge, float crit, float impale)
    {
      float posX = BattleConfig.TowerPosX[23 - index];
      float posY = BattleConfig.TowerPosY[23 - index];

      FighterAttr attr = new FighterAttr();
      // Towers get a fixed life of 1 and no defense value. Attack, speed and range come from the
      // caller.
      attr.Set(FighterAttrType.Life, 1);
      attr.Set(FighterAttrType.Attack, attack);
      attr.Set(FighterAttrType.AttackSpeed, attackSpeed);
      attr.Set(FighterAttrType.Range, range);
      attr.Set(FighterAttrType.Hit, hit);
      attr.Set(FighterAttrType.Dodge, dodge);
      attr.Set(FighterAttrType.Crit, crit);
      attr.Set(FighterAttrType.Impale, impale);

      FighterInfo info = new FighterInfo();
      info.Attr = attr;
      info.Position = new Vector2(posX, posY);

      return info;
    }

    public static FighterData CreateTowerData(int index, float attack, float attackSpeed, float range, float hit, float dodge, float crit, float impale)
    {
      FighterAttr attr = new FighterAttr();
      attr.Set(FighterAttrType.Life, 1);
      attr.Set(FighterAttrType.Attack, attack);
      attr.Set(FighterAttrType.AttackSpeed, attackSpeed);
      attr.Set(FighterAttrType.Range, range);
      attr.Set(FighterAttrType.Hit, hit);
      attr.Set(FighterAttrType.Dodge, dodge);
      attr.Set(FighterAttrType.Crit, crit);
      attr.Set(FighterAttrType.Impale, impale);

      // For example, index 23 gives ID 20001 and index 0 gives ID 20024. PosInMarchTeam below uses
      // the same number.
      int id = 20000 + (23 - index) + 1;

      FighterData data = new FighterData();
      data.TroopQuantity = 1;
      data.ID = id;
      data.PosInMarchTeam = 20000 + (23 - index) + 1;
      data.UnitAttr = attr;
      data.TroopType = "arrowtower";
      data.Type = FighterType.Tower;
      data.FactionID = 2;
      return data;
    }

    /// <summary>
    /// Builds the fixed first-time battle with no server data: five squads per side, then a
    /// 10,000,000-HP wall, then towers chosen by a constant bit mask.
    /// </summary>
    public static BattleInput CreateFTE()
    {
      BattleInput input = new BattleInput();
      input.AttackerName = DI18n.T("fte.attack.life");//|进攻者的三阵兵
      input.DefenderName = DI18n.T("fte.defense.life");//|守卫者的三阵兵
      input.StartCheerTicks = 45;
      input.StartTime = App.ProxyMgr.ApplicationProxy.CurrentServerTime;

      // attacker troop
      input.AttackerList.Add(CreateFTEInfantrySquad(1, true, 1100));
      // Attacker squads are created in slots 1, 2, 3, 6 and 8. Their list indices 0–4 are what the
      // general settings below rely on.
      input.AttackerList.Add(CreateFTEInfantrySquad(2, true, 1100));
      input.AttackerList.Add(CreateFTEInfantrySquad(3, true, 1100));
      input.AttackerList.Add(CreateFTEArcherSquad(6, true, 1000));
      input.AttackerList.Add(CreateFTEArcherSquad(8, true, 1000));

      // defender troop
      input.DefenderList.Add(CreateFTECavalrySquad(0, false, 1200));
      // Defender squads fill slots 0–4. They are added before the wall and towers, so DefenderList
      // indices 0–4 are these squads.
      input.DefenderList.Add(CreateFTECavalrySquad(4, false, 1200));
      input.DefenderList.Add(CreateFTEArcherSquad(1, false, 1200));
      input.DefenderList.Add(CreateFTEArcherSquad(2, false, 1200));
      input.DefenderList.Add(CreateFTEArcherSquad(3, false, 1200));

      // attacker general
      input.AttackerList[0].Data.GeneralName = "Alisdair";
      input.AttackerList[0].Data.GeneralLevel = 100;
      input.AttackerList[0].Data.GeneralEvolveTimes = 5;
      input.AttackerList[1].Data.GeneralName = "Valysca";
      input.AttackerList[1].Data.GeneralLevel = 100;
      input.AttackerList[1].Data.GeneralEvolveTimes = 5;
      input.AttackerList[2].Data.GeneralName = "Alisdair";
      input.AttackerList[2].Data.GeneralLevel = 100;
      input.AttackerList[2].Data.GeneralEvolveTimes = 5;
      input.AttackerList[3].Data.GeneralName = "Valysca";
      input.AttackerList[3].Data.GeneralLevel = 100;
      input.AttackerList[3].Data.GeneralEvolveTimes = 5;
      input.AttackerList[4].Data.GeneralName = "Alisdair";
      input.AttackerList[4].Data.GeneralLevel = 100;
      input.AttackerList[4].Data.GeneralEvolveTimes = 5;

      // defender general
      input.DefenderList[0].Data.GeneralName = "LorasTyrell";
      input.DefenderList[0].Data.GeneralLevel = 100;
      input.DefenderList[0].Data.GeneralEvolveTimes = 10;
      input.DefenderList[1].Data.GeneralName = "JonSnow";
      input.DefenderList[1].Data.GeneralLevel = 100;
      input.DefenderList[1].Data.GeneralEvolveTimes = 10;
      input.DefenderList[2].Data.GeneralName = "anil";
      input.DefenderList[2].Data.GeneralLevel = 100;
      input.DefenderList[2].Data.GeneralEvolveTimes = 10;
      input.DefenderList[3].Data.GeneralName = "RhaegarTargaryen";
      input.DefenderList[3].Data.GeneralLevel = 100;
      input.DefenderList[3].Data.GeneralEvolveTimes = 10;
      input.DefenderList[4].Data.GeneralName = "BericDondarrion";
      input.DefenderList[4].Data.GeneralLevel = 100;
      input.DefenderList[4].Data.GeneralEvolveTimes = 10;

      // wall
      FighterData wallData = CreateWallData(10000, 10000000);
      FighterInfo wallInfo = CreateWallInfo(1400, 0, 10000000);
      FighterInput wallInput = new FighterInput();
      wallInput.Data = wallData;
      wallInput.Info = wallInfo;
      input.DefenderList.Add(wallInput);

      // tower
      for(int i=23; i>=0; --i)
      {
        // The set bits of this constant pick which of the 24 tower slots are created, scanned from
        // bit 23 down as in Create.
        int num = 4178160;
        int tmpIndent = (((num>>i)&1) == 0 ? 0 : 1);
        if(0 == tmpIndent)
          continue;
        // Every FTE tower gets attack 1, attack speed 1.175, range 1500, hit 1 and no dodge, crit
        // or impale.
        FighterData data = CreateTowerData(i, 1, 1175 / 1000f, 1500, 1, 0, 0, 0);
        FighterInfo info = CreateTowerInfo(i, 1, 1175 / 1000f, 1500, 1, 0, 0, 0);
        FighterInput towerInput = new FighterInput();
        towerInput.Data = data;
        towerInput.Info = info;
        input.DefenderList.Add(towerInput);
      }
      return input;
    }

    /// <summary>
    /// The FTE squad helpers differ only in troop type and fixed per-unit stats. All of them use
    /// troop level 5 and pass the unit count through to CreateFTESquadData.
    /// </summary>
    private static FighterInput CreateFTEInfantrySquad(int id, bool isAttacker, int unitCount)
    {
      FighterAttr attr = new FighterAttr();
      attr.Set(FighterAttrType.Life, 472);
      attr.Set(FighterAttrType.Attack, 51);
      attr.Set(FighterAttrType.Defense, 35);
      attr.Set(FighterAttrType.AttackSpeed, 1.4285715f);
      attr.Set(FighterAttrType.MoveSpeed, 90);
      attr.Set(FighterAttrType.Range, 60);
      attr.Set(FighterAttrType.Hit, 1.0f);
      attr.Set(FighterAttrType.Dodge, 0);
      attr.Set(FighterAttrType.Crit, 0);
      attr.Set(FighterAttrType.Impale, 0);

      FighterInput fInput = CreateFTESquadData(id, FighterType.Troop, isAttacker, "infantry", 5, unitCount, attr);
      return fInput;
    }

    private static FighterInput CreateFTEPikemanSquad(int id, bool isAttacker, int unitCount)
    {
      FighterAttr attr = new FighterAttr();
      attr.Set(FighterAttrType.Life, 431);
      attr.Set(FighterAttrType.Attack, 58);
      attr.Set(FighterAttrType.Defense, 27);
      attr.Set(FighterAttrType.AttackSpeed, 1.4285715f);
      attr.Set(FighterAttrType.MoveSpeed, 90);
      attr.Set(FighterAttrType.Range, 60);
      attr.Set(FighterAttrType.Hit, 1.0f);
      attr.Set(FighterAttrType.Dodge, 0);
      attr.Set(FighterAttrType.Crit, 0);
      attr.Set(FighterAttrType.Impale, 0);

      FighterInput fInput = CreateFTESquadData(id, FighterType.Troop, isAttacker, "pikeman", 5, unitCount, attr);
      return fInput;
    }

    private static FighterInput CreateFTECavalrySquad(int id, bool isAttacker, int unitCount)
    {
      FighterAttr attr = new FighterAttr();
      attr.Set(FighterAttrType.Life, 359);
      attr.Set(FighterAttrType.Attack, 70);
      attr.Set(FighterAttrType.Defense, 23);
      attr.Set(FighterAttrType.AttackSpeed, 1.4285715f);
      attr.Set(FighterAttrType.MoveSpeed, 135);
      attr.Set(FighterAttrType.Range, 60);
      attr.Set(FighterAttrType.Hit, 1.0f);
      attr.Set(FighterAttrType.Dodge, 0);
      attr.Set(FighterAttrType.Crit, 0);
      attr.Set(FighterAttrType.Impale, 0);

      FighterInput fInput = CreateFTESquadData(id, FighterType.Troop, isAttacker, "cavalry", 5, unitCount, attr);
      return fInput;
    }

    /// <summary>
    /// Archers have a range of 1150, against 60 for the melee types, and the lowest move speed.
    /// </summary>
    private static FighterInput CreateFTEArcherSquad(int id, bool isAttacker, int unitCount)
    {
      FighterAttr attr = new FighterAttr();
      attr.Set(FighterAttrType.Life, 303);
      attr.Set(FighterAttrType.Attack, 56);
      attr.Set(FighterAttrType.Defense, 14);
      attr.Set(FighterAttrType.AttackSpeed, 1.4285715f);
      attr.Set(FighterAttrType.MoveSpeed, 60);
      attr.Set(FighterAttrType.Range, 1150);
      attr.Set(FighterAttrType.Hit, 1.0f);
      attr.Set(FighterAttrType.Dodge, 0);
      attr.Set(FighterAttrType.Crit, 0);
      attr.Set(FighterAttrType.Impale, 0);

      FighterInput fInput = CreateFTESquadData(id, FighterType.Troop, isAttacker, "archer", 5, unitCount, attr);
      return fInput;
    }

    /// <summary>
    /// Uses the same ID, faction and position scheme as the server-built troops. The exception is
    /// IsHuman, which is set only for the defender side.
    /// </summary>
    private static FighterInput CreateFTESquadData(int id, FighterType type, bool isAttacker, string troopType, int troopLevel, int troopQty, FighterAttr attr)
    {
      FighterData data = new FighterData();
      data.ID = id + (isAttacker ? 1 : 101);
      data.PosInMarchTeam = id+1;
      data.Type = type;
      data.FactionID = isAttacker ? 1 : 2;
      data.IsHuman = !isAttacker;
      data.TroopType = troopType;
      data.TroopLevel = troopLevel;
      data.TroopQuantity = troopQty;
      data.UnitAttr = attr;

      FighterInfo info = new FighterInfo();
      info.Position = BattleUtil.FighterID2LogicPos(id, isAttacker);
      // Info gets a clone, so scaling its life does not change the per-unit life kept in
      // Data.UnitAttr.
      info.Attr = attr.Clone();
      // Example: an infantry squad of 1100 gets 472 × 1100 = 519200 total life in Info.
      info.Attr.Set(FighterAttrType.Life, attr.Get(FighterAttrType.Life) * troopQty);

      return new FighterInput() {Data = data, Info = info };
    }
  }
}
