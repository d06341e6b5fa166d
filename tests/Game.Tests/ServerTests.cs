using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

// The Player asks port 1901 for the server list, so the tests running the game servers' stand-in share one collection.
[Collection("GameServer")]
public class ServerTests
{
    const string Dialogs = "tap GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_";
    static readonly StringBuilder log = new StringBuilder();

    // A new device gets the realm screen, then the camp list and the tutorial's camp screen; a device with an account
    // picks its player on the realm list and logs in (the mail requests follow LOGIN_COMPLETE).
    [Fact]
    public void NewAndExistingDevicesLogIn()
    {
        string data = Temp(), old = Temp();
        File.WriteAllText(Path.Combine(data, "accounts.json"), "{\"dev-old\": {\"playerName\": \"Tester\", \"camp\": 1, " +
            "\"realmId\": 1, \"playerId\": \"100001\", \"userId\": \"dev-old\", \"createdAt\": 1700000000}}");
        File.WriteAllText(Path.Combine(old, "device_id"), "dev-old");
        using Process server = Start("GameServer.dll", log, "GAME_SERVER_DATA", data);
        Play(Temp(), "Empty(Clone)/Content/DefaultRealmDialog(Clone)/btnStartGame", "title_ [UILabel text=\"Choose Your Camp\"]");
        Play(old, "Empty(Clone)/Content/DefaultRealmDialog(Clone)/btnMore", "lblPlayerName [UILabel text=\"Tester\"]",
            "FadeInAndOut(Clone)/Content/RealmListDialog(Clone)/goPlayer/btnLogin");
        server.StandardInput.WriteLine("quit");
        Assert.True(server.WaitForExit(10000));
        Assert.Contains("GameServer: H_CAMP_STATUS_LIST", log.ToString());
        Assert.Contains("GameServer: H_USER_LOGIN", log.ToString());
        Assert.Contains("GameServer: H_GET_MAIL_LIST", log.ToString());
    }

    // Taps Start Game (or More) on the realm screen, waits for the text, then taps the last button and waits for the mail.
    static void Play(string persistent, string realmButton, string text, string then = null)
    {
        var output = new StringBuilder();
        using Process player = Start("Player.dll", output, "GAME_PERSISTENT_DATA_PATH", persistent);
        ShowUntil(player, output, "lblRealmName [UILabel text=\"Realm 1\"]");
        player.StandardInput.WriteLine(Dialogs + realmButton);
        ShowUntil(player, output, text);
        if (then != null) player.StandardInput.WriteLine(Dialogs + then);
        for (int i = 0; then != null && i < 30 && !Has(log, "H_GET_MAIL_LIST"); i++) Thread.Sleep(1000);
        player.StandardInput.WriteLine("quit");
        Assert.True(player.WaitForExit(30000));
    }

    static void ShowUntil(Process player, StringBuilder output, string text)
    {
        for (int i = 0; i < 90 && !Has(output, text); i++)
        {
            player.StandardInput.WriteLine("wait 1\nshow");
            Thread.Sleep(1000);
        }
        Assert.True(Has(output, text), text);
    }

    static string Temp()
    {
        return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "server-test-" + Guid.NewGuid().ToString("N"))).FullName;
    }

    static Process Start(string dll, StringBuilder output, string variable, string value)
    {
        string dir = Path.GetDirectoryName(typeof(ServerTests).Assembly.Location);
        var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(dir, dll) + "\"")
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
