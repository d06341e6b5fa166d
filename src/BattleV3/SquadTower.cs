using UnityEngine;

namespace BattleV3
{
    /// <summary>
    /// An arrow tower of the defender's wall (fighter ids 20001-20024, one per tower slot): a
    /// single archer that shoots at the squad its CastSkillInstruction names.
    /// </summary>
    public class SquadTower : SquadAttackAble
    {
        private const int FirstTowerId = 20001;
        private const int TowerSlotCount = 24;

        protected UnitAttributesData mUnitShareAttr = new UnitAttributesData();

        public SquadTower() : base()
        {
        }

        public override void Init(FighterData data, FighterInfo info)
        {
            base.Init(data, info);

            mUnitShareAttr.moveSpeed = 0f;
            mUnitShareAttr.atk_radius = info.Attr.Get(FighterAttrType.Range);
            mUnitShareAttr.atk_speed = info.Attr.Get(FighterAttrType.AttackSpeed);

            int towerIndex = Mathf.Clamp(data.ID - FirstTowerId, 0, TowerSlotCount - 1);
            float hue = BattleUtil.SquadHUE(1 == data.FactionID);

            UnitTower unit = new UnitTower();
            unit.Init(this, towerIndex, mUnitShareAttr, Position, GetUnitIdByIndex(0), hue);
            unit.OnInitFinish();
            mUnits.Add(unit);
        }

        public override void OnAttrChange(FighterAttr attr)
        {
            mUnitShareAttr.atk_radius = attr.Get(FighterAttrType.Range);
            mUnitShareAttr.atk_speed = attr.Get(FighterAttrType.AttackSpeed);
        }
    }
}
