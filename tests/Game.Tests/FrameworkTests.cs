using System.Collections.Generic;
using Xunit;

public class FrameworkTests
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
        // A fresh EventMgr, so no listener left by another test hears these posts.
        App.EventMgr = new EventKit.EventMgr();
        var status = new ProbeStatus();
        status.Init(null);

        App.EventMgr.Post(EventId.DepositLoadFinish, "ok");

        // The progress posted inside the handler arrives only after that handler has finished, not
        // nested within it.
        Assert.Equal(new[] { "finish ok", "finish handled", "progress 100" }, status.seen);
    }
}
