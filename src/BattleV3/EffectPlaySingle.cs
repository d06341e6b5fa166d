/*
 * Controls one existing animated effect object and shows it only while its animation runs. Init
 * hides the object and, if it has an AnimEventHook, routes the hook's callback through OnFinish to
 * Stop. Play activates the object and restarts the animation. mIsPlay blocks any restart until
 * Stop hides the object again.
 */
using UnityEngine;

namespace BattleV3
{
    public class EffectPlaySingle
    {
        protected Animator mAnimator;
        protected GameObject mGameObject;
        protected Transform mTransform;
        protected string mAnimName;
        /// <summary>
        /// True between Play and Stop; it makes repeated Play calls, and Stop calls while idle, do
        /// nothing.
        /// </summary>
        protected bool mIsPlay;

        public EffectPlaySingle() { }

        public void Init(Animator ani, string animationName)
        {
            mAnimator = ani;
            mGameObject = mAnimator.gameObject;
            mGameObject.SetActive(false);
            mTransform = mGameObject.transform;
            AnimEventHook anim = mAnimator.GetComponent<AnimEventHook>();
            if (null != anim)
            {
                anim.callback = OnFinish;
            }
            mAnimName = animationName;
        }

        protected void OnFinish(GameObject self)
        {
            Stop();
        }

        public void Play(SpaceInfo pos, float startTime, float z = float.MinValue)
        {
            if (!SquadImpManager.Instance.ShowBattleEffect || BattlePlayer.Instance.IsForwarding)
            {
                return;
            }

            // A play already in progress is not restarted.
            if (mIsPlay)
            {
                return;
            }

            mGameObject.SetActive(true);

            if (!pos.IsInvalid)
            {
                mTransform.localPosition = BattleUtil.LogicPos2ActorPos(pos.x, pos.y, z);
            }

            mIsPlay = true;
            // Always restarts from the beginning, on layer 0 at normalized time 0.
            mAnimator.Play(mAnimName, 0, 0f);
        }

        public void SetRotation(Quaternion qua)
        {
            mTransform.localRotation = qua;
        }

        public void Stop()
        {
            if (!mIsPlay)
            {
                return;
            }

            mGameObject.SetActive(false);
            mIsPlay = false;
        }

        public void OnDestroy()
        {

        }
    }
}
