/*
 * Defines an abstract MonoBehaviour actor whose hit, death, update, restore, destroy and clean-up
 * hooks are empty virtuals, plus two ActorDynamic subclasses. Each subclass receives a role object
 * through AddRole, passes its transform to ActorDynamic.Init, and later tints every direct child
 * sprite of that role with a colour derived from a hue. AddRole must run first, since the role
 * field stays null until then. Destroy recycles a parade actor into the shared object pool but
 * hands a tower to the squad actor manager.
 */
using UnityEngine;

namespace BattleV3
{
    public abstract class ActorBase : MonoBehaviour
    {
        protected ActorBase()
        {
            
        }

        public virtual void OnHit(EffectData.EffectType hitType, SpaceInfo hitPos, float z = 0)
        {

        }

        public virtual void Die()
        {

        }

        public virtual void DoUpdate(float dt)
        {

        }

        public virtual void OnRestoreFromForwarding()
        {

        }

        public virtual void Destroy()
        {

        }

        public virtual void CleanUp()
        {

        }
    }

    public class ActorParade : ActorDynamic
    {
        Transform role;

        public ActorParade()
        {
        }

        public void InitForParade(float HUE)
        {
            Color color = BattleUtil.GetTroopColorByHue(HUE);

            // Every direct child of the role needs a SpriteRenderer; GetComponent returns null
            // otherwise and setting its color then throws.
            for (int i = 0; i < role.childCount; ++i)
            {
                var item = role.GetChild(i).transform;
                var sr = item.GetComponent<SpriteRenderer>();
                sr.color = color;
            }

            //特效设为不可见
            var effectRoot = transform.FindChild("effect_root");
            for (int i = 0; i < effectRoot.childCount; ++i)
            {
                var item = effectRoot.GetChild(i).transform;
                item.gameObject.SetActive(false);
            }
        }

        public override void Destroy()
        {
            base.Destroy();
            // Recycles under the GameObject's current name as the pool key.
            App.GameObjectPool.RecycleGo(gameObject.name, gameObject);
        }

        public bool HasRole { get { return role != null; } }

        public void AddRole(GameObject go)
        {
            role = go.transform;
            // Unlike ActorTower.AddRole, the role is moved under role_root and its local transform
            // reset before Init.
            role.parent = this.transform.FindChild("role_root");
            role.transform.localPosition = Vector3.zero;
            role.transform.localRotation = Quaternion.identity;
            role.transform.localScale = Vector3.one;

            base.Init(role);
        }
    }

    public class ActorTower : ActorDynamic
    {
        protected Transform mRole;

        public ActorTower()
        {
        }

        public void AddRole(GameObject role)
        {
            mRole = role.transform;

            base.Init(role.transform);
        }

        public void SetTowerUnit(UnitTower unit, float HUE)
        {
            var childCount = mRole.childCount;
            var color = BattleUtil.GetTroopColorByHue(HUE);
            for (int i = 0; i < childCount; ++i)
            {
                var item = mRole.GetChild(i).transform;
                var sr = item.GetComponent<SpriteRenderer>();
                sr.color = color;
            }
        }

        public override void Destroy()
        {
            SquadImpManager.Instance.ActorMgr.DestroyBattleActor(this);
        }
    }
}
