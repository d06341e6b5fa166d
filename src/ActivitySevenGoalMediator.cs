/*
 * Connects the seven-day goals view to ActivitySevenGoalProxy. On registration it listens for
 * ActivitySevenGoalUpdate, which redraws the view, and for the heartbeat, which refreshes the
 * view's timer. Opening wires the view's claim and guide callbacks, initialises the view and asks
 * the proxy for the goal list. A claim requests the reward; on success it redraws, plays a sound
 * and toasts the quest's configured rewards. Guide picks, by quest type, a screen to jump to or a
 * localized hint dialog.
 */
using System;
using System.Collections.Generic;
using GDSKit;
using proto_structs;

/**
 * 7日目标
 */
public class ActivitySevenGoalMediator : Mediator<ActivitySevenGoalView>
{
    ActivitySevenGoalProxy proxy;

    public ActivitySevenGoalMediator()
    {

    }

    public override void OnRegister()
    {
        base.OnRegister();
        proxy = App.ProxyMgr.ActivitySevenGoalProxy;
        AddListener(EventId.ActivitySevenGoalUpdate,HandleSetData);
        AddListener(EventId.HeartBeat, HandleHeartBeat);
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        View.CallbackClaim = OnClaim;
        View.CallbackGuide = OnGuide;
        View.Init();
        // The result is not handled here; the view is filled when the update event fires.
        proxy.RequestSevenGoalList();
    }

    public override void OnRemove()
    {
        base.OnRemove();
        // Clearing the callbacks before Dispose drops the view's references back to this mediator.
        View.CallbackClaim = null;
        View.CallbackGuide = null;
        View.Dispose();
    }

    void HandleSetData(object param)
    {
        View.SetData();
    }

    void HandleHeartBeat(object param)
    {
        // The heartbeat listener is registered for the mediator's lifetime, so this check guards
        // against heartbeats when no view is present.
        if (View != null)
        {
            View.UpdateTime();
        }
    }

    void OnClaim(seven_days_quest_reward quest)
    {
        
        // The id, type and sub_type are all sent. On success the whole view is redrawn, not only
        // this row.
        proxy.RequestSevenGoalReward(quest.id, quest.type, quest.sub_type, ()=>{
            View.SetData();
            App.SoundMgr.Play("se_other_reward", -1);
            var info = new MailRewardToaster.MailAttachmentToasterInfo();
            info.title = DI18n.T("common.rewards");

            List<DropItemVO> drops = new List<DropItemVO>();
            // The toasted rewards are rebuilt from the quest's own reward config, the same data
            // the row icons use.
            for (int i = 0; i < quest.seven_days_reward.Length; i++)
            {
                seven_days_quest_reward.composed_seven_days_reward reward = quest.seven_days_reward[i];
                DropItemVO dropVO = DropItemVO.CreatDropItemVO((proto_structs.ItemType)reward.type, reward.name, reward.count, DropItemVO.DropStyle.CountBelowIcon, true);
                drops.Add(dropVO);
            }
            info.dropVOs = drops;
            App.GUIMgr.ShowToaster(info);
        });

    }

    void OnGuide(seven_days_quest_reward quest)
    {
        // Types not listed here do nothing. Most cases close every dialog first and navigate
        // inside that close callback, so the target screen opens after the dialogs are gone.
        switch(quest.type)
        {
            case "first_build_count_level":
                App.GUIMgr.CloseAllDialogs(delegate
                {
                    App.GUIMgr.OpenDialog(GUIDialogId.BuildingList, BuildingListMenuStatus.MainCity);
                });
                break;
            case "pve_level":
                App.GUIMgr.CloseAllDialogs(delegate
                {
                    // Finds a PVE tile matching the target level, moves the map to it and then
                    // calls the map's click handler on that tile. If no tile is found, nothing
                    // happens.
                    Action<int> selectPVE = (int level) =>
                    {
                        MapTileVO tile = App.ProxyMgr.MapProxy.FindSatisfiedPVETile(level, MapTileType.PVE);
                        if (tile != null)
                        {
                            App.ProxyMgr.MapProxy.MoveTo(tile.coord, delegate
                            {
                                MapView.Current.onClickHandler(tile.coord);
                            });
                        }
                    };
                    // Outside the map scene, the search runs in the scene switch's completion
                    // callback.
                    if(!App.SceneMgr.IsInMapScene)
                    {
                        GameUtils.SwitchToMapScene(null, delegate
                        {
                            selectPVE(quest.target_value);
                        });
                    }
                    else
                    {
                        selectPVE(quest.target_value);
                    }
                });
                break;
            case "general_level":
                App.GUIMgr.CloseAllDialogs(delegate
                {
                    Tupple<string, string, string> data = new Tupple<string, string, string>();
                    data.Item1 = "general_level";
                    App.GUIMgr.MainChrome.OpenEventMenu(GUIViewId.GeneralView, data, false);
                });
                break;
            case "research_count_level":
                App.GUIMgr.CloseAllDialogs(delegate
                {
                    App.GUIMgr.MainChrome.OpenEventMenu(GUIViewId.ResearchView, "null", false);
                });
                break;
            case "gather":
                App.GUIMgr.CloseAllDialogs(delegate
                {
                    if (!App.SceneMgr.IsInMapScene)
                    {
                        // For gather it only switches to the map; no tile is chosen.
                        GameUtils.SwitchToMapScene();
                    }
                });
                break;
            case "troop_level":
                // troop_level, produce and play_power show a hint dialog without closing other
                // dialogs first.
                string str = DI18n.T("seven_days_goals.troop_level.guide");
                App.GUIMgr.OpenDialog(GUIDialogId.CommonInfoTip, str);
                break;
            case "second_build_count_level":
                App.GUIMgr.CloseAllDialogs(delegate
                {
                    App.GUIMgr.OpenDialog(GUIDialogId.BuildingList, BuildingListMenuStatus.OuterCity);
                });
                break;
            case "general_evolve":
                App.GUIMgr.CloseAllDialogs(delegate
                {
                    Tupple<string, string, string> data = new Tupple<string, string, string>();
                    data.Item1 = "general_enhance_level";
                    App.GUIMgr.MainChrome.OpenEventMenu(GUIViewId.GeneralView, data, false);
                });
                break;
            case "produce":
                string str1 = DI18n.T("seven_days_goals.produce.guide");
                App.GUIMgr.OpenDialog(GUIDialogId.CommonInfoTip, str1);
                break;
            case "play_power":
                string str2 = DI18n.T("seven_days_goals.play_power.guide");
                App.GUIMgr.OpenDialog(GUIDialogId.CommonInfoTip, str2);
                break;
        }

    }
}
