// Stands in for the game's servers: the HTTP side (server list, resource descriptors and files, logs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

/// <summary>
/// POST /get_server: the server list, one server on this machine. POST /get_resource: for the
/// GDS ("0"), Locale ("1") and Bundle ("3") folders, {index, md5, path} with path "/res/&lt;dir&gt;" and
/// index "files.json". GET /res/&lt;dir&gt;/files.json: the folder's descriptor {"files":[{name, url,
/// md5, size}]}, url being the name and md5 that of the file. GET /res/&lt;dir&gt;/&lt;name&gt;[/...]: the
/// file. POST /log: accepted.
/// </summary>
public class HttpSide
{
    const string Index = "files.json";
    static readonly string[] Dirs = { "GDS", "Locale", "", "Bundle" };

    readonly HttpListener listener = new HttpListener();
    readonly int gamePort;
    readonly string host, self, files;

    public HttpSide(string host, int port, int gamePort, string files)
    {
        this.host = host;
        self = host + ":" + port;
        this.gamePort = gamePort;
        this.files = files;
        listener.Prefixes.Add("http://" + self + "/");
    }

    public void Start()
    {
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }) { IsBackground = true }.Start();
    }

    void Serve(HttpListenerContext context)
    {
        string path = context.Request.Url.AbsolutePath;
        byte[] body = null;
        try
        {
            if (path == "/get_server")
                body = Json(new
                {
                    status = true, msg = "", blocked = false, blockedcontent = "", jump = false,
                    servers = new[] { new { login_addr = host + ":" + gamePort, getserver_addr = self, chat_addr = self,
                        chat_file_addr = self, md5_addr = self, resource_addr = self } },
                });
            else if (path == "/get_resource")
            {
                var reply = new Dictionary<string, object>();
                for (int i = 0; i < Dirs.Length; i++)
                    if (Dirs[i] != "")
                        reply[i.ToString()] = new { index = Index, md5 = Md5(Descriptor(Dirs[i])), path = "/res/" + Dirs[i] };
                body = Json(reply);
            }
            else if (path == "/log")
                body = Encoding.UTF8.GetBytes("ok");
            else if (path.StartsWith("/res/"))
            {
                string[] parts = path.Split('/');
                if (parts.Length >= 4 && Array.IndexOf(Dirs, parts[2]) >= 0 && parts[3] == Index)
                    body = Descriptor(parts[2]);
                else if (parts.Length >= 4 && Array.IndexOf(Dirs, parts[2]) >= 0 && parts[3] != "" && !parts[3].Contains(".."))
                {
                    string file = Path.Combine(files, "Data", parts[2], Uri.UnescapeDataString(parts[3]));
                    if (File.Exists(file)) body = File.ReadAllBytes(file);
                }
            }
            context.Response.StatusCode = body == null ? 404 : 200;
            if (body != null) context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
        catch (Exception e)
        {
            Console.WriteLine("GameServer: " + path + ": " + e.Message);
        }
    }

    byte[] Descriptor(string dir)
    {
        var list = new List<object>();
        string folder = Path.Combine(files, "Data", dir);
        if (Directory.Exists(folder))
            foreach (string file in Directory.GetFiles(folder))
            {
                byte[] data = File.ReadAllBytes(file);
                string name = Path.GetFileName(file);
                list.Add(new { name, url = name, md5 = Md5(data), size = data.LongLength });
            }
        return Json(new { files = list });
    }

    static byte[] Json(object value)
    {
        return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value));
    }

    static string Md5(byte[] data)
    {
        return Convert.ToHexString(MD5.HashData(data)).ToLowerInvariant();
    }
}
