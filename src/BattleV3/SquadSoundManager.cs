/*
 * Turns squad and missile activity into battle sound effects, comparing what should be playing
 * with what the sound system is already playing. Each time the check timer reaches its period,
 * CheckSound goes through every registered squad and the missile count gathered by
 * OnCreateMissile, and marks the ids that want each sound type. PlaySound then passes each set of
 * marks to its SquadSound, which starts or stops instances keyed by id and then clears its marks.
 * BattleBegin and BattleStop switch the background music, and BattleStop also stops the six effect
 * sounds by name.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace BattleV3
{
    public class SquadSoundManager
    {
        /// <summary>
        /// Holds one effect sound and the ids that request it during the current cycle. Its flags
        /// decide whether instances already playing are counted and whether surplus instances are
        /// stopped.
        /// </summary>
        class SquadSound
        {
            private List<SoundMgr.Sound> mCurPlaySound;

            private bool mCheckExistingSound;
            private bool mReduceExitingSound;
            private bool mIsLoop;
            private string mSoundName;

            /// <summary>
            /// Maps each external key to the net number of instances to start. A positive count
            /// plays that many, a negative count stops that many when reduction is on, and zero
            /// changes nothing.
            /// </summary>
            private Dictionary<int, int> playCountDic = new Dictionary<int, int>();

            public SquadSound(string soundName, bool checkExitingSound, bool reduceExitingSound, bool isLoop)
            {
                this.mSoundName = soundName;
                this.mIsLoop = isLoop;
                this.mCheckExistingSound = checkExitingSound;
                this.mReduceExitingSound = reduceExitingSound;
                if (mCheckExistingSound)
                {
                    mCurPlaySound = new List<SoundMgr.Sound>();
                }
            }

            public void AddSquad(int id)
            {
                if (playCountDic.ContainsKey(id))
                    return;
                // Duplicate ids are ignored, so each id requests at most one instance per cycle.
                playCountDic[id] = 1;
            }

            public void Play()
            {
                if (mCheckExistingSound)
                {
                    // Each playing instance of this sound is subtracted from its key's count, and
                    // a key that was not requested starts at -1. For example, requested squad 5
                    // has count 1: with one instance playing it drops to 0 and nothing happens,
                    // and with two playing it drops to -1 and one instance is stopped. An
                    // unrequested squad 7 with one instance playing also gets -1.
                    App.SoundMgr.GetAllSoundsByName(this.mSoundName, mCurPlaySound);
                    for (int i = 0; i < mCurPlaySound.Count; i++)
                    {
                        var sound = mCurPlaySound[i];
                        int externalKey = sound.externalKey;
                        if (!playCountDic.ContainsKey(externalKey))
                        {
                            playCountDic[externalKey] = -1;
                        }
                        else
                        {
                            playCountDic[externalKey]--;
                        }
                    }
                }

                // Without the existing-sound check, every requested id gets a new instance on
                // every cycle.
                foreach(var item in playCountDic)
                {
                    int id = item.Key;
                    int count = item.Value;
                    for (int j = 0; j < count; j++)
                    {
                        App.SoundMgr.Play(this.mSoundName, mIsLoop, false, id);
                    }
                    // Negative counts stop sounds only when reduction is on. With reduction off,
                    // surplus instances are left playing.
                    if (mReduceExitingSound)
                    {
                        int count2 = -count;
                        for (int i = 0; i < count2; i++)
                        {
                            App.SoundMgr.Stop(mSoundName, id);
                        }
                    }
                }

                // The marks are cleared after every Play, so a looping sound is kept only while
                // its id is requested again on each cycle.
                Reset();
            }

            private void Reset()
            {
                playCountDic.Clear();
                if (mCurPlaySound != null)
                {
                    mCurPlaySound.Clear();
                }
            }
        }

        private enum SoundType
        {
            CavalryMove,
            ZombieCavalryMove,
            FootSoldierMove,
            MeleeAttack,
            ArrowUnamious,
            ArrowIndividual,
        }

        private const string CavalryMoveSound = "se_battle_cavalrymove_h";
        private const string ZombieCavalryMoveSound = "se_battle_cavalrymove_z";
        private const string FootSoldierMoveSound = "se_battle_infantrymove";
        private const string MeleeAttackSound = "se_battle_infantryattack";
        private const string ArrowUnamiousSound = "se_battle_archerattack_unanimous";
        private const string ArrowIndividualSound = "se_battle_archerattack_individual";

        private BattleTimer mCheckTimer;
        private int mMissileCount;

        private Dictionary<int, SquadSound> mSoundDic = new Dictionary<int, SquadSound>();

        public SquadSoundManager()
        {
            Init();
        }

        private void Init()
        {
            this.mCheckTimer = new BattleTimer(0.1f);

            // The movement and melee sounds loop, check existing instances and stop surplus ones.
            // The unanimous arrow sound neither checks nor loops, and the individual arrow sound
            // checks but never stops instances.
            mSoundDic.Add((int)SoundType.CavalryMove, new SquadSound(CavalryMoveSound, true, true, true));
            mSoundDic.Add((int)SoundType.ZombieCavalryMove, new SquadSound(ZombieCavalryMoveSound, true, true, true));
            mSoundDic.Add((int)SoundType.FootSoldierMove, new SquadSound(FootSoldierMoveSound, true, true, true));
            mSoundDic.Add((int)SoundType.MeleeAttack, new SquadSound(MeleeAttackSound, true, true, true));
            mSoundDic.Add((int)SoundType.ArrowUnamious, new SquadSound(ArrowUnamiousSound, false, false, false));
            mSoundDic.Add((int)SoundType.ArrowIndividual, new SquadSound(ArrowIndividualSound, true, false, false));
        }

        public void BattleBegin()
        {
            App.SoundMgr.StopAllBgmAndRandomList();
            App.SoundMgr.PlayBattleBgm();
        }

        public void BattleStop()
        {
            App.SoundMgr.StopAllBgm();
            App.SoundMgr.Stop(CavalryMoveSound);
            App.SoundMgr.Stop(ZombieCavalryMoveSound);
            App.SoundMgr.Stop(FootSoldierMoveSound);
            App.SoundMgr.Stop(MeleeAttackSound);
            App.SoundMgr.Stop(ArrowUnamiousSound);
            App.SoundMgr.Stop(ArrowIndividualSound);
        }

        public void Update(float dt)
        {
            mCheckTimer.Update(dt);
            // The timer is reset and the check-then-play pair runs only when the period is
            // reached. CheckSound must come before PlaySound, because it fills the marks that
            // PlaySound uses.
            if (mCheckTimer.HasReach())
            {
                mCheckTimer.Reset();
                CheckSound();
                PlaySound();
            }
        }

        public void Destroy()
        {
        }

        public void OnCreateMissile()
        {
            // Raised by the missile manager's creation event and reset by CheckSound, so it counts
            // the missiles created since the last check.
            mMissileCount++;
        }

        private void CheckSound()
        {
            var squadList = SquadImpManager.Instance.AllSquadList;
            for (int i = 0; i < squadList.Count; i++)
            {
                var squad = squadList[i];
                // Towers add no sounds, and only troops are examined. For troops, moving takes
                // priority over attacking, so a squad that is doing both gets only its movement
                // sound.
                if (squad.Type == FighterType.Tower)
                {
                    continue;
                }
                else if (squad.Type == FighterType.Troop)
                {
                    var squadTroop = squad as SquadTroop;
                    switch (squadTroop.TroopType)
                    {
                        case "infantry":
                            if (squadTroop.IsMoving)
                            {
                                // Each troop's own id is the sound key, so every troop drives its
                                // own instance.
                                AddSoundCount(SoundType.FootSoldierMove, squadTroop.Id);
                            }
                            else if (squadTroop.IsAttacking)
                            {
                                AddSoundCount(SoundType.MeleeAttack, squadTroop.Id);
                            }
                            break;
                        case "pikeman":
                            if (squadTroop.IsMoving)
                            {
                                AddSoundCount(SoundType.FootSoldierMove, squadTroop.Id);
                            }
                            else if (squadTroop.IsAttacking)
                            {
                                AddSoundCount(SoundType.MeleeAttack, squadTroop.Id);
                            }
                            break;
                        case "cavalry":
                            // Moving cavalry uses the human or the non-human move sound depending
                            // on IsHuman, and attacking cavalry uses the shared melee sound.
                            if (squadTroop.IsMoving)
                            {
                                if (squadTroop.IsHuman)
                                {
                                    AddSoundCount(SoundType.CavalryMove, squadTroop.Id);
                                }
                                else
                                {
                                    AddSoundCount(SoundType.ZombieCavalryMove, squadTroop.Id);
                                }
                            }
                            else if (squadTroop.IsAttacking)
                            {
                                AddSoundCount(SoundType.MeleeAttack, squadTroop.Id);
                            }
                            break;
                        // Archers get only a movement sound; their attacks are heard through the
                        // missile count below.
                        case "archer":
                            if (squadTroop.IsMoving)
                            {
                                AddSoundCount(SoundType.FootSoldierMove, squadTroop.Id);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }

            // Sixteen or more missiles since the last check give one unanimous volley sound under
            // id 0. Fewer missiles give one individual sound per three missiles, with a minimum of
            // one, under ids counting up from 0. For example, 2 missiles give 1 sound, 7 give 2
            // and 15 give 5.
            if (mMissileCount >= 16)
            {
                AddSoundCount(SoundType.ArrowUnamious, 0);
            }
            else if (mMissileCount > 0)
            {
                int count = Math.Max(1, mMissileCount / 3);
                for (int i = 0; i < count; i++)
                {
                    AddSoundCount(SoundType.ArrowIndividual, i);
                }
            }
            mMissileCount = 0;
        }

        private void PlaySound()
        {
            foreach (var item in mSoundDic)
            {
                item.Value.Play();
            }
        }

        private void AddSoundCount(SoundType type, int id)
        {
            int key = (int)type;
            // Init registers a SquadSound for every SoundType, so this lookup always finds one.
            mSoundDic[key].AddSquad(id);
        }
    }
}
