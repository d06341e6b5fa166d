/*
 * Builds the main in-game HUD and coordinates which of its menus are visible as full-screen views
 * open and close. InitChrome clones every menu from its template and registers the clones in the
 * base-class lists `_originMenus` and `allMenus`. It parents them under this object and appends
 * the top-left icon menus afterwards, so InitChrome must run before any other method here touches
 * a menu field. Opening the event menu or the bookmark view closes a group of HUD menus inside one
 * MultiTask and opens the target with a delay; the matching close coroutines reopen them with
 * delays. The hide and resume helpers walk `allMenus` and post MainChromeOnHide or
 * MainChromeOnUnhide so listeners can follow.
 */
using Mono.Data.Sqlite;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class MainChrome : Chrome
{
    #region gameobject config
    /// <summary>
    /// Prefab templates set in the inspector and cloned in InitChrome; `homeCompassTemplate` is
    /// instead cloned lazily by ShowHomeCompass.
    /// </summary>
    public MapCoordMenu mapCoordMenuTemplate;
    public ResourceMenu resourceMenuTemplate;
    public PlayerInfoMenu playerInfoMenuTemplate;
    public JobMenu jobMenuTemplate;
    public ConsoleMenu consoleMenuTemplate;
    public PayMenu payMenuTemplate;
    public EventMenuClick eventMenuTemplate;
    public MapMenu mapMenuTemplate;
    public CityInfoMenu cityInfoMenuTemplate;
    public BookmarkMenu bookmarkMenuTemplate;
    public AttackersMenu attackersMenuTemplate;
    public TriggerTipsMenu triggerTipsMenuTemplate;
    public EventMenuSwitch eventMenuSwitchTemplate;
    public QuestMenu questMenuTemplate;
    public CityAttackedMenu cityAttackedMenuTemplate;
    public HomeCompass homeCompassTemplate;
    public LoginRewardMenu loginRewardMenuTemplate;
    public FirstPayMenu firstPayMenuTemplate;
    public DailyActivityMenu dailyActivityMenuTemplate;
    public StrongerGuideMenu strongerGuideMenuTemplate;
    public CampWarMenu campWarMenuTemplate;
    public ShopMenu shopMenuTemplate;
    public AllianceBossMenu allianceBossMenuTemplate;
    public ProtectMenu protectMenuTemplate;
    public ChatMenu chatMenuTemplate;
    public EventEntranceMenu entranceMenuTemplate;
    public AllianceHelpMenu allianceHelpMenuTemplate;
    public OnlineGiftMenu onlinegiftMenuTemplate;
    public MicrophoneMenu microphoneMenuTemplate;
    public MapGuideMenu mapGuideMenuTemplate;
    #endregion

    #region property
    /// <summary>
    /// Live instances created from the templates; they are null until InitChrome runs, and
    /// `homeCompass` stays null until ShowHomeCompass first runs.
    /// </summary>
    public MapCoordMenu mapCoordMenu;
    public ResourceMenu resourceMenu;
    public PlayerInfoMenu playerInfoMenu;
    public JobMenu jobMenu;
    public ConsoleMenu consoleMenu;
    public PayMenu payMenu;
    public EventMenuClick eventMenu;
    public MapMenu mapMenu;
    public CityInfoMenu cityInfoMenu;
    public BookmarkMenu bookmarkMenu;
    public AttackersMenu attackersMenu;
    public TriggerTipsMenu triggerTipsMenu;
    public QuestMenu questMenu;
    public CityAttackedMenu cityAttackedMenu;
    public EventMenuSwitch eventMenuSwitch;
    public HomeCompass homeCompass;
    public LoginRewardMenu loginRewardMenu;
    public FirstPayMenu firstPayMenu;
    public DailyActivityMenu dailyActivityMenu;
    public StrongerGuideMenu strongerGuideMenu;
    public CampWarMenu campWarMenu;
    public ShopMenu shopMenu;
    public AllianceHelpMenu allianceHelpMenu;
    public ProtectMenu protectMenu;
    public ChatMenu chatMenu;
    public EventEntranceMenu entranceMenu;
    public GUIAnchor cityInfoMenuAnchor;
    /// <summary>
    /// Not instantiated here, so it must already be assigned before InitChrome, which calls
    /// AddSubMenu on it.
    /// </summary>
    public TopLeftMenuLayout TopLeftMenu;
    public OnlineGiftMenu onlineGiftMenu;
    public MicrophoneMenu microphoneMenu;
    public MapGuideMenu mapGuideMenu;

    public enum MenuId
    {
        Attackers,
        TriggerTips,
    }
    #endregion

    #region field
    /// <summary>
    /// Passed as the delay argument for the menu that opens after others are told to close
    /// (bookmark view, event menu).
    /// </summary>
    public float openAfterCloseDelay = 0.2f;
    /// <summary>
    /// Delay argument for each HUD menu reopened when a full view closes; CloseEventMenuCoroutine
    /// uses twice this value (0.4 with defaults) for its callback.
    /// </summary>
    public float closeBeforeOpenDelay = 0.2f;
    /// <summary>
    /// Duration handed to UIPanelAlphaAnimation by Hide and Show.
    /// </summary>
    public float hideShowDuration = 0.3f;
    public delegate void AfterCloseCallback();
    /// <summary>
    /// Tracks the state toggled by Test.
    /// </summary>
    bool _hidden;
    /// <summary>
    /// Set true just before the event-menu open or close coroutine is queued, and reset to false
    /// only after that coroutine's MultiTask has finished; the channel-switch path in OpenEventMenu
    /// leaves it untouched.
    /// </summary>
    public bool isEventMenuAnimating;
    #endregion

    /// <summary>
    /// Order matters: clone menus, fill `_originMenus`, build `allMenus` from it, register top-left
    /// submenus, parent the `allMenus` entries, append the top-left menus, then call
    /// base.InitChrome last so the base class sees complete lists.
    /// </summary>
    public override void InitChrome()
    {
        #region init prefab
        mapCoordMenu = UnityEngine.Object.Instantiate(mapCoordMenuTemplate) as MapCoordMenu;
        resourceMenu = UnityEngine.Object.Instantiate(resourceMenuTemplate) as ResourceMenu;
        playerInfoMenu = UnityEngine.Object.Instantiate(playerInfoMenuTemplate) as PlayerInfoMenu;
        jobMenu = UnityEngine.Object.Instantiate(jobMenuTemplate) as JobMenu;
        consoleMenu = UnityEngine.Object.Instantiate(consoleMenuTemplate) as ConsoleMenu;
        payMenu = UnityEngine.Object.Instantiate(payMenuTemplate) as PayMenu;
        eventMenu = UnityEngine.Object.Instantiate(eventMenuTemplate) as EventMenuClick;
        mapMenu = UnityEngine.Object.Instantiate(mapMenuTemplate) as MapMenu;
        cityInfoMenu = UnityEngine.Object.Instantiate(cityInfoMenuTemplate) as CityInfoMenu;
        bookmarkMenu = UnityEngine.Object.Instantiate(bookmarkMenuTemplate) as BookmarkMenu;
        triggerTipsMenu = UnityEngine.Object.Instantiate(triggerTipsMenuTemplate) as TriggerTipsMenu;
        attackersMenu = UnityEngine.Object.Instantiate(attackersMenuTemplate) as AttackersMenu;
        eventMenuSwitch = UnityEngine.Object.Instantiate(eventMenuSwitchTemplate) as EventMenuSwitch;
        questMenu = UnityEngine.Object.Instantiate(questMenuTemplate) as QuestMenu;
        cityAttackedMenu = UnityEngine.Object.Instantiate(cityAttackedMenuTemplate) as CityAttackedMenu;
        loginRewardMenu = UnityEngine.Object.Instantiate(loginRewardMenuTemplate) as LoginRewardMenu;
        firstPayMenu = UnityEngine.Object.Instantiate(firstPayMenuTemplate)as FirstPayMenu;
        dailyActivityMenu = UnityEngine.Object.Instantiate(dailyActivityMenuTemplate) as DailyActivityMenu;
        strongerGuideMenu = UnityEngine.Object.Instantiate(strongerGuideMenuTemplate) as StrongerGuideMenu;
        campWarMenu = UnityEngine.Object.Instantiate(campWarMenuTemplate) as CampWarMenu;
        shopMenu = UnityEngine.Object.Instantiate(shopMenuTemplate) as ShopMenu;
        allianceHelpMenu = UnityEngine.Object.Instantiate(allianceHelpMenuTemplate) as AllianceHelpMenu;
        protectMenu = UnityEngine.Object.Instantiate(protectMenuTemplate) as ProtectMenu;
        chatMenu = UnityEngine.Object.Instantiate(chatMenuTemplate) as ChatMenu;
        entranceMenu = UnityEngine.Object.Instantiate(entranceMenuTemplate) as EventEntranceMenu;
        onlineGiftMenu = UnityEngine.Object.Instantiate(onlinegiftMenuTemplate) as OnlineGiftMenu;
        microphoneMenu = UnityEngine.Object.Instantiate(microphoneMenuTemplate) as MicrophoneMenu;
        mapGuideMenu = UnityEngine.Object.Instantiate(mapGuideMenuTemplate) as MapGuideMenu;
        #endregion

        // Set before base.InitChrome runs.
        type = ChromeType.MainChrome;
        // Clearing first means the lists hold only the instances cloned in this call.
        _originMenus.Clear();
        _originMenus.Add(resourceMenu);
        _originMenus.Add(playerInfoMenu);
        _originMenus.Add(triggerTipsMenu);       
        _originMenus.Add(jobMenu);
        _originMenus.Add(consoleMenu);
        _originMenus.Add(payMenu);       
        _originMenus.Add(eventMenu);
        _originMenus.Add(mapMenu);
        _originMenus.Add(questMenu);
        _originMenus.Add(cityAttackedMenu);
        _originMenus.Add(mapCoordMenu);
        _originMenus.Add(allianceHelpMenu);
        _originMenus.Add(protectMenu);
        _originMenus.Add(chatMenu);
        _originMenus.Add(entranceMenu);
        _originMenus.Add(onlineGiftMenu);
        _originMenus.Add(microphoneMenu);
        _originMenus.Add(mapGuideMenu);

        // `allMenus` is `_originMenus` plus the city info, bookmark and attackers menus, which are
        // kept out of `_originMenus`.
        allMenus.Clear();
        allMenus.AddRange(_originMenus);
        allMenus.Add(cityInfoMenu);
        allMenus.Add(bookmarkMenu);
        allMenus.Add(attackersMenu);

        // These six are registered with the layout and read back later through
        // `TopLeftMenu.TopLeftMenus`.
        TopLeftMenu.AddSubMenu(firstPayMenu);
        TopLeftMenu.AddSubMenu(loginRewardMenu);
        TopLeftMenu.AddSubMenu(dailyActivityMenu);
        TopLeftMenu.AddSubMenu(strongerGuideMenu);
        TopLeftMenu.AddSubMenu(campWarMenu);
        TopLeftMenu.AddSubMenu(shopMenu);

        // The top-left menus are not in `allMenus` yet, so this loop leaves them where TopLeftMenu
        // placed them.
        foreach (var menu in allMenus)
        {
            Utils.AddChildAndReset(gameObject, menu.gameObject, true, true /* set all children layer */);
        }
        // Appended after the parenting loop so the hide and resume walks include the top-left
        // menus without reparenting them.
        _originMenus.AddRange(TopLeftMenu.TopLeftMenus);
        allMenus.AddRange(TopLeftMenu.TopLeftMenus);

        // Parented like the others but kept out of both lists, so HideInclude, HideExcept and
        // ResumeFromHide never touch it.
        Utils.AddChildAndReset(gameObject, eventMenuSwitch.gameObject, true, true);

        // Marked dirty after every child is attached, so the anchor recalculates with the full set
        // of menus.
        GetComponent<GUIAnchor>().SetDirty();
        base.InitChrome();
    }

    public void LayoutTopLeftIconMenus()
    {
        TopLeftMenu.Layout();
    }

    /// <summary>
    /// While `AppEnv.IsFTE` is true, the top-left row is forced hidden whatever `show` says.
    /// </summary>
    public void SetTopLeftIconMenuVisible(bool show)
    {
        if (!AppEnv.IsFTE)
        {
            Utils.SetActive(TopLeftMenu.gameObject, show);
        }
        else
        {
            Utils.SetActive(TopLeftMenu.gameObject, false);
        }
    }

    /// <summary>
    /// `show` true means unfolded. For example, show=true with IsFolded=true sends one click to
    /// unfold, and show=false with IsFolded=false sends one click to fold. Otherwise the row is
    /// already in the requested state and nothing happens.
    /// </summary>
    public void ToggleTopLeftMenu(bool show)
    {
        if (TopLeftMenu.IsFolded == show)
        {
            TopLeftMenu.OnClicked(null);
        }
    }

    /// <summary>
    /// `args` goes straight to `cityInfoMenu.Open`. The conflict handler returns InterrputAndInsert
    /// for every conflict, and InterruptOpenCo is the hook used when this task is interrupted.
    /// </summary>
    public void OpenCityInfoView(params object[] args)
    {
        UIAnimTask task = new UIAnimTask(UIAnimTask.UIAnimType.OpenCityInfoView);
        task.animTask = cityInfoMenu.Open(task, args);
        task.checkConflictHandler = (para) =>
        {
            return UIAnimTask.UIAnimConflictType.InterrputAndInsert;
        };
        task.interruptHandler = cityInfoMenu.InterruptOpenCo;
        App.SoundMgr.Play("se_map_bumpup");
        App.UIAnimMgr.StartAnim(task);

        // The coordinate bar stays hidden while the view is up; CloseCityInfoView shows it again.
        HideMapCoordMenu();
    }

    public void CloseCityInfoView()
    {
        // The Opening check lets a close request cut into an open that is still running.
        if (cityInfoMenu.Opened || cityInfoMenu.Opening)
        {
            // The close reuses the OpenCityInfoView anim type, so both directions carry the same
            // type tag into UIAnimMgr.
            UIAnimTask task = new UIAnimTask(UIAnimTask.UIAnimType.OpenCityInfoView);
            task.animTask = cityInfoMenu.Close(task);
            task.checkConflictHandler = (para) =>
            {
                return UIAnimTask.UIAnimConflictType.InterrputAndInsert;
            };
            task.interruptHandler = cityInfoMenu.InterruptCloseCo;
            App.UIAnimMgr.StartAnim(task);
            ShowMapCoordMenu();
        }
    }

    /// <summary>
    /// Pay, protect and event menus get close subtasks with no delay, and the bookmark open is
    /// added with `openAfterCloseDelay` as its delay, all in one MultiTask.
    /// </summary>
    IEnumerator OpenBookmarkViewCoroutine(params object[] args)
    {
        MultiTask openTask = new MultiTask();
        openTask.AddSubTask(payMenu.Close());
        openTask.AddSubTask(protectMenu.Close());
        openTask.AddSubTask(eventMenu.Close());
        openTask.AddSubTask(bookmarkMenu.Open(args), openAfterCloseDelay);
        yield return openTask.Exec();
    }

    public void OpenBookmarkView(params System.Object[] args)
    {
        // Skips the request when the bookmark view is already open, so the close-then-open
        // sequence is not queued twice.
        if (!bookmarkMenu.Opened)
        {
            App.TaskMgr.Exec(OpenBookmarkViewCoroutine(args));
        }
    }

    /// <summary>
    /// The reverse of the open: the bookmark close has no delay, while each reopened menu waits
    /// `closeBeforeOpenDelay`.
    /// </summary>
    IEnumerator CloseBookmarkViewCoroutine()
    {
        MultiTask closeTask = new MultiTask();
        closeTask.AddSubTask(payMenu.Open(), closeBeforeOpenDelay);
        closeTask.AddSubTask(protectMenu.Open(), closeBeforeOpenDelay);
        closeTask.AddSubTask(eventMenu.Open(), closeBeforeOpenDelay);
        closeTask.AddSubTask(bookmarkMenu.Close());
        yield return closeTask.Exec();
    }

    /// <summary>
    /// Closes the bookmark view.
    /// </summary>
    public void CloseBookmarkView()
    {
        // Only queues the close coroutine when the bookmark view is open.
        if (bookmarkMenu.Opened)
        {
			App.TaskMgr.Exec (CloseBookmarkViewCoroutine ());
        }
    }

    /// <summary>
    /// `args[0]` must be a GUIViewId, or the cast throws. The whole `args` array is passed on to
    /// the event menu. The quest and city-attacked menus are closed only when their mediators
    /// report them shown, and the attackers menu only when AttackerMarches is non-empty.
    /// </summary>
    IEnumerator OpenEventMenuCoroutine(params System.Object[] args)
    {
        GUIViewId viewId = (GUIViewId)args[0];
        MultiTask openTask = new MultiTask();
        openTask.AddSubTask(playerInfoMenu.Close());
        openTask.AddSubTask(jobMenu.Close());
        openTask.AddSubTask(consoleMenu.Close());

        if (QuestMenuMediator.ShowQuestMenu())
        {
            openTask.AddSubTask(questMenu.Close());
        }
        if(CityAttackedMenuMediator.ShowCityAttackerMenu())
        {
            openTask.AddSubTask(cityAttackedMenu.Close());            
        }
        
        openTask.AddSubTask(mapMenu.Close());      
        openTask.AddSubTask(loginRewardMenu.Close());
        openTask.AddSubTask(firstPayMenu.Close());       
        openTask.AddSubTask(allianceHelpMenu.Close());
        openTask.AddSubTask(dailyActivityMenu.Close());
        openTask.AddSubTask(strongerGuideMenu.Close());
        openTask.AddSubTask(campWarMenu.Close());
        openTask.AddSubTask(shopMenu.Close());
        openTask.AddSubTask(entranceMenu.Close());      
        openTask.AddSubTask(triggerTipsMenu.Close());
        openTask.AddSubTask(onlineGiftMenu.Close());

        if (App.ProxyMgr.MarchProxy.AttackerMarches.Count > 0) {
            openTask.AddSubTask(attackersMenu.Close());     
        }  
        // Added with `openAfterCloseDelay` as its delay, after the close subtasks above.
        openTask.AddSubTask(eventMenu.AttachGUIViewAndActive(viewId, true, args), openAfterCloseDelay);
        yield return openTask.Exec();
        // Posted only after every subtask has finished, with the view id as payload.
        App.EventMgr.Post(EventId.EventMenuOpened, viewId);
        isEventMenuAnimating = false;
    }

    /// <summary>
    /// Closes the same group as the event-menu open, plus the resource, chat, pay, protect and map
    /// coordinate menus, with no open step.
    /// </summary>
    IEnumerator OpenChatFullMenuCoroutine()
    {
        MultiTask openTask = new MultiTask();    
        openTask.AddSubTask(playerInfoMenu.Close());
        openTask.AddSubTask(jobMenu.Close());
        openTask.AddSubTask(consoleMenu.Close());    
        if (QuestMenuMediator.ShowQuestMenu())
        {
            openTask.AddSubTask(questMenu.Close());
        }
        if(CityAttackedMenuMediator.ShowCityAttackerMenu())
        {
            openTask.AddSubTask(cityAttackedMenu.Close());            
        }    
        openTask.AddSubTask(mapMenu.Close());
        openTask.AddSubTask(loginRewardMenu.Close());
        openTask.AddSubTask(firstPayMenu.Close());       
        openTask.AddSubTask(allianceHelpMenu.Close());
        openTask.AddSubTask(dailyActivityMenu.Close());
        openTask.AddSubTask(strongerGuideMenu.Close());
        openTask.AddSubTask(campWarMenu.Close());    
        openTask.AddSubTask(entranceMenu.Close());      
        openTask.AddSubTask(triggerTipsMenu.Close());
        openTask.AddSubTask(onlineGiftMenu.Close());
        
        if (App.ProxyMgr.MarchProxy.AttackerMarches.Count > 0)
        {
            openTask.AddSubTask(attackersMenu.Close());     
        }  
        openTask.AddSubTask(resourceMenu.Close());
        openTask.AddSubTask(chatMenu.Close());
        openTask.AddSubTask(onlineGiftMenu.Close());
        openTask.AddSubTask(payMenu.Close());
        openTask.AddSubTask(protectMenu.Close());     
        
        openTask.AddSubTask(mapCoordMenu.Close());
    
        
        yield return openTask.Exec();
    }

    /// <summary>
    /// Reopens every menu with `closeBeforeOpenDelay`. The attackers menu is reopened only when
    /// VisibleAttackersMarches returns a non-null, non-empty list, which differs from the
    /// AttackerMarches count used when closing.
    /// </summary>
    IEnumerator CloseChatFullMenuCoroutine()
    {
        MultiTask closeTask = new MultiTask();
        closeTask.AddSubTask(playerInfoMenu.Open(), closeBeforeOpenDelay);    
        closeTask.AddSubTask(jobMenu.Open(), closeBeforeOpenDelay);
        closeTask.AddSubTask(triggerTipsMenu.Open(), closeBeforeOpenDelay);    
        closeTask.AddSubTask(consoleMenu.Open(), closeBeforeOpenDelay);
        if (QuestMenuMediator.ShowQuestMenu())
        {
            closeTask.AddSubTask(questMenu.Open(), closeBeforeOpenDelay);
        }
        if (CityAttackedMenuMediator.ShowCityAttackerMenu())
        {
            closeTask.AddSubTask(cityAttackedMenu.Open(), closeBeforeOpenDelay);
        }
        closeTask.AddSubTask(mapMenu.Open(), closeBeforeOpenDelay);      
     
        closeTask.AddSubTask(loginRewardMenu.Open(), closeBeforeOpenDelay);    
        closeTask.AddSubTask(firstPayMenu.Open(), closeBeforeOpenDelay);
        closeTask.AddSubTask(allianceHelpMenu.Open(), closeBeforeOpenDelay);
        closeTask.AddSubTask(dailyActivityMenu.Open(), closeBeforeOpenDelay);    
        closeTask.AddSubTask(strongerGuideMenu.Open(), closeBeforeOpenDelay);
        closeTask.AddSubTask(campWarMenu.Open(), closeBeforeOpenDelay);
        closeTask.AddSubTask(shopMenu.Open(), closeBeforeOpenDelay);
   
        closeTask.AddSubTask(entranceMenu.Open(), closeBeforeOpenDelay);
        closeTask.AddSubTask(onlineGiftMenu.Open(), closeBeforeOpenDelay);
        var attackerMarches = App.ProxyMgr.MarchProxy.VisibleAttackersMarches();
        if (attackerMarches != null && attackerMarches.Count > 0)
        {
            closeTask.AddSubTask(attackersMenu.Open(), closeBeforeOpenDelay);    
        }
        closeTask.AddSubTask(chatMenu.Open(), closeBeforeOpenDelay);
        closeTask.AddSubTask(resourceMenu.Open(), closeBeforeOpenDelay);
        closeTask.AddSubTask(onlineGiftMenu.Open(), closeBeforeOpenDelay);
        closeTask.AddSubTask(payMenu.Open(), closeBeforeOpenDelay);    
        closeTask.AddSubTask(protectMenu.Open(), closeBeforeOpenDelay);    
        closeTask.AddSubTask(mapCoordMenu.Open(), closeBeforeOpenDelay);
        yield return closeTask.Exec();
    }

    /// <summary>
    /// Opens the event menu.
    /// </summary>
    public void OpenEventMenu(params object[] args)
    {
        // Requests are dropped while the event menu is mid-transition.
        if (eventMenu.ActivingDeactiving)
        {
            return;
        }
        // When the menu is already active, this branch switches channel instead of replaying the
        // close and open animations.
        if(eventMenu.Activated)
        {
            // Only these five views map to a channel; any other view id falls through to the
            // return with no switch.
            Dictionary<GUIViewId, EventMenuMediator.EventMenuChannel> channelDict = new Dictionary<GUIViewId, EventMenuMediator.EventMenuChannel>();

            channelDict.Add(GUIViewId.AllianceView, EventMenuMediator.EventMenuChannel.Alliance);
            channelDict.Add(GUIViewId.GeneralView, EventMenuMediator.EventMenuChannel.General);
            channelDict.Add(GUIViewId.ResearchView, EventMenuMediator.EventMenuChannel.Research);
            channelDict.Add(GUIViewId.ItemShopView, EventMenuMediator.EventMenuChannel.Item);
            channelDict.Add(GUIViewId.TroopTrainingView, EventMenuMediator.EventMenuChannel.TroopTraining);

            GUIViewId guiviewid = (GUIViewId)args[0];

            // Reading `args[1]` requires at least two arguments, or indexing throws.
            System.Object param = args[1];
            // For AllianceView with four or more arguments, `args[3]` replaces `args[1]`. For
            // example, {AllianceView, a, b, c} yields c, and {AllianceView, a} yields a.
            if (guiviewid == GUIViewId.AllianceView && args.Length > 3) {
                param = args[3];
            }

            if (channelDict.ContainsKey(guiviewid))
            {
                // The tab highlight happens first, then the switch event is posted with the
                // channel and the chosen parameter.
                eventMenuSwitch.HightItemByChannel(channelDict[guiviewid]);

                App.EventMgr.Post(EventId.EventMenuSwitch, 
                new Tupple<EventMenuMediator.EventMenuChannel, System.Object>(channelDict[guiviewid], param));
            }
            
            return;
        }
        // Set before queueing, so the flag is already true while the coroutine waits to run.
        isEventMenuAnimating = true;
        App.TaskMgr.Exec(OpenEventMenuCoroutine(args));
    }

    /// <summary>
    /// Toggles the GameObject directly with no animation; HideMapCoordMenu is the same in reverse.
    /// </summary>
    public void ShowMapCoordMenu()
    {
        Utils.SetActive(mapCoordMenu.gameObject, true);
    }

    public void HideMapCoordMenu()
    {
        Utils.SetActive(mapCoordMenu.gameObject, false);
    }

    public void OpenChatFullMenu()
    {
    }

    public void CloseChatFullMenu()
    {
    }

    /// <summary>
    /// Hides the quest menu, shows the map guide, folds the top-left row and shows the compass,
    /// creating the compass on first use.
    /// </summary>
    public void EnterMapScene()
    {
        Utils.SetActive(questMenu.gameObject, false);
        Utils.SetActive(mapGuideMenu.gameObject, true);
        ToggleTopLeftMenu(false);
        ShowHomeCompass();
    }

    public void ExitMapScene()
    {
        // On leaving the map, the quest menu comes back only when there are no city attackers.
        Utils.SetActive(questMenu.gameObject, !App.ProxyMgr.MarchProxy.HasCityAttackers());
        Utils.SetActive(mapGuideMenu.gameObject, false);
        ToggleTopLeftMenu(true);
        HideHomeCompass();
    }

    /// <summary>
    /// Every reopen waits `closeBeforeOpenDelay`. The callback subtask waits twice that, and the
    /// event-menu detach has no delay, so it is added without waiting. The flag is cleared only
    /// after all subtasks finish.
    /// </summary>
    public IEnumerator CloseEventMenuCoroutine(AfterCloseCallback callback = null)
    {
        MultiTask closeTask = new MultiTask();
        closeTask.AddSubTask(playerInfoMenu.Open(), closeBeforeOpenDelay);    
        closeTask.AddSubTask(jobMenu.Open(), closeBeforeOpenDelay);
        closeTask.AddSubTask(triggerTipsMenu.Open(), closeBeforeOpenDelay);    
        closeTask.AddSubTask(consoleMenu.Open(), closeBeforeOpenDelay);
        if (QuestMenuMediator.ShowQuestMenu())
        {
            closeTask.AddSubTask(questMenu.Open(), closeBeforeOpenDelay);
        }
        if(CityAttackedMenuMediator.ShowCityAttackerMenu())
        {
            closeTask.AddSubTask(cityAttackedMenu.Open(), closeBeforeOpenDelay);                
        }
        closeTask.AddSubTask(mapMenu.Open(), closeBeforeOpenDelay);              
        closeTask.AddSubTask(loginRewardMenu.Open(), closeBeforeOpenDelay);    
        closeTask.AddSubTask(firstPayMenu.Open(), closeBeforeOpenDelay);
        closeTask.AddSubTask(allianceHelpMenu.Open(), closeBeforeOpenDelay);
        closeTask.AddSubTask(dailyActivityMenu.Open(), closeBeforeOpenDelay);    
        closeTask.AddSubTask(strongerGuideMenu.Open(), closeBeforeOpenDelay);   
        closeTask.AddSubTask(shopMenu.Open(), closeBeforeOpenDelay);
        closeTask.AddSubTask(campWarMenu.Open(), closeBeforeOpenDelay);             
        closeTask.AddSubTask(entranceMenu.Open(), closeBeforeOpenDelay);
        closeTask.AddSubTask(onlineGiftMenu.Open(), closeBeforeOpenDelay);
        var attackerMarches = App.ProxyMgr.MarchProxy.VisibleAttackersMarches();
        if (attackerMarches != null && attackerMarches.Count > 0)
        {
            closeTask.AddSubTask(attackersMenu.Open(), closeBeforeOpenDelay);    
        }
        
        closeTask.AddSubTask(CloseEventMenuCallBackCoroutine(callback),closeBeforeOpenDelay*2);
        closeTask.AddSubTask(eventMenu.DettachGUIViewAndDeative());
        
        yield return closeTask.Exec();
        isEventMenuAnimating = false;
        
    }

    /// <summary>
    /// Wraps the callback as a coroutine so it can be scheduled inside a MultiTask with a delay. A
    /// null callback is allowed, and the coroutine ends in the same step either way.
    /// </summary>
    public IEnumerator CloseEventMenuCallBackCoroutine(AfterCloseCallback callback)
    {
        if (callback!= null)
        {
            callback();
        }
        yield break;
    }

    public void CloseEventMenu(AfterCloseCallback callback = null)
    {
        // Does nothing when the event menu is not active; unlike OpenEventMenu, there is no
        // ActivingDeactiving check here.
        if (!eventMenu.Activated)
        {
            return;
        }
        isEventMenuAnimating = true;
        App.TaskMgr.Exec(CloseEventMenuCoroutine(callback));
    }

    /// <summary>
    /// Yields a single null and ends.
    /// </summary>
    public IEnumerator TestCo()
    {
        yield return null;
    }

    /// <summary>
    /// Alternates between hiding and resuming. HideExcept(null) hides every entry in `allMenus`,
    /// because no menu's type equals null.
    /// </summary>
    public void Test()
    {
        if (_hidden)
        {
            ResumeFromHide();
            _hidden = false;
        }
        else
        {
            HideExcept(null);
            _hidden = true;
        }
    }

    /// <summary>
    /// Matches on the exact runtime type from GetType, so a subclass of a listed type is not
    /// hidden. The top-left row is hidden as well, even if none of its menus are listed.
    /// </summary>
    public void HideInclude(List<System.Type> menuTypes)
    {
        foreach (var menu in allMenus)
        {
            if (menuTypes.Contains(menu.GetType()))
            {
                menu.HideTemporally();
            }
        }
        App.GUIMgr.MainChrome.SetTopLeftIconMenuVisible(false);
        App.EventMgr.Post(EventId.MainChromeOnHide, null);
    }

    /// <summary>
    /// Exact type comparison: only menus whose runtime type equals `menuType` stay visible, and
    /// passing null hides them all.
    /// </summary>
    public void HideExcept(System.Type menuType)
    {
        foreach (var menu in allMenus)
        {
            if (menu.GetType() != menuType)
            {
                menu.HideTemporally();
            }
        }
        App.GUIMgr.MainChrome.SetTopLeftIconMenuVisible(false);
        App.EventMgr.Post(EventId.MainChromeOnHide, null);
    }

    /// <summary>
    /// Same as HideExcept but keeps every menu whose exact type is in the set; an empty set hides
    /// them all.
    /// </summary>
    public void HideExceptHashSet(HashSet<System.Type> menuTyps)
    {
        foreach (var menu in allMenus)
        {
            if (!menuTyps.Contains(menu.GetType()))
            {
                menu.HideTemporally();
            }
        }
        App.GUIMgr.MainChrome.SetTopLeftIconMenuVisible(false);
        App.EventMgr.Post(EventId.MainChromeOnHide, null);
    }

    /// <summary>
    /// Resumes every menu in `allMenus`, whichever hide method was used. The top-left row is then
    /// requested visible, but SetTopLeftIconMenuVisible still keeps it hidden while `AppEnv.IsFTE`
    /// is true.
    /// </summary>
    public void ResumeFromHide()
    {
        foreach (var menu in allMenus)
        {
            menu.ResumeFromHide();
        }
        App.GUIMgr.MainChrome.SetTopLeftIconMenuVisible(true);
        App.EventMgr.Post(EventId.MainChromeOnUnhide, null);
    }

    /// <summary>
    /// Must be run as a coroutine. The panel fades from 1 to 0 over `hideShowDuration`, and the
    /// object is deactivated only after the fade, so the fade can play.
    /// </summary>
    public IEnumerator Hide()
    {  
        UIPanel pnl = GetComponent<UIPanel>();
        MultiTask hideTask = new MultiTask();
        hideTask.AddSubTask(new UIPanelAlphaAnimation(pnl,1.0f,0.0f,hideShowDuration).DoAnimation());
        yield return hideTask.Exec();
        gameObject.SetActive(false);
        App.EventMgr.Post(EventId.MainChromeOnHide, null);
    }

    /// <summary>
    /// The object is activated first so the fade can run on it. The top-left menus are laid out
    /// again after the panel reaches full alpha.
    /// </summary>
    public IEnumerator Show()
    {
        gameObject.SetActive(true);
        UIPanel pnl = GetComponent<UIPanel>();
        MultiTask showTask = new MultiTask();
        showTask.AddSubTask(new UIPanelAlphaAnimation(pnl,0.0f,1.0f,hideShowDuration).DoAnimation());
        yield return showTask.Exec();
        LayoutTopLeftIconMenus();
        App.EventMgr.Post(EventId.MainChromeOnUnhide, null);
    }

    /// <summary>
    /// Projects the world centre of each of the three resource sprites through the current GUI
    /// camera. The Vector3 results convert to Vector2, dropping the depth component.
    /// </summary>
    public void GetResScreenPosition(out Vector2 silver, out Vector2 food, out Vector2 wood)
    {
        var cam = App.GUIMgr.currentCamera.cachedCamera;

        silver = cam.WorldToScreenPoint(resourceMenu.resourceSilver.sprSource.worldCenter);
        food = cam.WorldToScreenPoint(resourceMenu.resourceFood.sprSource.worldCenter);
        wood = cam.WorldToScreenPoint(resourceMenu.resourceWood.sprSource.worldCenter);
    }

    /// <summary>
    /// The menu must carry a UIPanel, or this throws. The same value goes to both `sortingOrder`
    /// and `depth`.
    /// </summary>
    public void ChangeMenuLayer(GameObject menu, int layer) {
        UIPanel panel = menu.GetComponent<UIPanel>();
        panel.sortingOrder = layer;
        panel.depth = layer;
    }

    /// <summary>
    /// The compass is created once, parented, started at panel alpha 0 and initialised; later calls
    /// only reactivate it and call Show.
    /// </summary>
    public void ShowHomeCompass()
    {
        if (homeCompass == null)
        {
            homeCompass = UnityEngine.Object.Instantiate<HomeCompass>(homeCompassTemplate);
            homeCompass.panel.alpha = 0;

            Utils.AddChildAndReset(gameObject, homeCompass.gameObject, true, true);
            homeCompass.Init();
        }

        homeCompass.gameObject.SetActive(true);
        homeCompass.Show();
    }

    /// <summary>
    /// Requires ShowHomeCompass to have run at least once, because `homeCompass` is null before
    /// then.
    /// </summary>
    public void RefreshHomeCompass()
    {
        homeCompass.Refresh();
    }

    /// <summary>
    /// Null-safe. The instance is deactivated but kept, so the next ShowHomeCompass reuses it.
    /// </summary>
    public void HideHomeCompass()
    {
        if (homeCompass != null)
        {
            homeCompass.Hide();
            homeCompass.gameObject.SetActive(false);
        }
    }
}
