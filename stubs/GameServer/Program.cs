// Stands in for the game's servers: starts the HTTP side and the game socket on loopback and reads typed lines.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public static class Program
{
    /// <summary>
    /// Address: GAME_SERVER_HOST (default 127.0.0.1, a loopback address; the client is given the same).
    /// Ports: GAME_SERVER_HTTP_PORT (default 1901, the port the client asks get_server on) and
    /// GAME_SERVER_PORT (default 1902, the game socket). GAME_SERVER_FILES is the folder served as the
    /// resource files (default Assets/StreamingAssets/NewFileSystem); its Data/&lt;dir&gt; are served.
    /// account.json and Replies/ are read from this project's folder. GAME_SERVER_DATA, when set, is a
    /// folder where the accounts made are kept (accounts.json), so that they outlive the server.
    /// Typed lines: drop, push &lt;ResponseId name&gt; &lt;json&gt;, quit.
    /// </summary>
    public static int Main(string[] args)
    {
        int httpPort = Setting("GAME_SERVER_HTTP_PORT", 1901);
        int gamePort = Setting("GAME_SERVER_PORT", 1902);
        string root = Path.GetDirectoryName(UnityEngine.Application.dataPath);
        string files = Environment.GetEnvironmentVariable("GAME_SERVER_FILES");
        if (string.IsNullOrEmpty(files)) files = Path.Combine(UnityEngine.Application.streamingAssetsPath, "NewFileSystem");
        string data = Path.Combine(root, "stubs", "GameServer");
        string accounts = Environment.GetEnvironmentVariable("GAME_SERVER_DATA");

        var game = new GameSocket(data, string.IsNullOrEmpty(accounts) ? null : Path.Combine(accounts, "accounts.json"));
        string host = Environment.GetEnvironmentVariable("GAME_SERVER_HOST");
        if (string.IsNullOrEmpty(host)) host = "127.0.0.1";
        var listener = new TcpListener(IPAddress.Parse(host), gamePort);
        listener.Start();
        new Thread(() => game.Accept(listener)) { IsBackground = true }.Start();
        new HttpSide(host, httpPort, gamePort, files).Start();
        Console.WriteLine("GameServer: http " + host + ":" + httpPort + ", game socket " + host + ":" + gamePort + ", files " + files);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] parts = line.Trim().Split(new[] { ' ' }, 3);
            if (parts[0] == "quit") return 0;
            if (parts[0] == "drop") game.DropAll();
            else if (parts[0] == "push" && parts.Length == 3) game.PushAll(parts[1], parts[2]);
            else if (parts[0].Length > 0) Console.WriteLine("GameServer: typed lines are drop, push <ResponseId name> <json>, quit");
        }
        // Standard input closed or empty: keep serving until the process is ended.
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }

    static int Setting(string name, int fallback)
    {
        int v;
        return int.TryParse(Environment.GetEnvironmentVariable(name), out v) ? v : fallback;
    }
}
