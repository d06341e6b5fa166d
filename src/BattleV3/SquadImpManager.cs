/*
 * Keeps a registry of the battle's squads and the per-battle missile, actor, layout and sound
 * managers, reachable through a static instance that each new object claims in its constructor.
 * Init must run before Update, BattleBegin or BattleStop, because it creates the managers and
 * connects missile creation to the sound manager. Each Update advances missiles and actors, and
 * advances sound only while the battle player is not forwarding. The squad collections are static
 * and shared by all instances, so Destroy clears them and also clears the instance reference.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleV3
{
    /// <summary>
    /// 小队管理
    /// </summary>
    public class SquadImpManager
    {
        public static SquadImpManager mInstance;

        public static SquadImpManager Instance
        {
            get { return mInstance; }
        }

        private bool mHasInit = false;

        protected MissileManager mMissileMgr;
        protected ActorManager mActorManager;
        protected SquadLayout mSquadLayout;
        protected SquadSoundManager mSoundMgr;
        protected int mDefenderFactionId;

        /// <summary>
        /// These are static, so registered squads outlive any one manager until Destroy runs.
        /// AddSquad and RemoveSquad keep the dictionary and the list in step.
        /// </summary>
        protected static Dictionary<int, SquadBase> mAllSquadDIc = new Dictionary<int, SquadBase>();
        protected static List<SquadBase> mAllSquadList = new List<SquadBase>();

        protected List<SquadBase> mAttackerSquads = null;

        private BattleFieldLattice mLattice = new BattleFieldLattice(40f);

        public MissileManager MissileMgr
        {
            get { return mMissileMgr; }
        }

        public ActorManager ActorMgr
        {
            get { return mActorManager; }
        }

        public SquadLayout SquadLayout
        {
            get { return mSquadLayout; }
        }

        public SquadImpManager()
        {
            mInstance = this;
        }

        public bool ShowBattleEffect { get; private set; }

        public void Init(Transform root)
        {
            // Faction 2 is the only faction GetEnemySquads accepts, and every squad from any other
            // faction counts as an attacker.
            mDefenderFactionId = 2;
            mMissileMgr = new MissileManager(root);
            mActorManager = new ActorManager(root);
            mSquadLayout = new SquadLayout();
            mSoundMgr = new SquadSoundManager();
            // Each missile this manager creates raises the sound manager's missile counter, and
            // that counter drives the arrow sounds.
            mMissileMgr.hdlOnCreateMissile += mSoundMgr.OnCreateMissile;
            mSquadLayout.Init();

            LoadSetting();

            mHasInit = true;
        }

        public void BattleBegin()
        {
            mSoundMgr.BattleBegin();
        }

        public void BattleStop()
        {
            mSoundMgr.BattleStop();
        }

        public void Update(float dt)
        {
            mMissileMgr.Update(dt);
            mActorManager.Update(dt);
            if (!BattlePlayer.Instance.IsForwarding)
            {
                // While forwarding, sound checks are skipped, but missile creations still add to
                // the counter. The first check after forwarding therefore sees all of those
                // missiles at once.
                mSoundMgr.Update(dt);
            }
        }

        public void Destroy()
        {
            // Before Init the managers are null, so calling Destroy at that point does nothing.
            if (!mHasInit) return;
            mSoundMgr.Destroy();
            mMissileMgr.Destroy();
            mActorManager.Destroy();
            if (mAttackerSquads != null)
            {
                mAttackerSquads.Clear();
            }
            mAllSquadDIc.Clear();
            mAllSquadList.Clear();
            mInstance = null;
        }

        private void LoadSetting()
        {
            // VeryLow and Low turn battle effects off and High turns them on. Any other level, or
            // a missing settings manager, leaves ShowBattleEffect at its default of false.
            if (App.GameSettingMgr != null)
            {
                int level = App.GameSettingMgr.BattleDetailLevel;
                //非常低
                if (level == (int) BattleEffectLevel.VeryLow)
                {
                    this.ShowBattleEffect = false;
                }
                //低
                else if (level == (int) BattleEffectLevel.Low)
                {
                    this.ShowBattleEffect = false;
                }
                //高
                else if (level == (int) BattleEffectLevel.High)
                {
                    this.ShowBattleEffect = true;
                }
            }
        }

        public BattleFieldLattice Lattice
        {
            get { return mLattice; }
        }

        public List<SquadBase> AllSquadList
        {
            get { return mAllSquadList; }
        }

        public void AddSquad(int squadId, SquadBase squad)
        {
            // Dictionary.Add throws on a duplicate id before the list is touched, so the two
            // collections stay matched.
            mAllSquadDIc.Add(squadId, squad);
            mAllSquadList.Add(squad);
        }

        public void RemoveSquad(int squadId)
        {
            if (mAttackerSquads != null)
            {
                // An unknown id makes the dictionary indexer throw KeyNotFoundException. The cache
                // and the list are updated before the id leaves the dictionary, because both use
                // the id to find the squad.
                mAttackerSquads.Remove(mAllSquadDIc[squadId]);
            }
            mAllSquadList.Remove(mAllSquadDIc[squadId]);
            mAllSquadDIc.Remove(squadId);
        }

        public SquadBase GetSquad(int squadId)
        {
            SquadBase ret = null;
            mAllSquadDIc.TryGetValue(squadId, out ret);
            return ret;
        }

        /// <summary>
        /// 获取敌方阵营军团数组
        /// </summary>
        /// <param name="factionId">自己的阵营ID</param>
        public List<SquadBase> GetEnemySquads(int factionId)
        {
            if (factionId == mDefenderFactionId)
            {
                return GetAttackerSquads();
            }
            else
            {
                // Only the defender faction is supported.
                throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// 获取攻击方军团数组
        /// </summary>
        protected List<SquadBase> GetAttackerSquads()
        {
            // The first call fills the cache with every registered squad whose faction is not the
            // defender's. Later calls only drop squads that report IsDead, and they do not add
            // squads registered after the first call.
            if (mAttackerSquads == null)
            {
                mAttackerSquads = new List<SquadBase>();

                foreach (var item in mAllSquadDIc)
                {
                    if (item.Value.FactionId != mDefenderFactionId)
                    {
                        mAttackerSquads.Add(item.Value);
                    }
                }
            }
            else
            {
                mAttackerSquads.RemoveAll((obj) =>
                {
                    return obj.IsDead;
                });
            }

            return mAttackerSquads;
        }
    }
}
