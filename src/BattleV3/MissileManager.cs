/*
 * Creates, updates and pools missiles. CreateMissile reuses a cached missile with the same missile
 * and actor type through OnUse, or builds a new one, then adds it to the live list and raises
 * hdlOnCreateMissile. Update advances every live missile, then walks the list backwards and moves
 * the ones that have hit into per-type queues. Missile visuals are spawned from the game-object
 * pool using prefabs loaded once and cached by name. DestroyAllMissile tears down both live and
 * cached missiles.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace BattleV3
{

    public class MissileManager
    {
        /// <summary>
        /// Invoked with no arguments after each missile creation, whether the missile was new or
        /// reused.
        /// </summary>
        public Action hdlOnCreateMissile;

        Transform mTransformRoot;

        /// <summary>
        /// Recycled missiles, keyed by GetCacheKey from missile type and actor type.
        /// </summary>
        Dictionary<int, Queue<MissileBase>> mCacheMissile =
            new Dictionary<int, Queue<MissileBase>>();

        /// <summary>
        /// Prefabs by name, so each one is loaded through the resource manager only once.
        /// </summary>
        Dictionary<string, GameObject> mCachePrefab =
            new Dictionary<string, GameObject>();

        /// <summary>
        /// Missiles in flight, advanced each frame by Update.
        /// </summary>
        List<MissileBase> mMissileList = new List<MissileBase>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="actorRoot">parent transform</param>
        public MissileManager(Transform actorRoot)
        {
            mTransformRoot = actorRoot;
        }

        /// <summary>
        /// Create a missile
        /// </summary>
        /// <param name="configData"></param>
        /// <param name="initPos"></param>
        /// <param name="target"></param>
        /// <param name="hitPos"></param>
        /// <returns></returns>
        public MissileBase CreateMissile(MissileConfigData configData,
            SpaceInfo initPos, IEffectTarget target, SpaceInfo hitPos, float targetZ)
        {
            MissileBase missile = GetMissileFromCache(
                configData.missileType, configData.missileActorType);

            if (null == missile)
            {
                // Parabola is the only type constructed here.
                switch (configData.missileType)
                {
                    case MissileConfigData.MissileType.Parabola:
                        missile = new MissileParabola(configData, initPos, target,
                            hitPos, targetZ);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // A pooled missile receives new config, target and positions, and its hit flag is
                // cleared.
                missile.OnUse(configData, target, initPos, hitPos, targetZ);
            }



            mMissileList.Add(missile);

            if (null != hdlOnCreateMissile)
            {
                hdlOnCreateMissile();
            }

            return missile;
        }

        public ActorMissile CreateMissileActor(string prefabName)
        {
            GameObject prefab = null;
            // TryGetValue leaves prefab null when the name is not cached yet.
            mCachePrefab.TryGetValue(prefabName, out prefab);
            // have not been loaded
            if (null == prefab)
            {
                App.ResMgr.Load<GameObject>(prefabName,
                    (go) =>
                    {
                        prefab = go;
                    },
                    (err) =>
                    {
                        throw new UnityEngine.UnityException(err);
                    });

                // The entry is added right after Load returns, so it stores whatever the success
                // callback has assigned by then.
                mCachePrefab.Add(prefabName, prefab);
            }


            ActorMissile actor = App.GameObjectPool.SpawnGo(prefab, null).
                GetComponent<ActorMissile>();

            // Activates the spawned actor and parents it under the root given to the constructor.
            actor.SetActive(true);
            actor.transform.parent = mTransformRoot;
            return actor;
        }

        public void DestroyMissileActor(string prefabName, ActorMissile missile)
        {
            App.GameObjectPool.RecycleGo(prefabName, missile.gameObject);
        }

        /// <summary>
        /// Update per frame
        /// </summary>
        /// <param name="dt"></param>
        public void Update(float dt)
        {
            for (int i = 0; i < mMissileList.Count; ++i)
            {
                mMissileList[i].Update(dt);
            }

            // Walking backwards lets RemoveAt drop entries without skipping the one that follows.
            for (int i = mMissileList.Count - 1; i >= 0; --i)
            {
                MissileBase msl = mMissileList[i];
                if (!msl.HasHit)
                {
                    continue;
                }

                // A missile that hits is moved from the live list to its type queue in the same
                // frame.
                RecycyMissile(msl);
                mMissileList.RemoveAt(i);
            }
        }

        public void Destroy()
        {
            DestroyAllMissile();
            // The prefab cache is cleared after all missiles are destroyed, so the next
            // CreateMissileActor loads the prefab again.
            mCachePrefab.Clear();
        }

        private int GetCacheKey(MissileConfigData.MissileType missileType,
            MissileConfigData.MissileActorType actorType)
        {
            // For example, missile type 1 with actor type 5 gives key 1005; keys stay distinct
            // while actor type values are below 1000.
            return (int)missileType * 1000 + (int)actorType;
        }

        protected MissileBase GetMissileFromCache(MissileConfigData.MissileType missileType,
            MissileConfigData.MissileActorType actorType)
        {
            MissileBase missile = null;

            int key = GetCacheKey(missileType, actorType);

            Queue<MissileBase> queue = GetCacheQueue(key);

            // The queue is null for a type that has never been recycled.
            if (null != queue && (queue.Count > 0))
            {
                missile = queue.Dequeue();
            }

            return missile;
        }

        protected Queue<MissileBase> GetCacheQueue(int key)
        {
            Queue<MissileBase> queue = null;
            mCacheMissile.TryGetValue(key, out queue);
            return queue;
        }

        protected void RecycyMissile(MissileBase missile)
        {
            missile.OnRecycle();

            int key = GetCacheKey(missile.Type, missile.ActorType);
            Queue<MissileBase> queue = GetCacheQueue(key);
            if (null == queue)
            {
                // A type's queue is created the first time one of its missiles is recycled.
                queue = new Queue<MissileBase>();
                mCacheMissile.Add(key, queue);
            }
            queue.Enqueue(missile);
        }

        public void DestroyAllMissile()
        {
            //Destroy living missiles
            for (int i = 0; i < mMissileList.Count; ++i)
            {
                mMissileList[i].OnDestroy();
            }
            // Live missiles are dropped only after each has returned its actor to the pool.
            mMissileList.Clear();

            //Destroy cached missiles
            var enumerator = mCacheMissile.GetEnumerator();
            while (enumerator.MoveNext())
            {
                Queue<MissileBase> queue = enumerator.Current.Value;
                while (queue.Count > 0)
                {
                    MissileBase track = queue.Dequeue();
                    track.OnDestroy();
                }
            }

            // With the cache empty, later requests construct fresh missiles.
            mCacheMissile.Clear();
        }
    }

}
