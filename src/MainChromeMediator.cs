using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mediator of the main chrome. It attaches the mediator of each chrome menu that has one, removes
/// them again with the chrome, and keeps the top-left icons and the menus that have no mediator
/// (attackers, event entrance, alliance help) in step with their data.
/// </summary>
public class MainChromeMediator : Mediator<MainChrome>
{
    List<IMediator> _menuMediators = new List<IMediator>();

    public override void OnRegister()
    {
        base.OnRegister();

        Attach<MapCoordMenuMediator>(View.mapCoordMenu);
        Attach<ResourceMenuMediator>(View.resourceMenu);
        Attach<PlayerInfoMenuMediator>(View.playerInfoMenu);
        Attach<JobMenuMediator>(View.jobMenu);
        Attach<ConsoleMenuMediator>(View.consoleMenu);
        Attach<PayMenuMediator>(View.payMenu);
        Attach<EventMenuMediator>(View.eventMenu);
        Attach<MapMenuMediator>(View.mapMenu);
        Attach<TriggerTipsMenuMediator>(View.triggerTipsMenu);
        Attach<QuestMenuMediator>(View.questMenu);
        Attach<CityAttackedMenuMediator>(View.cityAttackedMenu);
        Attach<FirstPayMenuMediator>(View.firstPayMenu);
        Attach<DailyActivityMenuMediator>(View.dailyActivityMenu);
        Attach<StrongerGuideMenuMediator>(View.strongerGuideMenu);
        Attach<ShopMenuMediator>(View.shopMenu);
        Attach<ProtectMenuMediator>(View.protectMenu);
        Attach<ChatMenuMediator>(View.chatMenu);
        Attach<OnlineGiftMenuMediator>(View.onlineGiftMenu);
        Attach<MicrophoneMenuMediator>(View.microphoneMenu);
        Attach<MapGuideMenuMediator>(View.mapGuideMenu);

        AddListener(EventId.HeartBeat, OnHeartBeat);
        AddListener(EventId.LoginRewardReceived, OnTopLeftIconsChanged);
        AddListener(EventId.AttackerMarchesReceived, OnAttackerMarchesReceived);
        AddListener(EventId.SceneSwitched, OnSceneSwitched);
        AddListener(EventId.AllianceHelpUpdated, OnAllianceHelpUpdated);
        AddListener(EventId.OnChangeAlliance, OnChangeAlliance);
        View.allianceHelpMenu.hdlBtnAllianceClicked = App.ProxyMgr.AllianceProxy.DoAllianceHelp;

        View.attackersMenu.Refresh();
        View.entranceMenu.Refresh();
        OnChangeAlliance(null);
        View.LayoutTopLeftIconMenus();
    }

    void Attach<T>(ChromeIconsMenu menu) where T : MonoBehaviour, IMediator
    {
        if (menu == null)
        {
            return;
        }
        _menuMediators.Add(App.Game.AttachMediator<T>(menu.gameObject, null));
    }

    void OnHeartBeat(object param)
    {
        View.TopLeftMenu.OnHeartBeat();
    }

    void OnTopLeftIconsChanged(object param)
    {
        View.LayoutTopLeftIconMenus();
    }

    void OnAttackerMarchesReceived(object param)
    {
        View.attackersMenu.Refresh();
    }

    void OnSceneSwitched(object param)
    {
        View.attackersMenu.Refresh();
        View.entranceMenu.Refresh();
    }

    void OnAllianceHelpUpdated(object param)
    {
        View.allianceHelpMenu.SetData(App.ProxyMgr.AllianceProxy.GetAllianceHelpCount());
    }

    void OnChangeAlliance(object param)
    {
        OnAllianceHelpUpdated(param);
        if (App.ProxyMgr.AllianceProxy.HasAlliance())
        {
            App.ProxyMgr.AllianceProxy.GetAllianceHelp();
        }
    }

    public override void OnRemove()
    {
        // The chrome's GameObject is destroyed after this; the menu mediators on its children
        // are removed with it, so their listeners go as well.
        foreach (var mediator in _menuMediators)
        {
            if (mediator != null)
            {
                mediator.OnRemove();
            }
        }
        _menuMediators.Clear();
        base.OnRemove();
    }
}
