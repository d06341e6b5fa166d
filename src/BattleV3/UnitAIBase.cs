namespace BattleV3
{
    /// <summary>
    /// A figure's behaviour, run by UnitAttackAble once per battle tick before its skills.
    /// </summary>
    public abstract class UnitAIBase
    {
        protected UnitAttackAble mUnit;

        protected UnitAIBase(UnitAttackAble unit)
        {
            mUnit = unit;
        }

        public abstract void Update(float dt);

        /// <summary>
        /// The unit died: it decides nothing more.
        /// </summary>
        public virtual void Die()
        {
        }

        public virtual void Destroy()
        {
            mUnit = null;
        }
    }
}
