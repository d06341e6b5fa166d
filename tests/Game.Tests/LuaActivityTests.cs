using Xunit;

// The activities Lua runs, from the login pushes of the stand-in's account: the activity in the list of the activity
// dialog (the chrome's event entrance), its Lua-drawn panel, a claim or buy going out and the answer shown.
[Collection("GameServer")]
public class LuaActivityTests
{
    const string Dialog = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_Empty(Clone)/Content/ActivityDialog(Clone)";

    // Opens the activity dialog, taps the list row named name and returns the panel's show.
    static string Open(GameSession s, string name, string panel)
    {
        s.LogIn();
        s.Type("tap GUIMgr(Clone)/uiContainer/MainChrome(Clone)/EventEntranceMenu(Clone)/btnIcon");
        string list = s.WaitFor("text=\"" + name + "\"", 30, Dialog + "/listActivityMenuList");
        int row = list.Substring(0, list.IndexOf("text=\"" + name + "\"")).Split("ActivityListItem(Clone)").Length - 2;
        s.Type("tap " + Dialog + "/listActivityMenuList/ActivityListItem(Clone)[" + row + "]");
        return s.WaitFor(panel + "(Clone)", 30, Dialog + "/transSubViewRoot");
    }

    static string Tap(GameSession s, string panel, string row, string shown)
    {
        // A tap within the game's click interval of the last one takes no click.
        s.Type("wait 1");
        s.Type("tap " + Dialog + "/transSubViewRoot/" + panel + "(Clone)/Grid/" + row + "/btnClaim");
        return s.WaitFor(shown, 30, Dialog + "/transSubViewRoot");
    }

    [Fact]
    public void ShortTermActivityShowsItsTiersAndGameTableAndClaims()
    {
        using (var s = new GameSession())
        {
            string panel = Open(s, "Online Time", "ActivityOnlineTimeLayout");
            Assert.Contains("lblProcess [UILabel text=\"Progress: 12\"]", panel);
            Assert.Contains("text=\"60: gold x30 (todo)\"", panel);
            Assert.Contains("text=\"Online 30 min, level 5: gift 2\"", panel);

            Tap(s, "ActivityOnlineTimeLayout", "Row1", "text=\"10: food_1000 x1 (done)\"");
            Assert.Contains("H_CLAIM_PLAYER_SHORTERM_ACTIVITY_REWARD", s.ServerOutput);
        }
    }

    [Fact]
    public void LoopChargeShowsItsTiersAndClaims()
    {
        using (var s = new GameSession())
        {
            string panel = Open(s, "Recharge Loop", "activityLoopChargeLayout");
            Assert.Contains("text=\"50: gold x60 (claim)\"", panel);

            Tap(s, "activityLoopChargeLayout", "Row1", "text=\"50: gold x60 (done)\"");
            Assert.Contains("H_PUT_CLAIM_SUMRECHARGE", s.ServerOutput);
        }
    }

    [Fact]
    public void TimeLimitPurchaseShowsItsGiftsAndBuys()
    {
        using (var s = new GameSession())
        {
            string panel = Open(s, "dialog.limited_purchase.title", "ActivityTimeLimitPurchaseLayout");
            Assert.Contains("lblName [UILabel text=\"Flash Sale\"]", panel);

            Tap(s, "ActivityTimeLimitPurchaseLayout", "Row1", "bought 1/2");
            Assert.Contains("H_BUY_TIME_LIMIT_PURCHASE_GIFT", s.ServerOutput);
        }
    }
}
