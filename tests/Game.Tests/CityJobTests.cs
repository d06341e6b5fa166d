using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

// The city's jobs as a user runs them: an existing player logs in against the game servers' stand-in and acts through
// the job menu; the shown costs, times and gold come from the tables and the stand-in's replies.
[Collection("GameServer")]
public class CityJobTests
{
    const string Chrome = "GUIMgr(Clone)/uiContainer/MainChrome(Clone)/";
    const string Dialog = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_FadeInAndOut(Clone)/Content/";
    const string Channel = Chrome + "EventMenuClick(Clone)/subViewContent/";

    [Fact]
    public void BuildOnAFreeSlotAndFinishWithGold()
    {
        string list = Dialog + "BuildingListDialog(Clone)/gridView/Content/itemTemplate(Clone)/";
        string log = Play("H_PUT_INSTNANT_JOB",
            "tap " + Chrome + "JobMenu(Clone)/BuildingAnch/JobTemplate(Clone)/collider", "wait 3",
            "show " + list + "labelName", "tap " + list + "buttonBuild", "wait 3",
            "tap " + list + "buttonAccelrate", "wait 3",
            "show " + Dialog + "InstantFinishDialog(Clone)/lblGoldDemand",
            "tap " + Dialog + "InstantFinishDialog(Clone)/btnInstant", "wait 3",
            "show " + Chrome + "JobMenu(Clone)/BuildingAnch/JobTemplate(Clone)/lblJobCount");
        Assert.Contains("labelName [UILabel text=\"Farm\"]", log);
        Assert.Contains("lblGoldDemand [UILabel text=\"2\"", log); // (600 s - 300 free) at 20 gold an hour
        Assert.Contains("lblJobCount [UILabel text=\"[000000]0/2\"]", log);
    }

    [Fact]
    public void TrainInfantry()
    {
        string view = Channel + "TroopTrainingView(Clone)/";
        string log = Play("H_TRAIN_UNIT",
            "tap " + Chrome + "JobMenu(Clone)/TrainingAnch/JobTemplate(Clone)/collider", "wait 4",
            "show " + view + "lblCost", "tap " + view + "btnTrain", "wait 3", "show " + view + "lblTimeRemain");
        Assert.Contains("lblCost [UILabel text=\"2000\"]", log); // 100 (the camp's train capacity) x 20 food
        Assert.Contains("lblTimeRemain [UILabel text=\"09:5", log);
    }

    [Fact]
    public void ResearchConstructionSpeed()
    {
        string info = Dialog + "ResearchInfoDialog(Clone)/";
        string log = Play("H_UPGRADE_RESEARCH",
            "tap " + Chrome + "JobMenu(Clone)/ResearchAnch/JobTemplate(Clone)/collider", "wait 4",
            "tap " + Channel + "ResearchView(Clone)/dragContent/slotTemplate(Clone)", "wait 3",
            "show " + info + "lblRequire", "tap " + info + "researchBtn", "wait 3", "show " + info + "lblJobTime");
        Assert.Contains("lblRequire [UILabel text=\"[ffffff]Academy Lv.1[-]\"]", log);
        Assert.Contains("lblJobTime [UILabel text=\"09:5", log);
    }

    // Logs the account "Tester" in from the realm list, types the lines, and returns the Player's output once the
    // stand-in has answered the request named.
    static string Play(string request, params string[] lines)
    {
        string data = Temp(), persistent = Temp();
        File.WriteAllText(Path.Combine(data, "accounts.json"), "{\"dev-old\": {\"playerName\": \"Tester\", \"camp\": 1, " +
            "\"realmId\": 1, \"playerId\": \"100001\", \"userId\": \"dev-old\", \"createdAt\": 1700000000}}");
        File.WriteAllText(Path.Combine(persistent, "device_id"), "dev-old");
        var log = new StringBuilder();
        var output = new StringBuilder();
        using Process server = Start("GameServer.dll", log, "GAME_SERVER_DATA", data);
        using Process player = Start("Player.dll", output, "GAME_PERSISTENT_DATA_PATH", persistent);
        string realm = "tap GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_";
        Until(player, output, "lblRealmName [UILabel text=\"Realm 1\"]", "show");
        player.StandardInput.WriteLine(realm + "Empty(Clone)/Content/DefaultRealmDialog(Clone)/btnMore\nwait 3");
        player.StandardInput.WriteLine(realm + "FadeInAndOut(Clone)/Content/RealmListDialog(Clone)/goPlayer/btnLogin");
        Until(player, output, "JobMenuMediator]", "show " + Chrome + "JobMenu(Clone)");
        foreach (string line in lines) player.StandardInput.WriteLine(line);
        for (int i = 0; i < 60 && !Has(log, "GameServer: " + request); i++) Thread.Sleep(1000);
        player.StandardInput.WriteLine("wait 1\nquit");
        Assert.True(player.WaitForExit(60000));
        server.StandardInput.WriteLine("quit");
        Assert.True(server.WaitForExit(10000));
        Assert.Contains("GameServer: " + request, log.ToString());
        return output.ToString();
    }

    static void Until(Process player, StringBuilder output, string text, string show)
    {
        for (int i = 0; i < 90 && !Has(output, text); i++)
        {
            player.StandardInput.WriteLine("wait 1\n" + show);
            Thread.Sleep(1000);
        }
        Assert.True(Has(output, text), text);
    }

    static string Temp()
    {
        return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "city-test-" + Guid.NewGuid().ToString("N"))).FullName;
    }

    static Process Start(string dll, StringBuilder output, string variable, string value)
    {
        var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, dll) + "\"")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
        };
        info.Environment["GAME_SERVER_HOST"] = "127.0.0.1";
        info.Environment[variable] = value;
        Process p = Process.Start(info);
        p.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
        p.ErrorDataReceived += (s, e) => { };
        p.BeginOutputReadLine();
        p.BeginErrorReadLine();
        return p;
    }

    static bool Has(StringBuilder output, string text)
    {
        lock (output) return output.ToString().Contains(text);
    }
}
