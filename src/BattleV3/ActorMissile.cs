/*
 * Keeps a missile's visual object positioned and turned along its on-screen direction of travel.
 * Init captures the base rotation and parent and seeds a previous position. Each SynchPos then
 * moves the object and rotates it by the screen-space angle from the previous point to the new
 * one. CleanUp restores the base rotation and drops the references, so Init must run again before
 * further use.
 */
namespace BattleV3
{
    using UnityEngine;

    public class ActorMissile : MonoBehaviour
    {
        private MissileBase mMissile;
        private Vector3 mStandardRotate;
        private Vector3 mLastPos;
        private Transform mTransfrom;
        private Transform mTransParent;

        public void Init(MissileBase m, Vector3 scale)
        {
            mMissile = m;
            mTransfrom = transform;
            mTransfrom.localScale = scale;
            mStandardRotate = mTransfrom.localEulerAngles;
            mTransParent = mTransfrom.parent;
            SpaceInfo curPos = m.CurPos;
            SpaceInfo targetPos = m.TargetPos;
            // The seed point lies on the far side of the missile from its target, with the offset
            // passed through Limit(0.5f) and z lowered by 0.5, so the first SynchPos already has a
            // direction.
            SpaceInfo.Offset offset = new SpaceInfo.Offset(curPos.x - targetPos.x, curPos.y - targetPos.y);
            offset.Limit(0.5f);
            mLastPos = BattleUtil.LogicPos2ActorPos(curPos.x + offset.x, curPos.y + offset.y, m.CurZ - 0.5f);
        }

        public void SetActive(bool show)
        {
            this.gameObject.SetActive(show);
        }

        public void SynchPos(SpaceInfo missilePos, float z)
        {
            Vector3 actorPos = BattleUtil.LogicPos2ActorPos(missilePos.x, missilePos.y, z);
            mTransfrom.localPosition = actorPos;
            // Orientation is computed before mLastPos is overwritten, because it needs the
            // previous point.
            SyncOrientation();
            mLastPos = actorPos;
        }

        public void CleanUp()
        {
            mTransfrom.localRotation = Quaternion.Euler(mStandardRotate);
            mMissile = null;
            mTransParent = null;
        }

        private void SyncOrientation()
        {
            // mLastPos is in the parent's local space, so it is converted to world space before
            // both points are projected with the current scene camera.
            Vector3 lastWorldPos = mTransParent.TransformPoint(mLastPos);
            Vector3 cmpPos = mTransfrom.position;
            Vector3 cmpScreenPoint = SceneCameraMgr.Current.camera.WorldToScreenPoint(lastWorldPos);
            Vector3 currentScreenPoint = SceneCameraMgr.Current.camera.WorldToScreenPoint(cmpPos);
            float angle = SpaceInfo.AngleFromOffset(currentScreenPoint.x - cmpScreenPoint.x, currentScreenPoint.y - cmpScreenPoint.y);
            mTransfrom.localRotation = Quaternion.Euler(mStandardRotate.x, mStandardRotate.y, mStandardRotate.z + angle * Mathf.Rad2Deg);
        }
    }
}
