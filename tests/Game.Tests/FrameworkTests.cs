using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class FrameworkTests : IDisposable
{
    // A start-up stage listening the way GStatusLoad does: its DepositLoadFinish handler posts
    // another event while it runs.
    class ProbeStatus : GStatus
    {
        public List<string> seen = new List<string>();

        public override GStatusId StatusId { get { return GStatusId.Load; } }

        public override void OnInit()
        {
            AddListener(EventId.DepositLoadFinish, param =>
            {
                seen.Add("finish " + param);
                App.EventMgr.Post(EventId.GameLoadingProgress, 100);
                seen.Add("finish handled");
            });
            AddListener(EventId.GameLoadingProgress, param => seen.Add("progress " + param));
        }
    }

    [Fact]
    public void PostedEventReachesTheStageAndEventsPostedMeanwhileFollowIt()
    {
        App.EventMgr = new EventKit.EventMgr();
        var status = new ProbeStatus();
        status.Init(null);

        App.EventMgr.Post(EventId.DepositLoadFinish, "ok");

        Assert.Equal(new[] { "finish ok", "finish handled", "progress 100" }, status.seen);
    }

    static GUIMgr made;
    GUIMgr before;
    bool swapped;

    // Other tests' bare GUIMgr comes back after each test here.
    public void Dispose()
    {
        if (swapped) App.GUIMgr = before;
    }

    // GUIMgr made once as the start-up makes it, in process; frames run on the test's thread.
    GUIMgr Gui()
    {
        PlayerHost.Init();
        before = App.GUIMgr;
        swapped = true;
        if (made == null)
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH")))
                Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "framework-tests-" + Guid.NewGuid().ToString("N")));
            if (App.EventMgr == null) App.EventMgr = new EventKit.EventMgr();
            if (App.ProxyMgr == null)
            {
                App.Init();
                App.FileDepInit();
                Run(new InitGDSTask().Exec());
            }
            if (App.ResMgr == null) App.ResMgr = new GameObject("ResMgr").AddComponent<ResMgr>();
            var init = new InitGUITask();
            Run(init.InitGUIMgr());
            Run(init.Exec());
            made = App.GUIMgr;
        }
        App.GUIMgr = made;
        return made;
    }

    // Runs the routine on TaskMgr and frames until it ends.
    static void Run(IEnumerator routine)
    {
        bool done = false;
        App.TaskMgr.Exec(routine, () => done = true);
        for (int i = 0; i < 300 && !done; i++) PlayerHost.RunFrame();
        Assert.True(done);
    }

    // Runs frames until done holds, for at most a few seconds.
    static void Until(Func<bool> done)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!done() && clock.Elapsed.TotalSeconds < 5)
        {
            PlayerHost.RunFrame();
            System.Threading.Thread.Sleep(10);
        }
    }

    // Closes every dialog once no open or close is under way.
    static void CloseAll(GUIMgr gui)
    {
        Until(() => !AnimLock(gui));
        gui.CloseAllDialogs();
        Until(() => !AnimLock(gui));
    }

    static bool AnimLock(GUIMgr gui)
    {
        return (bool)typeof(GUIMgr).GetProperty("AnimLock", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(gui);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) PlayerHost.RunFrame();
    }

    static IEnumerator OneFrame()
    {
        yield return null;
    }

    // A dialog whose prefab does not load is not opened, and the dialog asked for next still opens.
    [Fact]
    public void ADialogThatDoesNotLoadLetsTheNextOneOpen()
    {
        GUIMgr gui = Gui();
        var missing = new GUIMgr.GUIDialogInfo();
        missing.dialogId = GUIDialogId.LuckyDraw;
        missing.templateId = GUIDialogTemplateId.FadeInAndOut;
        missing.mediatorType = typeof(ConfirmationMediator);
        missing.prefabName = "LuckyDrawDialog";
        gui.RegisterDialog(missing);
        gui.OpenDialog(GUIDialogId.LuckyDraw);
        Frames(10);
        Assert.Null(gui.GetDialog(GUIDialogId.LuckyDraw));
        gui.OpenDialog(GUIDialogId.Confirmation, "next");
        Until(() => gui.GetDialog(GUIDialogId.Confirmation) != null);
        Assert.NotNull(gui.GetDialog(GUIDialogId.Confirmation));
        CloseAll(gui);
    }

    // Closing a dialog removes every subview in it.
    [Fact]
    public void ClosingADialogRemovesEachOfItsSubviews()
    {
        GUIMgr gui = Gui();
        gui.OpenDialog(GUIDialogId.Confirmation, "views");
        Until(() => gui.GetDialog(GUIDialogId.Confirmation) != null);
        GUIDialog dialog = gui.GetDialog(GUIDialogId.Confirmation).dialog;
        gui.AddSubview(dialog, dialog.gameObject, GUIViewId.ActivityPlainTextView, Vector3.zero, null);
        gui.AddSubview(dialog, dialog.gameObject, GUIViewId.AllianceBannerView, Vector3.zero, null);
        Until(() => dialog.ChildrenViews.Count == 2);
        Assert.Equal(2, dialog.ChildrenViews.Count);
        Until(() => !AnimLock(gui));
        gui.CloseDialog(GUIDialogId.Confirmation);
        Until(() => gui.GetDialog(GUIDialogId.Confirmation) == null);
        Assert.Null(gui.GetDialog(GUIDialogId.Confirmation));
        Assert.Empty(dialog.ChildrenViews);
    }

    // While CloseAllDialogs is still closing (the first dialog's afterClosing takes a frame), an open that does not
    // wait is dropped; once every dialog is closed, one opens.
    [Fact]
    public void CloseAllDialogsHoldsTheLockUntilEveryDialogIsClosed()
    {
        GUIMgr gui = Gui();
        gui.OpenDialog(GUIDialogId.Confirmation, "first", null, OneFrame());
        gui.OpenDialog(GUIDialogId.Confirmation, "second");
        Until(() => gui.GetDialogs().Count == 2 && !AnimLock(gui));
        Assert.Equal(2, gui.GetDialogs().Count);
        gui.CloseAllDialogs();
        gui.OpenDialog(GUIDialogId.Confirmation, "dropped", null, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
        Frames(10);
        Assert.Empty(gui.GetDialogs());
        gui.OpenDialog(GUIDialogId.Confirmation, "opened", null, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
        Until(() => gui.GetDialogs().Count == 1);
        Assert.Single(gui.GetDialogs());
        CloseAll(gui);
    }

    // A toaster of a type without a prefab shows nothing, and the next toaster still shows.
    [Fact]
    public void AToasterOfATypeWithoutPrefabLetsTheNextOneShow()
    {
        GUIMgr gui = Gui();
        var none = new Toaster.ToasterInfo();
        none.toasterType = Toaster.ToasterType.MandAExpire;
        gui.ShowToaster(none);
        Frames(10);
        gui.ShowTextToaster("next");
        Until(() => Array.Exists(gui.toaster.GetComponentsInChildren<TextToaster>(), t => t.lblDesc.text == "next"));
        Assert.Contains(gui.toaster.GetComponentsInChildren<TextToaster>(), t => t.lblDesc.text == "next");
    }

    // A reward toaster of a type without a prefab ends its chain: the reward layer goes and the next reward may show.
    [Fact]
    public void ARewardToasterOfATypeWithoutPrefabEndsItsChain()
    {
        GUIMgr gui = Gui();
        var none = new Toaster.ToasterInfo();
        none.toasterType = Toaster.ToasterType.MandAExpire;
        gui.ShowQuestRewardToaster(none);
        Until(() => !gui.IsShowQuestToaster());
        Assert.False(gui.IsShowQuestToaster());
        Assert.False(gui.toasterReword.activeSelf);
    }
}
