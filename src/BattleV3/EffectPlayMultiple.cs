/*
 * Pools copies of one animated effect prefab under a new child object of a given root, so several
 * copies can play at the same time. Init pre-creates the requested number of instances into a free
 * queue. Play takes one from that queue, or instantiates another when the queue is empty, then
 * activates it and starts the named animation. Each instance's AnimEventHook callback points at
 * OnFinish, which hides the object and puts its Animator back into the queue. The prefab is loaded
 * on the first instantiation.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace BattleV3
{
    public class EffectPlayMultiple
    {
        GameObject mPrefab;
        string mPrefabName;
        GameObject mEffectRoot;
        string mAnimationName;
        Vector3 mEffectScale;

        /// <summary>
        /// Animators ready to play; Init and OnFinish fill it, and GetAnimator drains it.
        /// </summary>
        private Queue<Animator> freeEffects = new Queue<Animator>();

        public EffectPlayMultiple() { }

        public void Init(GameObject root, string prefabName, string animationName, int PrepareEffectCount, Vector3 scale)
        {
            mAnimationName = animationName;
            mPrefabName = prefabName;

            // An empty container object that all instances of this pool are parented to.
            mEffectRoot = new GameObject();
            Utils.AddChildAndReset(root, mEffectRoot, false, false);

            mEffectScale = scale;

            for (int i = 0; i < PrepareEffectCount; ++i)
            {
                GameObject go = Instantiate();
                freeEffects.Enqueue(go.GetComponent<Animator>());
            }
        }

        public void Play(SpaceInfo pos, float z = float.MinValue)
        {
            // While effects are hidden or the battle is fast-forwarding, nothing is taken from the
            // pool.
            if (!SquadImpManager.Instance.ShowBattleEffect || BattlePlayer.Instance.IsForwarding)
            {
                return;
            }

            Animator ani = GetAnimator();
            ani.gameObject.SetActive(true);

            // An invalid position leaves the previous local position in place, so a reused
            // instance plays where it last played.
            if (!pos.IsInvalid)
            {
                ani.transform.localPosition = BattleUtil.LogicPos2ActorPos(pos.x, pos.y, z);
            }

            ani.Play(mAnimationName);
        }

        protected void OnFinish(GameObject self)
        {
            Animator ani = self.GetComponent<Animator>();
            self.SetActive(false);
            freeEffects.Enqueue(ani);
        }

        private void LoadPrefab()
        {
            App.ResMgr.Load<GameObject>(mPrefabName,
                (go) =>
                {
                    mPrefab = go;
                },
                (err) =>
                {
                    // A load failure throws, carrying the loader's error text.
                    throw new Exception(err);
                });
        }

        protected GameObject Instantiate()
        {
            // The prefab is loaded on first use and kept for every later instance; the
            // instantiation below reads mPrefab straight after LoadPrefab returns.
            if (null == mPrefab)
            {
                LoadPrefab();
            }

            GameObject go = GameObject.Instantiate(mPrefab) as GameObject;
            Utils.AddChild(mEffectRoot, go, false, false);

            go.transform.localScale = mEffectScale;

            AnimEventHook ah = go.GetComponent<AnimEventHook>();
            // When the animation signals its end through the hook, the instance goes back to the
            // free queue.
            ah.callback = OnFinish;

            return go;
        }

        protected Animator GetAnimator()
        {
            if (freeEffects.Count > 0)
            {
                return freeEffects.Dequeue();
            }

            return Instantiate().GetComponent<Animator>();
        }

        public void OnDestroy()
        {

        }
    }
}
