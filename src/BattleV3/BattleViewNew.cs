/*
 * Runs one battle viewing session through a single MonoBehaviour, and handles clicks during it.
 * Init builds the UI and input handling. PrepareBattle or PrepareFTEBattle loads the battle into
 * BattlePlayer, sends fighter stats to the Lua function OnStartBattleServer and attaches displays;
 * StartRunBattle or StartFTEBattle then plays it. OnUpdate advances the player and, once it ends,
 * reaches EndBattle through AutoFinishRunBattle. EndBattle either opens the result dialog or runs
 * StopWatching, which calls the exitCallback given to Init.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;
using proto_structs;

namespace BattleV3
{
    // BattleView for handling data in battle.
    public class BattleViewNew : MonoBehaviour
    {
        public Transform ActorRoot;
        public Transform StandardRotate;

        /// <summary>
        /// Set in Awake and cleared in OnDestroy; the last instance to wake is the one reachable.
        /// </summary>
        public static BattleViewNew Instance { get; set; }
    
        private BattlePlayer player;
        private BattleUIManager uiManager;
        private BattleParadeManager paradeManager;
        private InteractiveManager interactiveManager;

        /// <summary>
        /// Gates OnUpdate, LateUpdate and UpdateUI; set at the end of Init and cleared by Dispose.
        /// </summary>
        private bool initialized = false;

        private Action<bool> exitCallback;

        public WatchType WatchType { get; private set; }

        public RunType RunType { get; private set; }
    
        public Battle BattleData { get; private set; }

        /// <summary>
        /// Id given to PrepareBattle; SetRealTimeBattle ends the view when the proxy list holds a
        /// different id.
        /// </summary>
        private string prevBattleID;

        private void Awake()
        {
            Instance = this;
        }

        private void Start()
        {
            // OnUpdate is driven by App.UpdateMgr, not Unity's Update, and OnDestroy removes it.
            App.UpdateMgr.AddUpdate(OnUpdate);
        }

        private void LateUpdate()
        {
            if (!initialized)
            {
                return;
            }

            interactiveManager.Update();
        }

        private void OnDestroy()
        {
            App.UpdateMgr.RmvUpdate(OnUpdate);
            Instance = null;
        }

        /// <summary>
        /// Sets up UI, input and run mode for one viewing session. The battle UI is built outside
        /// the city scene, and in the tutorial, whose first battle plays in the city; Dispose
        /// tears down the one it built.
        /// initialized is set last, so OnUpdate, LateUpdate and UpdateUI do nothing until
        /// everything above exists.
        /// </summary>
        public void Init(WatchType watchType, RunType runType, Action<bool> exitCallback, string attackerId = "", string defenderId = "")
        {
            if (!App.SceneMgr.IsInCityScene || AppEnv.IsFTE)
            {
                InitBattleUIView();
            }
            uiManager = new BattleUIManager();
            interactiveManager = new InteractiveManager();

            // player is read from BattlePlayer.Instance only here, so that singleton must exist
            // before Init. Once initialized is set, OnUpdate and LateUpdate use player and
            // interactiveManager without null checks.
            player = BattlePlayer.Instance;

            WatchType = watchType;
            RunType = runType;

            this.exitCallback = exitCallback;

            interactiveManager.Init();

            // Acts only in REALTIME and only if BattleData survived from an earlier session; it
            // can then end the view at once.
            SetBattleData();

            initialized = true;
        }

        public void Dispose()
        {
            // Teardown reverses Init: chrome restored, input dropped, a playing battle stopped,
            // and the UI destroyed only if InitBattleUIView built one.
            if (App.GUIMgr.MainChrome != null)
            {
                App.GUIMgr.MainChrome.ResumeFromHide();
            }
            interactiveManager.DestroyInteractive();
            StopRunBattle();
            initialized = false;
            if (battle_ui_game_object != null)
            {
                DestroyBattleUIView();
            }
        }


        private GameObject battle_ui_prefab;
        GameObject battle_ui_game_object;

        private void InitBattleUIView()
        {
            App.ResMgr.Load<GameObject>("BattleUI", (GameObject obj) => {
                battle_ui_prefab = obj;
            },(string error)=>{ DebugLogger.LogError(error, DebuggerType.Common);});
            // battle_ui_prefab is used straight after Load returns, so the success callback must
            // already have run.
            battle_ui_game_object = GameObject.Instantiate(battle_ui_prefab) as GameObject;
			
            Utils.AddChildAndReset(App.GUIMgr.uiContainer,battle_ui_game_object);

            // The lifecycle is OnRegister then OnOpen(null). DestroyBattleUIView reverses it with
            // OnBeforeRemove and OnRemove, then destroys the object and unloads BattleUI.
            IMediator battle_ui_mediator = battle_ui_game_object.AddComponent(typeof(BattleUIMediator)) as IMediator;
            battle_ui_mediator.OnRegister();
            battle_ui_mediator.OnOpen(null);
        }


        private void DestroyBattleUIView()
        {
            BattleUIMediator battle_ui_mediator = battle_ui_game_object.GetComponent<BattleUIMediator>();

            battle_ui_mediator.OnBeforeRemove();
            battle_ui_mediator.OnRemove();

            GameObject.Destroy(battle_ui_game_object);
            battle_ui_game_object = null;

            App.ResMgr.Unload("BattleUI", typeof(GameObject));
        }

        private void OnUpdate()
        {
            if (!initialized)
            {
                return;
            }
            
            if (player.IsPlaying)
            {
                player.OnUpdate();
            }

            // Ending waits while the cloud mask runs and is retried every frame.
            if (player.IsEnded && !App.IsCloudMaskRunning)
            {
                AutoFinishRunBattle();
            }
        }

        public void UpdateUI()
        {
            if (!initialized)
            {
                return;
            }
            
            uiManager.OnUpdate();
        }

        public void SetBattleData()
        {
            if (RunType == RunType.REALTIME)
            {
                SetRealTimeBattle();
            }
        }

        /// <summary>
        /// Runs only when a battle is loaded. The first proxy entry that has another id than
        /// prevBattleID, or is closed, goes to EndBattle. With prevBattleID A and list [A open, B],
        /// A is skipped and B ends the view; an empty list does nothing.
        /// </summary>
        private void SetRealTimeBattle()
        {
            if (BattleData != null)
            {
                List<proto_structs.Battle> temp = App.ProxyMgr.BattleProxy.BattleList;
                for (int i = 0; i < temp.Count; i++)
                {
                    if (temp[i].id != prevBattleID || temp[i].status == BattleStatus.BATTLE_STATUS_CLOSED)
                    {
                        EndBattle(temp[i]);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing if the Lua state lacks OnStartBattleServer. Otherwise it builds one entry
        /// per fighter, attackers first with Typ 0 and then defenders with Typ 1, copying quantity,
        /// position and ten stats with Load 0. It then calls the function once under a PerfTimer.
        /// </summary>
        private void CallLuaBattle(BattleInput input, string battleId, ulong createAt)
        {
            SLua.LuaFunction func = LuaGameManager.instance().GetState().getFunction("OnStartBattleServer");
            if (func != null)
            {
                List<BattleInputToLua> luaInputs = new List<BattleInputToLua>();
                for (int i = 0; i < input.AttackerList.Count; i++)
                {
                    BattleInputToLua singleLua = new BattleInputToLua();
                    FighterInput attackerInput = input.AttackerList[i];

                    singleLua.Typ = 0;
                    singleLua.UnitQty = attackerInput.Data.TroopQuantity;
                    singleLua.UnitLife = attackerInput.Data.UnitAttr.Get(FighterAttrType.Life);
                    singleLua.Attack = attackerInput.Data.UnitAttr.Get(FighterAttrType.Attack);
                    singleLua.Defense = attackerInput.Data.UnitAttr.Get(FighterAttrType.Defense);
                    singleLua.MoveSpeed = attackerInput.Data.UnitAttr.Get(FighterAttrType.MoveSpeed);
                    singleLua.AttackSpeed = attackerInput.Data.UnitAttr.Get(FighterAttrType.AttackSpeed);
                    singleLua.Range = attackerInput.Data.UnitAttr.Get(FighterAttrType.Range);
                    singleLua.Hit = attackerInput.Data.UnitAttr.Get(FighterAttrType.Hit);
                    singleLua.Dodge = attackerInput.Data.UnitAttr.Get(FighterAttrType.Dodge);
                    singleLua.Crit = attackerInput.Data.UnitAttr.Get(FighterAttrType.Crit);
                    singleLua.Impale = attackerInput.Data.UnitAttr.Get(FighterAttrType.Impale);
                    singleLua.Load = 0;
                    singleLua.PosInMarchTeam = attackerInput.Data.PosInMarchTeam;
                    singleLua.UnitTypeIndex = BattleUtil.UnitNameToIndex(attackerInput.Data.TroopType);

                    luaInputs.Add(singleLua);
                }

                for (int i = 0; i < input.DefenderList.Count; i++)
                {
                    BattleInputToLua singleLua = new BattleInputToLua();
                    FighterInput defenderInput = input.DefenderList[i];

                    singleLua.Typ = 1;
                    singleLua.UnitQty = defenderInput.Data.TroopQuantity;
                    singleLua.UnitLife = defenderInput.Data.UnitAttr.Get(FighterAttrType.Life);
                    singleLua.Attack = defenderInput.Data.UnitAttr.Get(FighterAttrType.Attack);
                    singleLua.Defense = defenderInput.Data.UnitAttr.Get(FighterAttrType.Defense);
                    singleLua.MoveSpeed = defenderInput.Data.UnitAttr.Get(FighterAttrType.MoveSpeed);
                    singleLua.AttackSpeed = defenderInput.Data.UnitAttr.Get(FighterAttrType.AttackSpeed);
                    singleLua.Range = defenderInput.Data.UnitAttr.Get(FighterAttrType.Range);
                    singleLua.Hit = defenderInput.Data.UnitAttr.Get(FighterAttrType.Hit);
                    singleLua.Dodge = defenderInput.Data.UnitAttr.Get(FighterAttrType.Dodge);
                    singleLua.Crit = defenderInput.Data.UnitAttr.Get(FighterAttrType.Crit);
                    singleLua.Impale = defenderInput.Data.UnitAttr.Get(FighterAttrType.Impale);
                    singleLua.Load = 0;
                    singleLua.PosInMarchTeam = defenderInput.Data.PosInMarchTeam;
                    // Strongholds and towers get fixed indices 7 and 6 instead of the troop-name
                    // lookup.
                    if (defenderInput.Data.Type == FighterType.Stronghold)
                    {
                        singleLua.UnitTypeIndex = 7;
                    }
                    else if (defenderInput.Data.Type == FighterType.Tower)
                    {
                        singleLua.UnitTypeIndex = 6;
                    }
                    else
                    {
                        singleLua.UnitTypeIndex = BattleUtil.UnitNameToIndex(defenderInput.Data.TroopType);
                    }

                    luaInputs.Add(singleLua);
                }
            
                using (new GameUtils.PerfTimer("call lua battle"))
                {
                    func.call(luaInputs, battleId, createAt);
                }
            }
        }
    
        public void PrepareBattle(Battle battleData, bool isShowUI = true)
        {
            // REALTIME keeps the map and chat menus visible; other run types keep only the map
            // menu.
            if (RunType == RunType.REALTIME)
            {
                HashSet<Type> ignoreSet = new HashSet<Type>();
                ignoreSet.Add(typeof (MapMenu));
                ignoreSet.Add(typeof (ChatMenu));
                App.GUIMgr.MainChrome.HideExceptHashSet(ignoreSet);
            }
            else
            {
                App.GUIMgr.MainChrome.HideExcept(typeof (MapMenu));
            }
            BattleData = battleData;
            prevBattleID = BattleData.id;

            // SetInput fills player.Input, which CallLuaBattle reads; SetSquad and Init build the
            // fighters that AttachRepresentation iterates.
            player.SetInput(battleData);
            CallLuaBattle(player.Input, battleData.id, battleData.createdAt);
            player.SetSquad(ActorRoot);
            player.Init();

            App.ProxyMgr.BattleUIProxy.SetData();

            AttachRepresentation(isShowUI);
        }

        public void StartRunBattle()
        {
            // Calls while playing are ignored; Play is told whether the session is REALTIME.
            if (player.IsPlaying)
            {
                return;
            }

            player.Play(RunType == RunType.REALTIME);
        }

        public void PrepareFTEBattle()
        {
            BattleInput input = BattleInput.CreateFTE();

            // The tutorial battle has no server data: an empty Battle with the local player as
            // defender, sent to Lua with id ftebattle and createAt 1024.
            BattleData = new Battle();
            BattleData.attacker = new proto_structs.TroopInfo();
            BattleData.defender = new proto_structs.TroopInfo();
            BattleData.defender.player_id = App.ProxyMgr.PlayerProxy.playerId;

            player.SetFTEInput(input);
            CallLuaBattle(input, "ftebattle", 1024ul);

            player.SetSquad(ActorRoot);
            player.Init();

            App.ProxyMgr.BattleUIProxy.SetData();

            // No UI is connected here; StartFTEBattle connects it just before playing.
            AttachRepresentation(false);
        }

        public void StartFTEBattle()
        {
            uiManager.ConnectBattleUI();
            player.Play(false);
        }

        public void StopRunBattle()
        {
            // Nothing is torn down unless the player is playing; displays are detached before the
            // player is stopped and disposed.
            if (!player.IsPlaying)
            {
                return;
            }

            DetachRepresentation();
            player.Stop();
            player.Dispose();
            App.ProxyMgr.BattleUIProxy.Dispose();
        }
    
        /// <summary>
        /// Leaves the player running and displays attached; it only disposes BattleUIProxy and
        /// calls the exit callback with false.
        /// </summary>
        public void NextBattle()
        {
            App.ProxyMgr.BattleUIProxy.Dispose();
            App.TaskMgr.Exec(StopWatching(false));
        }

        public void EndBattle(Battle battle, bool exitAll = false)
        {
            StopRunBattle();

            // The battle is stopped either way; ShowResultDialog hands StopWatching to the result
            // dialog instead of running it here.
            if (WillShowBattleResult(battle))
            {
                ShowResultDialog(battle, exitAll);
            }
            else
            {
                App.TaskMgr.Exec(StopWatching(exitAll));
            }
        }
        
        /// <summary>
        /// Has no waits: the exit callback, if given, runs on the first step.
        /// </summary>
        private IEnumerator StopWatching(bool exitAll)
        {
            if (exitCallback != null)
            {
                exitCallback (exitAll);
            }

            yield break;
        }
    
        /// <summary>
        /// Checks run in order and the first that decides wins. A shared PVP_CITY battle without
        /// lastTurn returns false even for its attacker. An unshared one reaches the id and
        /// alliance checks, which return true when the player or their alliance is on either side.
        /// </summary>
        private bool WillShowBattleResult(Battle battle)
        {
            if (battle == null)
            {
                return false;
            }
            if (RunType == RunType.REALTIME && !battle.lastTurn && battle.status != BattleStatus.BATTLE_STATUS_CLOSED)
            {
                return false;
            }
            if (WatchType == WatchType.PVP_ARENA)
            {
                if (App.ProxyMgr.BattleShareProxy.isShareBattle || !battle.lastTurn)
                {
                    return false;
                }
            }
            if (WatchType == WatchType.PVP_CITY || WatchType == WatchType.PVP_WILD)
            {
                if (App.ProxyMgr.BattleShareProxy.isShareBattle)
                {
                    return battle.lastTurn;
                }
            }
            if (battle.type == BattleType.BATTLE_TYPE_CHALLENGE_MISSION)
            {
                return true;
            }
            if (RunType == RunType.REALTIME || RunType == RunType.PLAYBACK)
            {
                string selfId = App.ProxyMgr.PlayerProxy.playerId;
                if (selfId == battle.attacker.player_id)
                {
                    return true;
                }
                if (selfId == battle.defender.player_id)
                {
                    return true;
                }
                if (App.ProxyMgr.AllianceProxy.HasAlliance())
                {
                    string selfAllianceId = App.ProxyMgr.PlayerProxy.player.allianceId;
                    if (selfAllianceId == battle.attackerAllianceId)
                    {
                        return true;
                    }
                    if (selfAllianceId == battle.defenderAllianceId)
                    {
                        return true;
                    }
                }
                return false;
            }
            return false;
        }

        private bool IsWin(Battle battle)
        {
            if (battle == null)
            {
                return false;
            }
            ArenaProxy arenaProxy = App.ProxyMgr.ArenaProxy;
            PlayerProxy playerProxy = App.ProxyMgr.PlayerProxy;
            // winLose is true when the winner field is 0, and the branches below give attackers
            // winLose and defenders its negation. Arena battles read the winner from ArenaProxy.
            bool winLose = false;
            if (battle.type == BattleType.BATTLE_TYPE_ARENA)
            {
                winLose = arenaProxy.arenaFightInfo.winner == 0;
            }
            else
            {
                winLose = battle.result.winner_faction_id == 0;
            }
            // Challenge missions get the negation, the same result a defender gets.
            if (battle.type == BattleType.BATTLE_TYPE_CHALLENGE_MISSION)
            {
                return !winLose;
            }
            if (App.ProxyMgr.BattleShareProxy.isShareBattle)
            {
                BattleShareProxy share = App.ProxyMgr.BattleShareProxy;
                // A shared battle counts as won when the sharer's side matches the winning side.
                return winLose && share.sharerIsAttacker || !winLose && !share.sharerIsAttacker;
            }
            string selfId = App.ProxyMgr.PlayerProxy.playerId;
            if (selfId == battle.attacker.player_id)
            {
                return winLose;
            }
            else if (selfId == battle.defender.player_id)
            {
                return !winLose;
            }
            if (App.ProxyMgr.AllianceProxy.HasAlliance())
            {
                string selfAllianceID = App.ProxyMgr.PlayerProxy.player.allianceId;
                if (selfAllianceID == battle.attackerAllianceId)
                {
                    return winLose;
                }
                if (selfAllianceID == battle.defenderAllianceId)
                {
                    return !winLose;
                }
            }
            return false;
        }

        private void AutoFinishRunBattle()
        {
            // REALTIME ends only once the battle is no longer relevant or, outside the tutorial,
            // expired; otherwise it is checked again next frame. Other run types end as soon as
            // playback ends.
            if (RunType == RunType.REALTIME)
            {
                if (!BattleUtil.ReleventToBattle(BattleData))
                {
                    EndBattle(BattleData);
                }
                else if (!AppEnv.IsFTE && BattleProxy.IsBattleExpired(BattleData))
                {
                    EndBattle(BattleData);
                }
            }
            else
            {
                EndBattle(BattleData);
            }
        }

        private void ShowResultDialog(Battle battle, bool exitAll)
        {
            bool isWin = IsWin(battle);
            App.SoundMgr.Play(isWin ? "se_battle_win" : "se_battle_lose");

            // The closure captures battle, not BattleData, so clearing BattleData below does not
            // change the dialog.
            App.GUIMgr.CloseAllDialogs(() =>
            {
                App.GUIMgr.OpenDialog(GUIDialogId.BattleResult, 
                    new Tupple<Battle, bool>(battle, isWin), 
                    null, 
                    StopWatching(exitAll));
            });

            App.ProxyMgr.BattleUIProxy.Dispose();

            // BattleData is removed from the proxy cache, which may post SelfCityBattleEnded, then
            // cleared; a null BattleData is ignored there.
            App.ProxyMgr.BattleProxy.DeleteBattleData(BattleData);
            BattleData = null;
        }

        private void AttachRepresentation(bool isShowUI = true)
        {
            {
                // Any stronghold fighter makes this post DefenceWallRecovered; otherwise it posts
                // DefenceWallCollapsed.
                bool hasWallSquad = false;
                player.FighterManager.ForeachFighter((fighter) =>
                {
                    IFighterDisplay display = SquadCreater.CreateFighterDisplay(fighter.Data.Type);
                    fighter.AttachDisplay(display);
                    if (fighter.Data.Type == FighterType.Stronghold)
                    {
                        hasWallSquad = true;
                    }
                });

                if (isShowUI)
                {
                    uiManager.ConnectBattleUI();
                }

                if (!hasWallSquad)
                {
                    App.EventMgr.Post(EventId.DefenceWallCollapsed, false);
                }
                else
                {
                    App.EventMgr.Post(EventId.DefenceWallRecovered, null);
                }
            }

        }

        private void DetachRepresentation()
        {
            uiManager.DisconnectBattleUI();
            player.FighterManager.ForeachFighter((fighter) =>
            {
                fighter.DetachDisplay();
            });

            // On the last turn the wall is reported recovered as displays are removed.
            if (BattleData != null && BattleData.lastTurn)
            {
                App.EventMgr.Post(EventId.DefenceWallRecovered, null);
            }
        }

        public void UpdateParade()
        {
        }
    }

    public class InteractiveManager
    {
        private InputWrapper inputWrapper;
        private InputKit.ClickGesture clickGesture;
    
        public void Init ()
        {
            inputWrapper = new InputWrapper();
        
            clickGesture = new InputKit.ClickGesture(inputWrapper);
            clickGesture.ClickHandler = OnClick;
        }
    
        /// <summary>
        /// Input is read only between Begin and End; after DestroyInteractive this does nothing
        /// until Init runs again.
        /// </summary>
        public void Update()
        {
            if (inputWrapper != null)
            {
                inputWrapper.Begin();
                clickGesture.Update();
                inputWrapper.End();
            }
        }

        /// <summary>
        /// Clicks count only while playing; the position is truncated, so (123.7, 45.2) records
        /// "123,45,battle".
        /// </summary>
        private void OnClick(Vector2 screenPos)
        {
            if (BattlePlayer.Instance.IsPlaying)
            {
                App.EventMgr.Post(EventId.ClickBattleUI, null);
                App.StatisticsMgr.AddOperationSample(new string[] { string.Format("{0},{1},battle", (int)screenPos.x, (int)screenPos.y) });
            }
        }
    
        public void DestroyInteractive()
        {
            inputWrapper = null;
        }
    }
}
