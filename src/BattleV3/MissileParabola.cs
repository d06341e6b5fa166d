/*
 * Moves a missile in a straight line across the ground plane toward its target each step. It also
 * lifts the missile on a quadratic arc in z that depends only on the horizontal distance
 * travelled. Move advances by speed times dt, and once a step would reach or pass the target it
 * snaps there and calls OnHit. UpdateZ then recomputes the height and syncs the position.
 */
using System;
using System.Linq;

namespace BattleV3
{
    public class MissileParabola : MissileBase
    {
        public MissileParabola(MissileConfigData configData, SpaceInfo initPos, IEffectTarget target, SpaceInfo hitPos, float targetZ)
            : base(configData, initPos, target, hitPos, targetZ)
        {
            
        }

        public override MissileConfigData.MissileType Type
        {
            get { return MissileConfigData.MissileType.Parabola; }
        }

        protected override void Move(float dt)
        {
            var speed = mConfigData.speed * dt;
            var initPos = new UnityEngine.Vector2(mPos.x, mPos.y);
            var targetPos = new UnityEngine.Vector2(mTargetPos.x, mTargetPos.y);
            var direction = (targetPos - initPos).normalized;
            var desPos = initPos + direction * speed;

            // The dot product is zero or negative when desPos lands at or past the target. For
            // example, from (8,0) toward (10,0) with a step of 4, desPos (12,0) gives (-2,0)·(4,0)
            // = -8, so the missile lands.
            if (UnityEngine.Vector2.Dot(targetPos - desPos, desPos - initPos) <= 0)
            {
                mPos.Update(targetPos.x - initPos.x, targetPos.y - initPos.y, true);
                UpdateZ();
                OnHit();
            }
            else
            {
                mPos.Update(desPos.x - initPos.x, desPos.y - initPos.y, true);
                UpdateZ();
            }
        }

        protected void UpdateZ()
        {
            var distance = SpaceInfo.Distance(mInitPos, mTargetPos);

            var init_p = mInitZ;
            var peakDi = Math.Max(mConfigData.heightFactor, Math.Max(mInitZ, mTargetZ) / distance * 1.3f + 0.0001f);
            var max_p = 4 * distance * peakDi;

            // These coefficients make z equal mInitZ at the start, max_p at half the distance and
            // mTargetZ at the end. For example, a distance of 100 with both z at 0 gives peakDi
            // 0.25 and a midpoint height of 100.
            var a = (4 * max_p - 3 * mInitZ -  mTargetZ) / distance;
            var b = (2 * mTargetZ - 4 * max_p + 2 * mInitZ) / distance / distance;

            var dis = SpaceInfo.Distance(mInitPos, mPos);
            mZ = b * dis * dis + a * dis + init_p;

            SyncPos();
        }
    }
}
