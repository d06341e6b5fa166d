using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

// The tests run one at a time: those in process share the game's static state (its tables, App), and those that start
// the game server's stand-in share the ports the client uses.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

[CollectionDefinition("GameServer")]
public class GameServerCollection { }

/// <summary>
/// The game server's stand-in and the Player as processes, driven with the Player's typed lines as a user would.
/// A new session starts with an empty persistent folder; Restart starts the Player again on the same folder.
/// </summary>
public sealed class GameSession : IDisposable
{
    static readonly string dir = Path.GetDirectoryName(typeof(GameSession).Assembly.Location);
    const string Dialogs = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_";
    public readonly string Persistent = Path.Combine(Path.GetTempPath(), "game-session-" + Guid.NewGuid().ToString("N"));
    public readonly string Data = Path.Combine(Path.GetTempPath(), "game-server-" + Guid.NewGuid().ToString("N"));
    readonly StringBuilder serverOutput = new StringBuilder();
    readonly StringBuilder output = new StringBuilder();
    readonly StringBuilder log = new StringBuilder();
    Process server, player;
    readonly string servedFiles;

    /// <summary>
    /// With existingAccount, the server already holds the account "Tester" (camp 1, realm 1) for this Player's device.
    /// </summary>
    public GameSession(bool existingAccount = true, bool startPlayer = true, string servedFiles = null)
    {
        this.servedFiles = servedFiles;
        Directory.CreateDirectory(Persistent);
        Directory.CreateDirectory(Data);
        if (existingAccount)
        {
            File.WriteAllText(Path.Combine(Data, "accounts.json"), "{\"dev-tester\": {\"playerName\": \"Tester\", " +
                "\"playerIcon\": \"Defalut_01\", \"camp\": 1, \"realmId\": 1, \"playerId\": \"100001\", \"userId\": \"dev-tester\", " +
                "\"createdAt\": 1700000000}}");
            File.WriteAllText(Path.Combine(Persistent, "device_id"), "dev-tester");
        }
        server = Start("GameServer.dll", serverOutput);
        WaitUntil(() => Contains(serverOutput, "GameServer: http"), 30);
        if (startPlayer) StartPlayer();
    }

    public void StartPlayer()
    {
        lock (output) output.Clear();
        lock (log) log.Clear();
        player = Start("Player.dll", output, log);
    }

    /// <summary>
    /// Logs the existing account in from the realm screen (More, then its player on the realm list) and waits for the
    /// city's chrome; returns that show.
    /// </summary>
    public string LogIn()
    {
        WaitFor("DefaultRealmDialog(Clone)");
        Type("tap " + Dialogs + "Empty(Clone)/Content/DefaultRealmDialog(Clone)/btnMore");
        WaitFor("lblPlayerName [UILabel text=\"Tester\"]");
        // A tap sooner than the click interval after the last one is not taken.
        Type("wait 1");
        Type("tap " + Dialogs + "FadeInAndOut(Clone)/Content/RealmListDialog(Clone)/goPlayer/btnLogin");
        return WaitFor("lblTitle [UILabel text=\"Tester\"]");
    }

    /// <summary>What the server's stand-in printed so far.</summary>
    public string ServerOutput
    {
        get { lock (serverOutput) return serverOutput.ToString(); }
    }

    /// <summary>Quits the Player and starts it again on the same persistent folder.</summary>
    public void Restart()
    {
        Quit(player);
        StartPlayer();
    }

    public void Server(string line)
    {
        server.StandardInput.WriteLine(line);
    }

    public void StopServer()
    {
        Quit(server);
    }

    /// <summary>Types one line into the Player.</summary>
    public void Type(string line)
    {
        player.StandardInput.WriteLine(line);
    }

    /// <summary>Everything the Player printed since it started (or since the last Mark).</summary>
    public string Output
    {
        get { lock (output) return output.ToString(); }
    }

    /// <summary>What the Player wrote to its log (standard error) since it started.</summary>
    public string Log
    {
        get { lock (log) return log.ToString(); }
    }

    public void Mark()
    {
        lock (output) output.Clear();
    }

    /// <summary>
    /// Shows the tree (or the object at path) once a second until a show prints text; returns that show's lines.
    /// </summary>
    public string WaitFor(string text, int seconds = 90, string path = "")
    {
        string found = null;
        WaitUntil(() =>
        {
            string shown = Show(path);
            if (shown != null && shown.Contains(text)) found = shown;
            return found != null;
        }, seconds);
        Assert.True(found != null, "not shown within " + seconds + " s: " + text + "\n" + Output);
        return found;
    }

    /// <summary>One show of the tree (or of the object at path): its lines, or null if the Player did not answer.</summary>
    public string Show(string path = "")
    {
        Mark();
        Type("show " + path);
        // The wait's echo follows the whole show block.
        Type("wait 0");
        string shown = null;
        WaitUntil(() =>
        {
            string s = Output;
            int start = s.IndexOf("> show"), end = s.IndexOf("> wait 0");
            if (start >= 0 && end > start) shown = s.Substring(start, end - start);
            return shown != null;
        }, 20, 100);
        return shown;
    }

    public void Dispose()
    {
        Quit(player);
        Quit(server);
        try { Directory.Delete(Persistent, true); Directory.Delete(Data, true); } catch (Exception) { }
    }

    Process Start(string dll, StringBuilder into, StringBuilder errors = null)
    {
        var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(dir, dll) + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        info.Environment["GAME_SERVER_HOST"] = Environment.GetEnvironmentVariable("GAME_SERVER_HOST") ?? "127.0.0.1";
        info.Environment["GAME_PERSISTENT_DATA_PATH"] = Persistent;
        info.Environment["GAME_SERVER_DATA"] = Data;
        if (servedFiles != null) info.Environment["GAME_SERVER_FILES"] = servedFiles;
        info.Environment["PLAYER_EOF_SECONDS"] = "0";
        Process p = Process.Start(info);
        p.OutputDataReceived += (s, e) => { lock (into) into.AppendLine(e.Data); };
        p.ErrorDataReceived += (s, e) => { if (errors != null) lock (errors) errors.AppendLine(e.Data); };
        p.BeginOutputReadLine();
        p.BeginErrorReadLine();
        return p;
    }

    static void Quit(Process p)
    {
        if (p == null || p.HasExited) return;
        try { p.StandardInput.WriteLine("quit"); } catch (IOException) { }
        if (!p.WaitForExit(20000)) p.Kill(true);
        p.WaitForExit();
    }

    static bool Contains(StringBuilder b, string text)
    {
        lock (b) return b.ToString().Contains(text);
    }

    static void WaitUntil(Func<bool> done, int seconds, int stepMs = 1000)
    {
        var clock = Stopwatch.StartNew();
        while (!done() && clock.Elapsed.TotalSeconds < seconds) Thread.Sleep(stepMs);
    }
}
