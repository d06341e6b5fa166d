/*
 * Launches the Player with a fresh persistent-data path and PLAYER_EOF_SECONDS set to 0. It drives
 * the Player through standard input with wait and show commands until a StreamConfirm dialog
 * appears or 60 rounds pass. Then it quits the Player and checks the captured output for the
 * loading screen, its progress bar at 0.05, the retry prompt and the server-list address on port
 * 1901.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

public class StartTests
{
    // The Player starts the game through Startup alone; with no game server on this machine the start
    // goes as far as the server-list request, over the loading screen.
    [Fact]
    public void StartReachesTheServerListRequest()
    {
        string dir = Path.GetDirectoryName(typeof(StartTests).Assembly.Location);
        var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(dir, "Player.dll") + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        // A new GUID per run gives a path no earlier run has used.
        info.Environment["GAME_PERSISTENT_DATA_PATH"] = Path.Combine(Path.GetTempPath(), "start-test-" + Guid.NewGuid().ToString("N"));
        info.Environment["PLAYER_EOF_SECONDS"] = "0";
        var output = new StringBuilder();
        using (Process player = Process.Start(info))
        {
            player.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            // Standard error is read and discarded so the child cannot block on a full pipe.
            player.ErrorDataReceived += (s, e) => { };
            player.BeginOutputReadLine();
            player.BeginErrorReadLine();
            // Each round waits about one second, so the dialog has roughly a minute to show.
            for (int i = 0; i < 60 && !Shown(output, "StreamConfirm(Clone)"); i++)
            {
                player.StandardInput.WriteLine("wait 1");
                player.StandardInput.WriteLine("show");
                System.Threading.Thread.Sleep(1000);
            }
            // Quits whether or not the dialog appeared; the assertions below report what was
            // missing.
            player.StandardInput.WriteLine("quit");
            Assert.True(player.WaitForExit(30000));
        }
        string text = output.ToString();
        Assert.Contains("GameLoading(Clone) [GUIAnchor; SceneSwitcher]", text);
        Assert.Contains("progressBar [UIProgressBar value=0.05]", text);
        Assert.Contains("lblConfirm [UILabel text=\"Poor connection. Tap to retry.", text);
        Assert.Contains("z.gameserver.example:1901", text);
    }

    /// <summary>
    /// Takes the same lock as the output handler, which appends on another thread.
    /// </summary>
    static bool Shown(StringBuilder output, string text)
    {
        lock (output) return output.ToString().Contains(text);
    }
}
