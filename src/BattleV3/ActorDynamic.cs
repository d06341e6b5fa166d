/*
 * Drives the visible side of a battle unit from logical state. It turns positions into the local
 * position of the actor transform, and it bands a facing angle into one of eight orientations that
 * choose an animation clip, a mirroring of the role's x scale and a leftover z tilt. Animation
 * requests become Animator plays, but while the battle player is forwarding only the latest
 * request is stored and it is replayed from OnRestoreFromForwarding. Init must run first, because
 * every other path uses the Animator and transforms it caches. Facing derived from movement is
 * smoothed by a nested ring buffer of recent position offsets.
 */
namespace BattleV3
{
    using UnityEngine;
    using System;

    public abstract class ActorDynamic : ActorBase
    {
        private const int ANIM_LAYER_IDX = 0;
        /// <summary>
        /// Its value is π/8: SynchRotate uses odd multiples of it as the edges of eight 45-degree
        /// bands and even multiples as the band centres.
        /// </summary>
        protected const float QUARTER_PI = 0.3926991f;

        private Animator mAnimator;
        private Transform mActorTf;
        private Transform mRoleTf;
        private float mLastAniSpeedPercent;

        protected Orientation mOrient = Orientation.NORTH;
        protected float mRotateZ;
        protected float mAspect;
        /// <summary>
        /// float.MinValue means no target angle has been applied yet, so the first call of the
        /// two-position SynchRotate never returns early.
        /// </summary>
        private float mCurAngle = float.MinValue;
        /// <summary>
        /// AnimationType.count means no request is pending from a forwarding period; any other
        /// value is a deferred request, paired with mLastAniSpeedPercent.
        /// </summary>
        private AnimationType mLastAniType = AnimationType.count;

        /// <summary>
        /// Indexed by (int)AnimationType, so its order must match that enum; the flag makes Play
        /// start the clip at a random normalized time instead of at 0.
        /// </summary>
        private static AnimationConfig[] animationCfg = new AnimationConfig[]
        {
            new AnimationConfig("casual", true),
            new AnimationConfig("dead", false),
            new AnimationConfig("running", true),
            new AnimationConfig("attack", false),
            new AnimationConfig("cheer", false),
        };
        /// <summary>
        /// Indexed by (int)Orientation; entries 5, 6 and 7 repeat entries 3, 2 and 1, so the three
        /// orientations that NeedFlip mirrors reuse the clips of their counterparts.
        /// </summary>
        private static string[] animSuffixes = { "d", "ld", "l", "lt", "t", "lt", "l", "ld" };
        /// <summary>
        /// Cache of clip names shared by every actor, 5 animation types by 8 orientations, filled
        /// lazily by PlayAnimation.
        /// </summary>
        private static string[,] animNameLookupMap = new string[5, 8];
        /// <summary>
        /// The role's local Euler angles captured right after Init aligned it to the view's
        /// standard rotation; DoSetRotate adds mRotateZ to its z.
        /// </summary>
        private Vector3 mStandardRotate;
        private AspectSmoother mAspectSmoother;
        /// <summary>
        /// Records whether the x scale is currently mirrored, so ApplyFlip and ResetFlip run only
        /// when the state changes.
        /// </summary>
        private bool mIsFlip = false;

        /// <summary>
        /// Must be called before PlayAnimation, SynchRotate or SynchPos. The role takes the world
        /// rotation of the view's standard-rotation transform, and its resulting local angles
        /// become the baseline for every later rotation.
        /// </summary>
        public void Init(Transform role)
        {
            mAnimator = role.GetComponent<Animator>();
            mActorTf = base.transform;
            mRoleTf = role;
            mRoleTf.rotation = BattleViewNew.Instance.StandardRotate.rotation;
            mStandardRotate = mRoleTf.localEulerAngles;
        }

        public override void OnRestoreFromForwarding()
        {
            base.OnRestoreFromForwarding();
            // Replays the request held back during forwarding, then clears it so it plays only
            // once.
            if (mLastAniType != AnimationType.count)
            {
                this.PlayAnimation(mLastAniType, mLastAniSpeedPercent);
                mLastAniType = AnimationType.count;
            }
        }

        /// <summary>
        /// 播放动作
        /// </summary>
        public virtual void PlayAnimation(AnimationType aniType, float speedPercent = 1f)
        {
            // During forwarding nothing reaches the Animator; each call overwrites the stored
            // request, so only the last one is replayed.
            if (BattlePlayer.Instance.IsForwarding)
            {
                mLastAniType = aniType;
                mLastAniSpeedPercent = speedPercent;
                return;
            }

            // An empty slot means this type and orientation pair has not been built yet; the name
            // is composed once and cached, e.g. type 2 facing WEST gives "running_l".
            string dstAniName = animNameLookupMap[(int)aniType, (int)mOrient];
            AnimationConfig cfg = animationCfg[(int)aniType];
            if (string.IsNullOrEmpty(dstAniName))
            {
                dstAniName = cfg.animationName + "_" + animSuffixes[(int)this.mOrient];
                animNameLookupMap[(int)aniType, (int)mOrient] = dstAniName;
            }

            // A state already playing under that name on layer 0 is left running, so repeated
            // calls neither restart it nor change its speed.
            if (!mAnimator.GetCurrentAnimatorStateInfo(ANIM_LAYER_IDX).IsName(dstAniName))
            {
                float randomStart = 0f;
                if (cfg.startFromRandom)
                {
                    // The value is the normalized start time passed to Play, between 0 and 1.
                    randomStart = UnityEngine.Random.Range(0f, 1f);
                }
                // Speed is set on the whole Animator, not only on this clip.
                mAnimator.speed = speedPercent;
                mAnimator.Play(dstAniName, ANIM_LAYER_IDX, randomStart);
            }
        }

        /// <summary>
        /// 内建平滑器,不用频繁调用
        /// </summary>
        /// <param name="angle">angle为正表示从东到西顺时针,为负表示从东到西逆时针</param>
        public void SynchRotate(SpaceInfo selfPos, float angle, bool isAbsolute)
        {
            // The first call only seeds the smoother with selfPos; later calls feed it the new
            // position as a movement offset.
            if (mAspectSmoother == null)
            {
                mAspectSmoother = new AspectSmoother(selfPos);
            }
            else
            {
                mAspectSmoother.AddTrackPos(selfPos.x, selfPos.y);
            }

            // An absolute angle is used as given, and the smoother restarts from selfPos, dropping
            // old movement history; otherwise the facing follows the direction of recent movement.
            if (isAbsolute)
            {
                mAspectSmoother.Reset(selfPos);
                this.mAspect = BattleUtil.LogicAspect2ActorAspectOptimized(selfPos.x, selfPos.y, angle);
            }
            else
            {
                mAspect = BattleUtil.LogicAspect2ActorAspectOptimized(selfPos.x, selfPos.y, mAspectSmoother.GetCurrentAngle());
            }

            // Picks the 45-degree band around a multiple of π/4 that holds mAspect and keeps the
            // remainder as a tilt; e.g. 1.2 lies in [1.178, 1.963], giving NORTH and deltaAspect
            // 1.2 − 1.571 ≈ −0.371 rad, about −21.2 degrees. A value on an edge goes to the first
            // band tested.
            float deltaAspect;
            // 归一化朝向
            if (mAspect >= QUARTER_PI && mAspect <= QUARTER_PI * 3f)
            {
                deltaAspect = mAspect - QUARTER_PI * 2f;
                mOrient = Orientation.NORTHEAST;
            }
            else if (mAspect >= QUARTER_PI * 3f && mAspect <= QUARTER_PI * 5f)
            {
                deltaAspect = mAspect - QUARTER_PI * 4f;
                mOrient = Orientation.NORTH;
            }
            else if (mAspect >= QUARTER_PI * 5f && mAspect <= QUARTER_PI * 7f)
            {
                deltaAspect = mAspect - QUARTER_PI * 6f;
                mOrient = Orientation.NORTHWEST;
            }
            else if (mAspect >= QUARTER_PI * 7f && mAspect <= QUARTER_PI * 9f)
            {
                deltaAspect = mAspect - QUARTER_PI * 8f;
                mOrient = Orientation.WEST;
            }
            else if (mAspect >= QUARTER_PI * 9f && mAspect <= QUARTER_PI * 11f)
            {
                deltaAspect = mAspect - QUARTER_PI * 10f;
                mOrient = Orientation.SOUTHWEST;
            }
            else if (mAspect >= QUARTER_PI * 11f && mAspect <= QUARTER_PI * 13f)
            {
                deltaAspect = mAspect - QUARTER_PI * 12f;
                mOrient = Orientation.SOUTH;
            }
            else if (mAspect >= QUARTER_PI * 13f && mAspect <= QUARTER_PI * 15f)
            {
                deltaAspect = mAspect - QUARTER_PI * 14f;
                mOrient = Orientation.SOUTHEAST;
            }
            else
            {
                // Values below π/8 or above 15π/8, negative ones included, land here, and mAspect
                // is used unchanged as the tilt.
                deltaAspect = mAspect;
                mOrient = Orientation.EAST;
            }
            // The tilt is kept in degrees for Quaternion.Euler in DoSetRotate.
            mRotateZ = Mathf.Rad2Deg * deltaAspect;
            DoSetRotate();
        }

        public void SynchRotate(SpaceInfo selfPos, SpaceInfo targetPos)
        {
            // After PointTo, selfPos.angle is compared with the last applied angle, and changes
            // within 0.0001 are ignored; any other change is applied as absolute, which also
            // resets the smoother.
            selfPos.PointTo(targetPos);
            if (mCurAngle != float.MinValue && Math.Abs(mCurAngle - selfPos.angle) <= 0.0001f)
            {
                return;
            }
            mCurAngle = selfPos.angle;

            this.SynchRotate(selfPos, mCurAngle, true);
        }

        protected void DoSetRotate()
        {
            // Mirroring follows mOrient: leaving the mirrored orientations restores a positive x
            // scale, and entering them makes it negative.
            if (mIsFlip && !NeedFlip())
            {
                mIsFlip = false;
                ResetFlip();
            }

            if (!mIsFlip && NeedFlip())
            {
                mIsFlip = true;
                ApplyFlip();
            }

            // The transform is written and OnRotateChange raised only when the target z differs
            // from the current local z by more than 0.0001 degrees.
            var rr = mStandardRotate.z + mRotateZ;
            var oldr = mRoleTf.localRotation.eulerAngles.z;
            if (Math.Abs(rr - oldr) > 0.0001f)
            {
                mRoleTf.localRotation = Quaternion.Euler(mStandardRotate.x, mStandardRotate.y, mStandardRotate.z + mRotateZ);
                OnRotateChange(this.mAspect);
            }
        }

        /// <summary>
        /// Hook for subclasses, called with mAspect in radians after the role's rotation has
        /// actually been rewritten.
        /// </summary>
        protected virtual void OnRotateChange(float aspect)
        {
        }

        private void ApplyFlip()
        {
            Vector3 curLocalScale = mRoleTf.localScale;
            // Abs gives the same result whatever sign the scale had before, so repeated calls
            // change nothing.
            curLocalScale.x = -1.0f * Mathf.Abs(curLocalScale.x);
            mRoleTf.localScale = curLocalScale;
        }

        private void ResetFlip()
        {
            Vector3 curLocalScale = mRoleTf.localScale;
            curLocalScale.x = Mathf.Abs(curLocalScale.x);
            mRoleTf.localScale = curLocalScale;
        }

        private bool NeedFlip()
        {
            // SOUTHEAST, EAST and NORTHEAST (values 5 to 7) are mirrored.
            return (int)mOrient > (int)Orientation.SOUTH;
        }

        public void SynchPos(SpaceInfo pos, float z = 0f)
        {
            // Moves the actor transform cached in Init, not the role transform that carries
            // rotation and mirroring.
            mActorTf.localPosition = BattleUtil.LogicPos2ActorPos(pos.x, pos.y, z);
        }

        protected class AnimationConfig
        {
            public string animationName;
            public bool startFromRandom;

            public AnimationConfig(string aniName, bool startFromRandom)
            {
                this.animationName = aniName;
                this.startFromRandom = startFromRandom;
            }
        }

        /// <summary>
        /// Keeps the last 20 position offsets in a ring buffer and their running sum in
        /// averageTrend.x and y, so the angle is the direction of net movement over those steps,
        /// e.g. steps (1,0) then (0,1) sum to (1,1).
        /// </summary>
        private class AspectSmoother
        {
            private const int TREND_LENGTH = 20;

            private SpaceInfo averageTrend = new SpaceInfo();
            private float lastX;
            private float lastY;
            private Vector2[] offsets = new Vector2[TREND_LENGTH];
            /// <summary>
            /// -1 before any offset, so the first AddTrackPos writes slot 0.
            /// </summary>
            private int curIndex = -1;

            public AspectSmoother(SpaceInfo initialPos)
            {
                this.Reset(initialPos);
            }

            /// <summary>
            /// Zeroed slots mean that overwriting one subtracts nothing until the ring has wrapped;
            /// until the next offset arrives, the angle is si.angle.
            /// </summary>
            public void Reset(SpaceInfo si)
            {
                curIndex = -1;
                for (int i = 0; i < offsets.Length; ++i)
                {
                    this.offsets[i].x = 0;
                    this.offsets[i].y = 0;
                }
                this.lastX = si.x;
                this.lastY = si.y;
                this.averageTrend.Reset();
                this.averageTrend.angle = si.angle;
            }

            public void AddTrackPos(float x, float y)
            {
                // Offset from the previously tracked position; once 20 offsets have been added,
                // the slot about to be overwritten holds the oldest one.
                Vector2 newOffset = new Vector2(x - this.lastX, y - this.lastY);

                curIndex = ( curIndex + 1 ) % TREND_LENGTH;

                float disX = curIndex >= 0 ? offsets[curIndex].x : 0;
                float disY = curIndex >= 0 ? offsets[curIndex].y : 0;

                this.offsets[curIndex] = newOffset;
                this.lastX = x;
                this.lastY = y;

                // Running sum: the evicted offset is dropped and the new one added, instead of
                // summing all 20 slots each time.
                averageTrend.x -= disX;
                averageTrend.y -= disY;
                averageTrend.x += newOffset.x;
                averageTrend.y += newOffset.y;

                averageTrend.angle = SpaceInfo.AngleFromOffset(averageTrend.x, averageTrend.y);
            }

            public float GetCurrentAngle()
            {
                return this.averageTrend.angle;
            }
        }

        /// <summary>
        /// Order matters: the values index animSuffixes and the columns of animNameLookupMap, and
        /// NeedFlip mirrors every value after SOUTH.
        /// </summary>
        protected enum Orientation
        {
            NORTH = 0,
            NORTHWEST,
            WEST,
            SOUTHWEST,
            SOUTH,  // 大于45度开始翻转
            SOUTHEAST,
            EAST,
            NORTHEAST
        };
    }
}
