/*
 * Slides an event menu panel between closed, open and active positions, fades a dimming mask
 * behind it and keeps a companion switch in step. ResetContentWidth derives every position and the
 * open and close animations from the content width. InitMenu runs it once, and AfterAttachGUIView
 * runs it again with the sub view's width. Activation starts from a menu region click, waits until
 * that reset clears the flag SetFlags raises, then slides in with the mask. Deactivation waits for
 * scrolling to stop, slides right or left by scroll offset, hides the mask and closes and destroys
 * the switch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EventMenuClick : ChromeIconsMenuWithPanelOrder
{
    /// <summary>
    /// One menu entry: label, sprite, atlas, the channel it opens and the click callback; the
    /// constructor leaves highlighted false.
    /// </summary>
    public class EventMenuItemInfo
    {
        public string menuDesc;
        public string menuSprite;
        public System.Action<object> onClickHandler;
        public EventMenuMediator.EventMenuChannel channel;
        public UIAtlas atlas;
        public bool highlighted;
        public EventMenuItemInfo(string desc, string spr, UIAtlas menuAtlas, EventMenuMediator.EventMenuChannel arg, System.Action<object> onClick = null)
        {
            menuDesc = desc;
            menuSprite = spr;
            onClickHandler = onClick;
            channel = arg;
            atlas = menuAtlas;
        }
    }

    // header & tail width.
    public int menuRegionWidth = 50;
    public int headerTailWidth = 300;
    // content Width exclude tail width.
    public int contentWidth = 1950;
    public int contentBorder = 50;
    public int xOffsetWhileLocked = -30;
    public float slideAnimDuration = 0.1f;
    public float hideShowDuration = 0.1f;

    public MenuRegion menuRegion;
    public GameObject scrollRegion;
    public UISprite sprMask;
    public GameObject mask;
    public EventMenuSwitch menuSwitch;

    public System.Func<List<EventMenuItemInfo>> getInfosHandler;
    /// <summary>
    /// Cached by ResetContentWidth; the positions below all sit at y = posY and are recomputed
    /// there, with initPos and openPos given the same value.
    /// </summary>
    private Vector2 screenSize;
    private Vector2 initPos;
    private Vector2 openPos;
    private Vector2 activePos;
    private Vector2 leftDeactivePos;

    private GUIAnchor layout;

    // a flags for ScrollView action.
    private bool _scrollMoving = false;

    private bool _isScroll;
    /// <summary>
    /// Raised by SetFlags and cleared by ResetContentWidth; ActiveImp waits while it is true, so
    /// the active slide never uses positions from an older content width.
    /// </summary>
    private bool _activeAnimReseting = false;

    public float posY;
    public UISprite sprTail;

    public override void InitMenu (Chrome chrome)
    {
        base.InitMenu (chrome);

        // get handle of switch.
        menuSwitch = (_parent as MainChrome).eventMenuSwitch;
        menuSwitch.eventMenu = this;
      
        // set parent anchor.
        scrollRegion.GetComponent<GUIAnchor>().ParentAnchor = chrome.GetComponent<GUIAnchor>();
        layout = Utils.GetLayoutFromGUIView(this);
        scrollRegion.GetComponent<ScrollView>().onStoppedMoving = OnScrollMovingStopped;
        scrollRegion.GetComponent<ScrollView>().onDragStarted = OnScrollDragStarted;
        scrollRegion.GetComponent<EventMenuScrollRegion>().onClickHandler = OnMaskClick;
        // set parent anchor for mask.
        mask.GetComponent<GUIAnchor>().ParentAnchor = chrome.GetComponent<GUIAnchor>();
        ResetContentWidth(contentWidth, false);
    }

    public void OnScrollMovingStopped()
    {
        _scrollMoving = false;
    }

    public void OnScrollDragStarted()
    {
        _scrollMoving = true;
    }

    public bool ScrollMoving
    {
        get { return _scrollMoving; }
    }

    /// <summary>
    /// Fades mask alpha between 0 and 0.6; on show the mask is zeroed before being activated, and
    /// on hide it is deactivated only after the fade.
    /// </summary>
    public IEnumerator ShowMask(bool val)
    {
        BaseAnimation alphaAnim = null;
        if (val) {
            sprMask.alpha = 0f;
            mask.SetActive(true);
        }

        if (val) {
            alphaAnim = new FloatPropertyUpdateAnimation(sprMask, 0f, .6f, "alpha", slideAnimDuration);
        } else {
            alphaAnim = new FloatPropertyUpdateAnimation(sprMask, 0.6f, 0f, "alpha", slideAnimDuration);
        }

        yield return alphaAnim.DoAnimation();
        
        if (!val) {
            mask.SetActive(false);
            sprMask.alpha = 0f;
        }
    }

    public IEnumerator ActiveImp()
    {
        while (_activeAnimReseting) {
            yield return null;
        }
        
        GUIAnchorSlideAnimation menuSlideAnim = new GUIAnchorSlideAnimation(layout, openPos, activePos, slideAnimDuration);
        yield return menuSlideAnim.DoAnimation();
       
        EnableScroll(_isScroll);
        App.EventMgr.Post(EventId.EventMenuEndAnimation, null);
        yield break;
    }

    /// <summary>
    /// With the defaults the layout is 50 + 2 * 300 + 1950 = 2600 wide, and initPos.x = openPos.x =
    /// 2300. On a 1920-wide screen activePos.x = 2600 - 1920 = 680; on a 3000-wide screen it is
    /// -(3000 - 2600) / 2 = -200, which centres the narrower layout. Must run before any slide,
    /// since every animation here reads these positions.
    /// </summary>
    public void ResetContentWidth(int width, bool activing)
    {
        contentWidth = width;
        screenSize = App.GUIMgr.ScreenSize;
        layout.Width = menuRegionWidth + headerTailWidth * 2 + contentWidth;
        initPos = new Vector2(layout.Width - headerTailWidth, posY);
        openPos = new Vector2(layout.Width - headerTailWidth, posY);
        if (layout.Width > screenSize.x) {
            activePos = new Vector2(layout.Width - screenSize.x, posY);
        } else {
            activePos = new Vector2(-(screenSize.x - layout.Width) / 2, posY);
        }
        // With scrolling off, 680 becomes 650 under the default -30 offset.
        if (!_isScroll) {
            activePos = new Vector2(activePos.x + xOffsetWhileLocked, activePos.y);
        }

 
        _activeAnimReseting = false;
        leftDeactivePos = new Vector2(-screenSize.x, posY);
        
        layout.Position = activing ? openPos : initPos;
        Utils.SetTransformX(sprTail.transform, layout.Width - headerTailWidth);
        
        BoxCollider boxCollider = scrollRegion.GetComponent<BoxCollider>();
        boxCollider.size = new Vector3(layout.Size.x, layout.Size.y, 1f);
        boxCollider.center = new Vector3(layout.Size.x / 2, layout.Size.y / -2, 0);
        
        // init menu click
        menuRegion.onClickHandler -= OnClickMenuHandler;
        // The removal above keeps a single subscription when this method runs again.
        menuRegion.onClickHandler += OnClickMenuHandler;

        // init Animation objects.
        openingAnim = new GUIAnchorSlideAnimation(layout, initPos, openPos, openDuration);
        closingAnim = new GUIAnchorSlideAnimation(layout, openPos, initPos, closeDuration);
    }

    private void OnClickMenuHandler(object sender, System.EventArgs arg)
    {
        App.TaskMgr.Exec(Active());
    }

    /// <summary>
    /// Toggles the ScrollView and its collider together and always resets the bounds, centred at
    /// menuRegionWidth + 300 + contentWidth / 2 (1325 with the defaults) and as wide as the larger
    /// of layout and screen.
    /// </summary>
    private void EnableScroll(bool val)
    {
        ScrollView thisScroll = scrollRegion.GetComponent<ScrollView>();
        
        BoxCollider boxCollider = scrollRegion.GetComponent<BoxCollider>();
        thisScroll.enabled = val;
        boxCollider.enabled = val;
        
        Vector3 panelCenter = new Vector3(menuRegionWidth + 300 + contentWidth / 2, layout.Size.y / -2, 0);
        Vector3 panelSize = new Vector3(layout.Size.x > App.GUIMgr.ScreenSize.x ? layout.Size.x : App.GUIMgr.ScreenSize.x,
                                        layout.Size.y,
                                        1f);
        Bounds bounds = new Bounds(panelCenter, panelSize);
        
        thisScroll.SetBounds(bounds);
    }

    private IEnumerator WaitForScrollStopMoving()
    {
        while (_scrollMoving)
        {
            yield return null;
        }
        
        yield break;
    }
    
    /// <summary>
    /// Early returns leave the menu open: a pending alliance cancel-input flag is consumed instead,
    /// and clicks are ignored while an FTEMask exists, during activation or deactivation, or while
    /// scrolling. After a close request the mask button stays disabled until Active re-enables it,
    /// so repeat clicks do nothing.
    /// </summary>
    public void OnMaskClick()
    {
        if (App.ProxyMgr.AllianceProxy.cancelInputFlag)
        {
            App.ProxyMgr.AllianceProxy.cancelInputFlag = false;
            return;
        }

        if (SingleInstanceComponent<FTEMask>.Get()) {
            return;
        }

        if (this.ActivingDeactiving || _scrollMoving) {
            return;
        }

        App.GUIMgr.MainChrome.CloseEventMenu(null);

        UIButton btnScript = mask.GetComponent<UIButton>();
        if (btnScript != null) {
            btnScript.enabled = false;
        }
    }

    /// <summary>
    /// The scroll region returns to x = 0 in time proportional to its offset: with activePos.x 680
    /// and openPos.x 2300 the span is -1620, so an offset of -810 takes |0.1 / -1620 * -810| = 0.05
    /// s. The layout then slides from activePos back to openPos.
    /// </summary>
    public IEnumerator SlideToRight()
    {
        EnableScroll(false);

        float animDuration = System.Math.Abs(slideAnimDuration / (activePos.x - openPos.x) *
                                             scrollRegion.transform.localPosition.x);

        BaseAnimation slideAnim = new GoSlideAnimation(scrollRegion, scrollRegion.transform.localPosition,
                                                       new Vector3(0f, 0f, 0f), animDuration);

        slideAnim.easeType = GoEaseType.Linear;

        yield return slideAnim.DoAnimation();

        Vector2 endPos = new Vector2(openPos.x, openPos.y);

        slideAnim = new GUIAnchorSlideAnimation(layout, activePos, endPos, slideAnimDuration);

        yield return slideAnim.DoAnimation();
    }
    
    /// <summary>
    /// Slides off one screen width to the left, then snaps to initPos with the scroll offset at 0
    /// and plays the opening animation, ending at openPos just as SlideToRight does.
    /// </summary>
    public IEnumerator SlideToLeft()
    {
        BaseAnimation slideAnim = new GUIAnchorSlideAnimation(layout, layout.position, leftDeactivePos,
                                                              slideAnimDuration);
        EnableScroll(false);
        yield return slideAnim.DoAnimation();

        layout.Position = initPos;
        Utils.SetTransformX(scrollRegion.transform, 0f);
        
        yield return openingAnim.DoAnimation();
    }
    
    /// <summary>
    /// There is no yield here, so both fade-outs are built when Hide is called and the combined
    /// enumerator is returned for the caller to run; Show mirrors it.
    /// </summary>
    public IEnumerator Hide()
    {
       
        UIPanel thisPanel = GetComponent<UIPanel>();
        UIPanel switchPanel = menuSwitch.GetComponent<UIPanel>();
        MultiTask task = new MultiTask();
        task.AddSubTask(new UIPanelAlphaAnimation(thisPanel, 1f, 0f, hideShowDuration).DoAnimation());
        task.AddSubTask(new UIPanelAlphaAnimation(switchPanel, 1f, 0f, hideShowDuration).DoAnimation());
        return task.Exec();
    }
    
    public IEnumerator Show()
    {
        UIPanel thisPanel = GetComponent<UIPanel>();
        UIPanel switchPanel = menuSwitch.GetComponent<UIPanel>();
        MultiTask task = new MultiTask();
        task.AddSubTask(new UIPanelAlphaAnimation(thisPanel, 0f, 1f, hideShowDuration).DoAnimation());
        task.AddSubTask(new UIPanelAlphaAnimation(switchPanel, 0f, 1f, hideShowDuration).DoAnimation());
        return task.Exec();
    }

    public override void HideTemporally()
    {
        base.HideTemporally();
        menuSwitch.HideTemporally();
    }

    public override void ResumeFromHide()
    {
        base.ResumeFromHide();
        menuSwitch.ResumeFromHide();
    }
    
    /// <summary>
    /// Resizes to the sub view's width plus contentBorder on each side, e.g. 1200 + 2 * 50 = 1300,
    /// placing the layout at openPos; the switch panel is sorted one above this panel so it draws
    /// on top.
    /// </summary>
    protected override IEnumerator AfterAttachGUIView(params object[] args)
    {
        // load switch info.
        yield return menuSwitch.Init(getInfosHandler());
       
        // reset content width.
        ResetContentWidth((int)Utils.GetLayoutFromGUIView(_subView).Width + 2 * contentBorder, true);

        // adjust switch sorting order.
        UIPanel pnl = GetComponent<UIPanel>();
        menuSwitch.GetComponent<UIPanel>().sortingOrder = pnl.sortingOrder+1;
        
        // just wait it finish.
        MultiTask switchAndFooterTask = new MultiTask();
        switchAndFooterTask.AddSubTask(menuSwitch.Open());
        yield return switchAndFooterTask.Exec();
    }
    
    protected override Vector2 GetPosition()
    {
        return new Vector2(contentBorder, -10);
    }

    protected override void SetFlags(params object[] args)
    {
        _activeAnimReseting = true;
    }

    /// <summary>
    /// Runs the slide and the mask fade-in in parallel, then re-enables the mask button that
    /// OnMaskClick disabled.
    /// </summary>
    protected override IEnumerator Active(params object[] args)
    {
        App.EventMgr.Post(EventId.CloseFullScreenDialogWhenEventMenuOpen, null);
        App.SoundMgr.Play("se_other_expand", -1, 0);
        // slide in animation.
        MultiTask activeTask = new MultiTask();
        activeTask.AddSubTask(ActiveImp());
        
        // show mask.
        activeTask.AddSubTask(ShowMask(true));
        
        yield return activeTask.Exec();

        UIButton btnScript = mask.GetComponent<UIButton>();
        if (btnScript != null) {
            btnScript.enabled = true;
        }
    }

    protected override IEnumerator DeactiveImp()
    {
        App.SoundMgr.Play("se_other_fold", -1, 0);
        yield return WaitForScrollStopMoving();

        // judging weader content width large than dialog width.
        MultiTask slideTask = new MultiTask();
        // scrollFactor is minus half the overflow: a 2600-wide layout on a 1920 screen gives -340.
        // A narrower layout, or an offset above -340 such as -100, slides right; an offset of -340
        // or below slides left off screen.
        float scrollFactor = (layout.Width - screenSize.x) / -2;
        if (screenSize.x > layout.Width || scrollRegion.transform.localPosition.x > scrollFactor) {
            slideTask.AddSubTask(SlideToRight());
        } else {
            slideTask.AddSubTask(SlideToLeft());
        }

        // hide mask.
        slideTask.AddSubTask(ShowMask(false));
        // close switch
        slideTask.AddSubTask(menuSwitch.Close());

        // The switch is destroyed only after all three parallel steps finish.
        yield return slideTask.Exec();
        yield return menuSwitch.Destroy();
        yield break;
    }
}
