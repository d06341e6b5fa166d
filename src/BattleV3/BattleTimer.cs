/*
 * Counts up elapsed time from zero: Update adds dt, HasReach reports whether the total has reached
 * the limit, and Reset starts the count over.
 */
namespace BattleV3
{
    public class BattleTimer
    {
        float mCurTime;
        float mMaxTime;
        public BattleTimer(float maxTime)
        {
            mMaxTime = maxTime;
            Reset();
        }

        public void Update(float dt)
        {
            mCurTime += dt;
        }

        public bool HasReach()
        {
            // The count keeps growing past the limit, so this stays true until Reset is called.
            return mCurTime >= mMaxTime;
        }

        public void Reset()
        {
            mCurTime = 0;
        }
    }
}
