using Xunit;

// The city's jobs as a user runs them from the job menu; the costs, times and gold shown come from the tables and the
// stand-in's replies.
[Collection("GameServer")]
public class CityJobTests
{
    const string Chrome = "GUIMgr(Clone)/uiContainer/MainChrome(Clone)/";
    const string Dialog = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_FadeInAndOut(Clone)/Content/";
    const string Channel = Chrome + "EventMenuClick(Clone)/subViewContent/";

    [Fact]
    public void BuildOnAFreeSlotAndFinishWithGold()
    {
        string item = Dialog + "BuildingListDialog(Clone)/gridView/Content/itemTemplate(Clone)[0]/";
        using (var s = new GameSession())
        {
            s.LogIn();
            s.Type("tap " + Chrome + "JobMenu(Clone)/BuildingAnch/JobTemplate(Clone)/collider");
            s.WaitFor("labelName [UILabel text=\"Farm\"]", 30, item + "labelName");
            s.Type("tap " + item + "buttonBuild");
            s.WaitFor("text=\"09:5", 30, item + "labelRemainingTime");
            s.Type("tap " + item + "buttonAccelrate");
            // (600 s left - 300 s free) at instant_finish_1hour_gold 20 is 2 gold.
            s.WaitFor("text=\"2\"", 30, Dialog + "InstantFinishDialog(Clone)/lblGoldDemand");
            s.Type("tap " + Dialog + "InstantFinishDialog(Clone)/btnInstant");
            s.WaitFor("0/2", 30, Chrome + "JobMenu(Clone)/BuildingAnch/JobTemplate(Clone)/lblJobCount");
            Assert.Contains("H_PUT_INSTNANT_JOB", s.ServerOutput);
        }
    }

    [Fact]
    public void TrainInfantry()
    {
        string view = Channel + "TroopTrainingView(Clone)/";
        using (var s = new GameSession())
        {
            s.LogIn();
            s.Type("tap " + Chrome + "JobMenu(Clone)/TrainingAnch/JobTemplate(Clone)/collider");
            // 100 (the camp's train capacity) x 20 food.
            s.WaitFor("text=\"2000\"", 30, view + "lblCost");
            s.Type("tap " + view + "btnTrain");
            s.WaitFor("text=\"09:5", 30, view + "lblTimeRemain");
        }
    }

    [Fact]
    public void ResearchConstructionSpeed()
    {
        string info = Dialog + "ResearchInfoDialog(Clone)/";
        using (var s = new GameSession())
        {
            s.LogIn();
            s.Type("tap " + Chrome + "JobMenu(Clone)/ResearchAnch/JobTemplate(Clone)/collider");
            s.WaitFor("slotTemplate(Clone)", 30, Channel + "ResearchView(Clone)/dragContent");
            s.Type("tap " + Channel + "ResearchView(Clone)/dragContent/slotTemplate(Clone)");
            s.WaitFor("Academy Lv.1", 30, info + "lblRequire");
            s.Type("tap " + info + "researchBtn");
            s.WaitFor("text=\"09:5", 30, info + "lblJobTime");
        }
    }
    // A new device's tutorial: the camp is chosen, the narration speaks and a tap on the mask goes on to the offline city.
    [Fact]
    public void NewAccountTutorialReachesTheOfflineCity()
    {
        string camp = "tap GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_Empty(Clone)/Content/ChooseCampDialog(Clone)/";
        using (var s = new GameSession(existingAccount: false))
        {
            s.WaitFor("DefaultRealmDialog(Clone)");
            s.Type("tap GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_Empty(Clone)/Content/DefaultRealmDialog(Clone)/btnStartGame");
            s.WaitFor("ChooseCampDialog(Clone)");
            s.Type(camp + "signpost_button_0");
            s.Type("wait 2");
            s.Type(camp + "detail_root_/btnConfirm");
            s.WaitFor("text=\"我向着", 30, "GUIMgr(Clone)/uiContainer/FTEMask(Clone)/narrationWords");
            for (int i = 0; i < 3; i++) s.Type("tap GUIMgr(Clone)/uiContainer/FTEMask(Clone)/fteCollider\nwait 2");
            s.WaitFor("CityMediator]", 60, "CityView");
        }
    }
}
