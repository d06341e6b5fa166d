/*
 * Connects the event menu view to game views by channel. It gives the view ten menu entries whose
 * clicks all call SwitchChannelWithBtn, and it listens for switch requests and for notices of
 * which view was opened. SwitchChannel opens the view for a channel with per-channel arguments and
 * skips the request when that channel is already current. onEventMenuOpened keeps the current
 * channel in step with views opened elsewhere by a reverse lookup in ChannelToViewId.
 */
using System.Collections.Generic;

public class EventMenuMediator : Mediator<EventMenuClick>
{
    /// <summary>
    /// Keyed by channel value; None has no entry, so a view missing from the table maps back to
    /// None.
    /// </summary>
    public static Dictionary<int, int> ChannelToViewId = new Dictionary<int, int>
    {
        {(int)EventMenuChannel.Item,            (int)GUIViewId.ItemShopView},
        {(int)EventMenuChannel.General,         (int)GUIViewId.GeneralView},
        {(int)EventMenuChannel.TroopTraining,   (int)GUIViewId.TroopTrainingView},
        {(int)EventMenuChannel.Alliance,        (int)GUIViewId.AllianceView},
        {(int)EventMenuChannel.Research,        (int)GUIViewId.ResearchView},
        {(int)EventMenuChannel.Tournament,      (int)GUIViewId.TournamentView},
        {(int)EventMenuChannel.Quest,           (int)GUIViewId.QuestView},
        {(int)EventMenuChannel.RankList,        (int)GUIViewId.RankListView},
        {(int)EventMenuChannel.Illustration,    (int)GUIViewId.IllustrationView},
        {(int)EventMenuChannel.Setting,         (int)GUIViewId.GameSettingView}
    };

    public enum EventMenuChannel
    {
        None                = 0,
        Tournament          = 1,
        Research            = 2,
        Item                = 3,
        Quest               = 4,
        General             = 5,
        TroopTraining       = 6,
        RankList            = 7,
        Illustration        = 8,
        Setting             = 9,
        Alliance            = 10,
    }

    /// <summary>
    /// The channel last switched to or reported open; it starts as None, which maps to no view, so
    /// the first request for any mapped channel goes through.
    /// </summary>
    private EventMenuChannel _currentChannel;

    public override void OnRegister()
    {
        base.OnRegister();
        View.getInfosHandler = GetMenuInfos;
        AddListener(EventId.EventMenuSwitch, onSwitchEventMenu);
        AddListener(EventId.EventMenuOpened, onEventMenuOpened);
    }

    /// <summary>
    /// Builds a fresh list on each call, with labels localized through DI18n, sprite names, no
    /// atlas and the same handler; there are ten entries, one for each channel except None.
    /// </summary>
    private List<EventMenuClick.EventMenuItemInfo> GetMenuInfos()
    {
        List<EventMenuClick.EventMenuItemInfo> res = new List<EventMenuClick.EventMenuItemInfo>
        {
            new EventMenuClick.EventMenuItemInfo(DI18n.T("button.item"), "com_item", null,
                                                 EventMenuChannel.Item, SwitchChannelWithBtn),
            new EventMenuClick.EventMenuItemInfo(DI18n.T("button.general"), "com_general", null,
                                                 EventMenuChannel.General, SwitchChannelWithBtn),
            new EventMenuClick.EventMenuItemInfo(DI18n.T("button.train"), "com_trooptraining", null,
                                                 EventMenuChannel.TroopTraining, SwitchChannelWithBtn),
            new EventMenuClick.EventMenuItemInfo(DI18n.T("button.alliance"), "com_alliance", null,
                                                 EventMenuChannel.Alliance, SwitchChannelWithBtn),
            new EventMenuClick.EventMenuItemInfo(DI18n.T("common.research"), "com_research", null,
                                                 EventMenuChannel.Research, SwitchChannelWithBtn),
            new EventMenuClick.EventMenuItemInfo(DI18n.T("button.tournament"), "com_tournament", null,
                                                 EventMenuChannel.Tournament, SwitchChannelWithBtn),
            new EventMenuClick.EventMenuItemInfo(DI18n.T("button.quest"), "com_quest", null,
                                                 EventMenuChannel.Quest, SwitchChannelWithBtn),
            new EventMenuClick.EventMenuItemInfo(DI18n.T("button.leaderboard"), "com_leaderboard", null,
                                                 EventMenuChannel.RankList, SwitchChannelWithBtn),
            new EventMenuClick.EventMenuItemInfo(DI18n.T("button.illustration"), "com_gallery", null,
                                                 EventMenuChannel.Illustration, SwitchChannelWithBtn),
            new EventMenuClick.EventMenuItemInfo(DI18n.T("button.setting"), "com_setting", null,
                                                 EventMenuChannel.Setting, SwitchChannelWithBtn),
        };

        return res;
    }

    /// <summary>
    /// param must be a Tupple&lt;EventMenuChannel, object&gt;; Item2 carries optional data for the
    /// target view.
    /// </summary>
    private void onSwitchEventMenu(object param)
    {
        SwitchChannel(param);
    }

    /// <summary>
    /// param is a boxed int view id. The first channel whose view matches becomes current, e.g.
    /// QuestView gives Quest; any other view resets to None, so a later switch to any channel is
    /// not skipped.
    /// </summary>
    private void onEventMenuOpened(object param)
    {
        GUIViewId viewId = (GUIViewId)(int)param;
        foreach(var pair in ChannelToViewId)
        {
            if (pair.Value == (int)viewId)
            {
                _currentChannel = (EventMenuChannel)pair.Key;
                return;
            }
        }
        _currentChannel = EventMenuChannel.None;
    }

    /// <summary>
    /// para is the boxed channel that EventMenuItem received in SetData; it is unboxed through int
    /// and wrapped with a null Item2, so clicks open each view with its default arguments.
    /// </summary>
    private void SwitchChannelWithBtn(object para)
    {
        var channel = (EventMenuChannel) (int) para;

        SwitchChannel(new Tupple<EventMenuChannel, object>(channel, null));
    }

    /// <summary>
    /// A request for the current channel returns without reopening the view; otherwise the channel
    /// is recorded first and the matching view is opened with channel-specific arguments.
    /// </summary>
    private void SwitchChannel(object para)
    {
        var argTupple = para as Tupple<EventMenuChannel, object>;
        EventMenuChannel channel = argTupple.Item1;

        if (_currentChannel == channel)
        {
            return;
        }

        _currentChannel = channel;

        switch (channel)
        {
            case EventMenuChannel.Tournament:
                View.SwitchView(GUIViewId.TournamentView, true);
                break;
            case EventMenuChannel.Item:
                View.SwitchView(GUIViewId.ItemShopView, true, null, null, false, argTupple.Item2);
                break;
            case EventMenuChannel.Quest:
                // Quest ignores Item2 and passes the quest that QuestProxy selects for the menu.
                View.SwitchView(GUIViewId.QuestView, true, null, App.ProxyMgr.QuestProxy.GetQuestInMenu(), false);
                break;
            case EventMenuChannel.General:
                View.SwitchView(GUIViewId.GeneralView, true, null, argTupple.Item2);
                break;
            case EventMenuChannel.TroopTraining:
                bool hasOtherData = true;
                // hasOtherData is always true here. Without Item2 the view gets a default building
                // info whose name is InfantryCamp lowercased, i.e. infantrycamp.
                if (argTupple.Item2 != null)
                {
                    View.SwitchView(GUIViewId.TroopTrainingView, true, null, argTupple.Item2, false, "training",
                                    hasOtherData);
                }
                else
                {
                    var displayInfo = new BuildingInfoDisplayVO();
                    displayInfo.name = BuildingType.InfantryCamp.ToString().ToLower();
                    View.SwitchView(GUIViewId.TroopTrainingView, true, null, displayInfo, false, "training", hasOtherData);
                }
                break;
            case EventMenuChannel.RankList:
                View.SwitchView(GUIViewId.RankListView, true, null, null, false);
                break;
            case EventMenuChannel.Illustration:
                View.SwitchView(GUIViewId.IllustrationView, true, null, null, false);
                break;
            case EventMenuChannel.Setting:
                View.SwitchView(GUIViewId.GameSettingView, true, null, null, false);
                break;
            case EventMenuChannel.Alliance:
                // Item2 is passed on only when present; otherwise the shorter call is used.
                if (argTupple.Item2 != null)
                {
                    View.SwitchView(GUIViewId.AllianceView, true, null, null, false, argTupple.Item2);
                }
                else
                {
                    View.SwitchView(GUIViewId.AllianceView, true, null, null, false);
                }
                break;
            case EventMenuChannel.Research:
                // Research passes Item2 as the third argument, unlike the other cases.
                View.SwitchView(GUIViewId.ResearchView, true, argTupple.Item2);
                break;
            // None and any other value change only _currentChannel.
            default:
                break;
        }
    }
}
