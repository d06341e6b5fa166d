/*
 * Creates battle actors under one root transform and returns them to the shared object pool. Troop
 * and tower actors come from the pool when one is available; otherwise they are instantiated from
 * prefabs that are loaded once and cached by name, while a wall is built from an empty object each
 * time. Actors passed to AddDelayedDestroyActor get DoUpdate from Update until they are destroyed
 * one at a time or all together by Destroy. Recycling uses each object's name as the pool key, so
 * the troop and tower paths name their shells.
 */
namespace BattleV3
{
    using UnityEngine;
    using System.Collections.Generic;

    public class ActorManager
    {
        private Transform mBattleActorRoot = null;
        /// <summary>
        /// Loaded prefabs keyed by resource name, filled by GetActorPrefab and never cleared here.
        /// </summary>
        private Dictionary<string, GameObject> cachedPrefabs = new Dictionary<string, UnityEngine.GameObject>();

        /// <summary>
        /// Actors waiting for removal; Update ticks them each frame and DestroyBattleActors
        /// recycles them.
        /// </summary>
        private List<ActorBase> mDelayedDestroyActors = new List<ActorBase>();
        public ActorManager(Transform actorRoot)
        {
            mBattleActorRoot = actorRoot;
        }

        public void Update(float dt)
        {
            for (int i = 0; i < mDelayedDestroyActors.Count; ++i)
            {
                mDelayedDestroyActors[i].DoUpdate(dt);
            }
        }

        public void Destroy()
        {
            this.DestroyBattleActors();
        }

        public ActorTroop CreateTroopActor(string roleTypeName, bool isHuman)
        {
            string strPrefabName = BattleConfig.GetActorShellResName(roleTypeName, isHuman);
            ActorTroop troopActor = null;
            // A pooled shell may lack the ActorTroop component, so it is added when missing.
            var actor = App.GameObjectPool.WithdrawGo(strPrefabName);
            if (actor != null)
            {
                troopActor = actor.GetComponent<ActorTroop>();
                if (troopActor == null)
                {
                    troopActor = actor.AddComponent<ActorTroop>();
                }
            }
            else
            {
                GameObject go = GameObject.Instantiate(GetActorPrefab(strPrefabName)) as GameObject;
                troopActor = go.AddComponent<ActorTroop>();
            }

            // A role object is built only for a shell that has none, so a pooled troop keeps the
            // role it already carries.
            if (!troopActor.HasAddRole)
            {
                string strRolePrefab = BattleConfig.GetActorRoleResName(roleTypeName, isHuman);
                GameObject go = GameObject.Instantiate(GetActorPrefab(strRolePrefab)) as GameObject;
                // Only the first Renderer found in the role's hierarchy gets the material;
                // assigning sharedMaterial avoids creating a per-renderer material copy.
                go.GetComponentInChildren<Renderer>().sharedMaterial = BattleConfig.GetActorMat(true);

                // The shell is named after the prefab, and DoDestroyBattleActor later passes this
                // name to RecycleGo as the pool key.
                troopActor.name = GetActorPrefab(strPrefabName).name;
                troopActor.AddRole(go);
            }

            troopActor.transform.parent = mBattleActorRoot;
            // The uniform 0.4 scale is applied on every creation, pooled or new.
            troopActor.gameObject.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);

            return troopActor;
        }

        public ActorWall CreatWallActor()
        {
            ActorWall wallActor = null;
            GameObject wallGo = new GameObject("wall_actor");
            Utils.AddChildAndReset(mBattleActorRoot.gameObject, wallGo, true, true);
            wallActor = wallGo.AddComponent<ActorWall>();

            return wallActor;
        }

        public ActorTower CreatTowerActor(int index)
        {
            ActorTower towerActor = null;

            string resName = "towerman";
            var actor = App.GameObjectPool.WithdrawGo(resName);

            if (actor != null)
            {
                // A pooled tower is expected to still carry ActorTower and its role from its first
                // creation; neither is added here.
                towerActor = actor.GetComponent<ActorTower>();
            }
            else
            {
                GameObject go = GameObject.Instantiate(GetActorPrefab(resName)) as GameObject;
                // Naming the instance resName makes recycling store it under the key WithdrawGo
                // uses.
                go.name = resName;
                towerActor = go.AddComponent<ActorTower>();
                towerActor.AddRole(Utils.FindChild(go, "role").gameObject);
            }

            Utils.AddChild(mBattleActorRoot.gameObject, towerActor.gameObject, true, true);
            var tran = towerActor.transform;
            // index picks a world position from ARROW_POS_LIST, so it must lie within that list's
            // range.
            tran.position = (CityBuildingWall.ARROW_POS_LIST)[index];
            tran.localScale = CityBuildingWall.towerLocalSacle;
            tran.eulerAngles = Vector3.zero;
            return towerActor;
        }

        public void DestroyBattleActor(ActorBase actor)
        {
            // Removing the actor from the delayed list first keeps DestroyBattleActors from
            // recycling it a second time.
            mDelayedDestroyActors.Remove(actor);
            this.DoDestroyBattleActor(actor);
        }

        public void AddDelayedDestroyActor(ActorBase actor)
        {
            mDelayedDestroyActors.Add(actor);
        }

        public void DestroyBattleActors()
        {
            for (int i = 0; i < mDelayedDestroyActors.Count; ++i)
            {
                this.DoDestroyBattleActor(mDelayedDestroyActors[i]);
            }
            // Cleared after the loop, so indices stay valid while recycling.
            mDelayedDestroyActors.Clear();
        }

        private void DoDestroyBattleActor(ActorBase actor)
        {
            // CleanUp runs before the object goes back to the pool under its current name.
            actor.CleanUp();
            App.GameObjectPool.RecycleGo(actor.gameObject.name, actor.gameObject);
        }

        private UnityEngine.GameObject GetActorPrefab(string prefabName)
        {
            GameObject ret = null;
            // Load must deliver the prefab through the success callback before it returns, because
            // ret is cached right afterwards; a load error throws UnityException with its message.
            if (!this.cachedPrefabs.TryGetValue(prefabName, out ret))
            {
                App.ResMgr.Load<GameObject>(prefabName, delegate(GameObject prefab)
                {
                    ret = prefab;
                }, delegate(string err)
                {
                    throw new UnityException(err);
                });
                this.cachedPrefabs.Add(prefabName, ret);
            }
            return ret;
        }
    }
}
