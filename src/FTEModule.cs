using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

/// <summary>
/// The first-time tutorial, played offline before the account exists. Started by
/// FTEUtils.FTEStart, it fakes the account's state for the chosen save point
/// (OfflineDataHooker.PrepareOfflineLaunch, LoginProxy.FteBeginSavePoint, NONE on a normal start),
/// runs the tutorial's steps from that save point on, one after another, and then posts
/// FteBeginConnectServer so GStatusFte connects and creates the user.
/// Save point order: CHOOSECAMP (camp, when none is chosen yet, and comics), FIRSTSIEGE (the scripted siege), SHOWZOMBIEINCITY
/// (zombie and its gift box), PUSHFIRSTLEVEL (first PvE), GETGENERALQUEST (quest reward with a
/// general), FORMATIONGENERAL (lucky draw), BUILDFRAM (block 29), TRAINSOLDIER (infantry camp,
/// block 12), PUSHSECONDLEVEL (second PvE). Once the created account has logged in, it ends the
/// tutorial mode (IsFTE, SuppressHUD) and posts FTEFinish.
/// </summary>
public class FTEModule : Module
{
    const int PveFirstLogId = 8;
    const int LuckyDrawLogId = 21;
    const int BuildingLogId = 30;
    const int TrainingLogId = 33;
    const int PveSecondLogId = 40;
    const uint GainGeneralQuestId = 1;
    const int GachaSlot = 100;
    const int FarmSlot = 29;
    const int InfantryCampSlot = 12;

    private FTEStepBase curStep;

    /// <summary>
    /// Sends a tutorial progress event to the log server (the step is the id, with the sub-step
    /// after an underscore when given). With saveLog the step is also recorded on the game server
    /// when a session is up.
    /// </summary>
    public static void SendFteEventLog(int logId, int subStep = 0, bool saveLog = false)
    {
        string step = subStep == 0 ? logId.ToString() : logId + "_" + subStep;
        App.ProxyMgr.LoadingLogProxy.PostFTEBILog(step);
        if (saveLog && App.SocketMgr.SessionAvailable)
        {
            RqFteLog rq = RequestVO.Create<RqFteLog>();
            rq.deviceId = PlatformManager.Instance.Utils.GetDeviceLogId();
            rq.step = step;
            App.SocketMgr.SendProto(common.RequestId.H_CREATE_FTE_LOG, rq.rqData.seqNum, rq, false);
        }
    }

    void Start()
    {
        StartCoroutine(Run());
    }

    void OnDestroy()
    {
        App.EventMgr.PostHandler -= OnPost;
    }

    void OnPost(EventId eventId, object param)
    {
        if (curStep != null)
        {
            curStep.OnEvent(eventId, param);
        }
    }

    IEnumerator Run()
    {
        FTEStepSavePoint save = App.ProxyMgr.LoginProxy.FteBeginSavePoint;
        App.EventMgr.PostHandler += OnPost;
        App.GUIMgr.CreateFTE(false);
        // FTEStart stopped all music; the city and the map play none of theirs while the tutorial runs.
        App.SoundMgr.PlayFteBgm();
        // Offline: requests are not sent; the steps answer them (FakeReceivedAllRCs).
        AppEnv.IsFTEFakeFode = true;

        // The camp is asked for only when none was chosen for this device and realm yet.
        int chosenCamp = ChooseCampMediator.GetCurrentSelectedCamp(App.ProxyMgr.ApplicationProxy.mobileId,
            App.ProxyMgr.LoginProxy.CurrentCreatingRealmId);
        if (save <= FTEStepSavePoint.CHOOSECAMP && (chosenCamp < 0 || chosenCamp >= 4))
        {
            yield return RunStep(new FTEStepChooseCamp());
            if ((int)App.ProxyMgr.LoginProxy.CurrentCampType >= 0)
            {
                FTEUtils.campType = App.ProxyMgr.LoginProxy.CurrentCampType;
                FTEUtils.campInt = (int)FTEUtils.campType;
            }
        }

        OfflineDataHooker.PrepareOfflineLaunch(save);

        foreach (FTEStepBase step in BuildSteps(save))
        {
            yield return RunStep(step);
        }

        App.GUIMgr.DestroyFTE();
        AppEnv.IsFTEFakeFode = false;
        App.EventMgr.Post(EventId.FteBeginConnectServer);
        // The tutorial is over once the account it creates has logged in.
        yield return RunStep(new FTEStepWaitEvent(EventId.LoginComplete));
        App.EventMgr.PostHandler -= OnPost;
        curStep = null;
        AppEnv.IsFTE = false;
        AppEnv.SuppressHUD = false;
        App.EventMgr.Post(EventId.FTEFinish);
    }

    IEnumerator RunStep(FTEStepBase step)
    {
        curStep = step;
        yield return step.Exec();
    }

    List<FTEStepBase> BuildSteps(FTEStepSavePoint save)
    {
        var steps = new List<FTEStepBase>();
        int camp = FTEUtils.campInt;

        if (save <= FTEStepSavePoint.CHOOSECAMP)
        {
            steps.Add(new FTEStepComicsMaskShow());
            steps.Add(new FTEStepComicsPictureShow(0, "fte_comics_0"));
            steps.Add(new FTEStepNarrationTellSelectCamp());
            steps.Add(new FTEStepComicsPictureHide(0));
            steps.Add(new FTEStepComicsMaskHide());
        }

        steps.Add(new FTEStepLoadCity(true));

        if (save <= FTEStepSavePoint.FIRSTSIEGE)
        {
            steps.Add(new FTEStepAction(() => { BattleV3.BattleViewNew.Instance.PrepareFTEBattle(); }));
            steps.Add(new FTEStepBattle());
        }

        if (save <= FTEStepSavePoint.SHOWZOMBIEINCITY)
        {
            // The tutorial zombies attack and die; then the raid's zombie walks in and, killed at
            // the wall, drops the gift box.
            steps.Add(new FTEStepAction(() =>
            {
                CityView.Current.CreateZombieManagerFte();
                CityView.Current.ZombieManagerFteCreateZombie();
                CityView.Current.SetWallGunEffect(true);
                CityView.Current.ChangeZombieManagerFteStatus(ZombieRaidStateFte.ZombieDie);
            }));
            steps.Add(new FTEStepWait(3.5f));
            steps.Add(new FTEStepAction(() =>
            {
                CityView.Current.SetWallGunEffect(false);
                CityView.Current.CleanZombieManagerFte();
                CityView.Current.ChangeZombieManagerFteStatus(ZombieRaidStateFte.Wait);
            }));
            steps.Add(new FTEStepWaitEvent(EventId.DropZombieGiftBox));
            steps.Add(new FTEStepCityBoxClick());
            steps.Add(new FTEStepAction(() => { CityView.Current.UnloadZombieManagerFte(); }));
        }

        if (save <= FTEStepSavePoint.PUSHFIRSTLEVEL)
        {
            // The first PvE's state: its team (the first general and his troops, miniStep 1) and
            // quest 1 completed, to be claimed after it.
            steps.Add(new FTEStepAction(() =>
            {
                App.SocketMgr.FakeDispatch(common.ResponseId.MARCH_TEAM_LIST, OfflineDataHooker.CreateFakeMarchTeamList(1));
                OfflineDataHooker.FakeQuests(FTEStepSavePoint.PUSHFIRSTLEVEL);
            }));
            AddPve(steps, camp, PveFirstLogId, OfflineDataHooker.PlayFirstLevelBattle);
        }

        if (save <= FTEStepSavePoint.GETGENERALQUEST)
        {
            var claim = new FTEStepClaimQuestReward();
            claim.questId = GainGeneralQuestId;
            claim.nextQuestId = GainGeneralQuestId + 1;
            claim.isGainGeneral = true;
            steps.Add(claim);
        }

        if (save <= FTEStepSavePoint.FORMATIONGENERAL)
        {
            var draw = new FTEStepLuckyDraw();
            draw.slotId = GachaSlot;
            draw.step_logId = LuckyDrawLogId;
            steps.Add(draw);
        }

        if (save <= FTEStepSavePoint.BUILDFRAM)
        {
            var building = new FTEStepBuilding();
            building.slotId = FarmSlot;
            building.buildingName = App.GDSMgr.Getcity_block(FarmSlot).building[0];
            building.buildingLv = 1;
            // The building list after it: the farm built, as FakeBuildingList has it from BUILDFRAM on.
            building.buildingLevels = new Dictionary<uint, uint> { { (uint)FarmSlot, 1 }, { (uint)InfantryCampSlot, 1 } };
            building.step_logId = BuildingLogId;
            steps.Add(building);
        }

        if (save <= FTEStepSavePoint.TRAINSOLDIER)
        {
            var training = new FTEStepTraining();
            training.slotId = InfantryCampSlot;
            training.step_logId = TrainingLogId;
            steps.Add(training);
        }

        if (save <= FTEStepSavePoint.PUSHSECONDLEVEL)
        {
            AddPve(steps, camp, PveSecondLogId, OfflineDataHooker.PlaySecondLevelBattle);
        }
        return steps;
    }

    /// <summary>
    /// A PvE on the map, then its scripted battle (faked BATTLE_LIST), played until the game has
    /// left the battle scene, then back to the city.
    /// </summary>
    void AddPve(List<FTEStepBase> steps, int camp, int logId, System.Action playBattle)
    {
        var pve = new FTEStepPve(camp);
        pve.step_logId = logId;
        pve.saveLog = true;
        steps.Add(pve);
        // The battle's result dialog takes the player's tap.
        steps.Add(new FTEStepAction(() => { playBattle(); SingleInstanceComponent<FTEMask>.Get().SetMask(false); }));
        steps.Add(new FTEStepWaitEvent(EventId.SceneSwitched, null, param =>
        {
            var switched = param as Tupple<SceneId, object>;
            return switched != null && switched.Item1 != SceneId.scn_pvp_city && switched.Item1 != SceneId.scn_pve_wild
                && switched.Item1 != SceneId.scn_pvp_wild && switched.Item1 != SceneId.scn_pvp_arena;
        }));
        steps.Add(new FTEStepLoadCity(true));
    }
}
