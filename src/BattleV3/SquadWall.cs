/*
 * Runs a wall squad made of one UnitWall at the squad's position, with its life taken from
 * attributes. On entering Dead it posts DefenceWallCollapsed after the base class has killed and
 * removed the unit. AllEnemySquads asks the manager for squads by faction.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleV3
{
    public class SquadWall : SquadBase
	{
		protected float mHp;
		protected float mMaxHp;

        public SquadWall() : base()
		{
		}

		public override void Init(FighterData data, FighterInfo info)
		{
            mMaxHp = mHp = info.Attr.Get(FighterAttrType.Life);
			base.Init(data, info);

            UnitWall unit = new UnitWall();
            // GetUnitIdByIndex(1) gives the unit id Id·1000+2.
            unit.Init(this, new UnitConfigData(), new UnitAttributesData(), Position, GetUnitIdByIndex(1));
            unit.OnInitFinish();

            mUnits.Add(unit);
		}

		public override void OnStateEnter(Instruction ins)
		{
			base.OnStateEnter(ins);
			if (CurState == FighterState.Dead)
			{
                // Posted after base.OnStateEnter has already destroyed the wall unit.
                App.EventMgr.Post(EventId.DefenceWallCollapsed, true);
			}
		}

		public override void OnAttrChange(FighterAttr attr)
		{
			base.OnAttrChange(attr);

			float hp = attr.Get(FighterAttrType.Life);
            if (mHp != hp)
            {
                this.mHp = hp;
            }
		}

		public List<SquadBase> AllEnemySquads { get { return SquadImpManager.Instance.GetEnemySquads(FactionId); } }
	}
}
