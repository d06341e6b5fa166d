// Stands in for the game's servers: the game socket, answering each request from Replies/ and account.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using common;
using NetKit;
using Newtonsoft.Json.Linq;
using proto_structs;

/// <summary>
/// Frames in (u32 length, i16 RequestId, u8 version, u32 crc, body) and batches out (u32 length,
/// u8 zipped = 0, frames). A request gets what Replies/&lt;RequestId name&gt;.json lists, then its RC:
///   {"request": "RqX", "push": [{"id": "&lt;ResponseId name&gt;", "body": {...}}], "error": {"errorId": 5, "message": "..."}}
/// every key optional; with "error" an ERROR goes instead of the RC. "request" names the proto_structs type
/// the request is read as (without it only seqNum is known). With "by": "<field>" and "cases": {"<value>": {"push": ...,
/// "error": ...}}, the case named by the request's field (a list: its items joined by commas) replaces the reply (no case: the reply as it is). A string "$name" anywhere in a body is replaced
/// by, in this order: the request's field of that name (top level first, then nested messages, so $seqNum
/// is rqData.seqNum), the field of that name of the account on this connection (the fields of the
/// H_CREATE_USER request that made it, plus userId, playerId and createdAt, and the name and tag of the alliance it
/// created or last joined (named by the join's ALLIANCE_INFO push), allianceName and allianceTag), one of: hasUser (the device has an
/// account), players ([] or the account's "player" entry of account.json), now (Unix seconds), nanoSecs
/// (Unix nanoseconds), or the reply's "defaults" object's field; "$name+N" adds N to a number (a job's end, "$now+600"); "${name}" inside a longer string is replaced by the value's text. H_DEVICE_REG's deviceId names the device; H_CREATE_USER makes its account, kept while
/// the server runs (and in $GAME_SERVER_DATA/accounts.json when that is set). H_CREATE_USER and H_USER_LOGIN
/// first get account.json's "login" pushes.
/// </summary>
public class GameSocket
{
    readonly string data;
    readonly JObject account;
    readonly Dictionary<ResponseId, Type> types = ProtoConfig.GetAllRegisteredResponseProto();
    readonly string accountsFile;
    readonly JObject accounts = new JObject();
    readonly List<Connection> connections = new List<Connection>();

    class Connection
    {
        public TcpClient client;
        public string deviceId = "";
    }

    public GameSocket(string data, string accountsFile)
    {
        this.data = data;
        this.accountsFile = accountsFile;
        account = JObject.Parse(File.ReadAllText(Path.Combine(data, "account.json")));
        if (accountsFile != null && File.Exists(accountsFile)) accounts = JObject.Parse(File.ReadAllText(accountsFile));
    }

    public void Accept(TcpListener listener)
    {
        while (true)
        {
            var c = new Connection { client = listener.AcceptTcpClient() };
            lock (connections) connections.Add(c);
            new Thread(() => Serve(c)) { IsBackground = true }.Start();
        }
    }

    public void DropAll()
    {
        lock (connections)
        {
            foreach (Connection c in connections) c.client.Close();
            Console.WriteLine("GameServer: dropped " + connections.Count + " connection(s)");
            connections.Clear();
        }
    }

    public void PushAll(string id, string json)
    {
        try
        {
            byte[] frame = Frame(id, JObject.Parse(json));
            lock (connections) foreach (Connection c in connections) Send(c, new List<byte[]> { frame });
        }
        catch (Exception e)
        {
            Console.WriteLine("GameServer: push " + id + ": " + e.Message);
        }
    }

    void Serve(Connection c)
    {
        try
        {
            Stream stream = c.client.GetStream();
            while (true)
            {
                byte[] head = Read(stream, 4);
                if (head == null) break;
                byte[] frame = Read(stream, (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3]);
                if (frame == null) break;
                var id = (RequestId)(short)((frame[0] << 8) | frame[1]);
                byte[] body = new byte[frame.Length - 7];
                Array.Copy(frame, 7, body, 0, body.Length);
                Send(c, Answer(c, id, body));
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("GameServer: connection: " + e.Message);
        }
        lock (connections) connections.Remove(c);
        c.client.Close();
    }

    List<byte[]> Answer(Connection c, RequestId id, byte[] body)
    {
        uint seq = SeqNum(body, 0, body.Length);
        string file = Path.Combine(data, "Replies", id + ".json");
        JObject reply = File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : new JObject();
        JObject request = new JObject(new JProperty("seqNum", seq));
        if (reply["request"] != null)
        {
            Type type = typeof(RqData).Assembly.GetType("proto_structs." + reply["request"]);
            request = JObject.FromObject(ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(new MemoryStream(body), null, type));
        }
        JToken by = Field(request, (string)reply["by"] ?? "");
        JToken chosen = reply["cases"]?[(by is JArray ? string.Join(",", by) : (string)by) ?? ""];
        if (chosen != null) reply = (JObject)chosen;
        if (id == RequestId.H_DEVICE_REG) c.deviceId = (string)Field(request, "deviceId") ?? "";
        JObject user;
        lock (accounts)
        {
            if (id == RequestId.H_CREATE_USER)
            {
                user = (JObject)request.DeepClone();
                user.Remove("rqData");
                user["userId"] = c.deviceId;
                user["playerId"] = (100001 + accounts.Count).ToString();
                user["createdAt"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                accounts[c.deviceId] = user;
                if (accountsFile != null) File.WriteAllText(accountsFile, accounts.ToString());
            }
            user = (JObject)accounts[c.deviceId];
            if (id == RequestId.H_CREATE_ALLIANCE && user != null)
            {
                user["allianceName"] = request["name"];
                user["allianceTag"] = request["tag"];
            }
            if (id == RequestId.H_APPLY_ALLIANCE && user != null)
                foreach (JToken push in reply["push"] ?? new JArray())
                    if ((string)push["id"] == "ALLIANCE_INFO")
                    {
                        user["allianceName"] = push["body"]["allianceInfo"]["name"];
                        user["allianceTag"] = push["body"]["allianceInfo"]["tag"];
                    }
        }
        var vars = new JObject
        {
            ["hasUser"] = user != null,
            ["now"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
            ["nanoSecs"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() * 1000000,
        };
        vars["players"] = user == null ? new JArray() : new JArray(Fill(account["player"], request, user, vars));
        Console.WriteLine("GameServer: " + id + " seq " + seq);

        var frames = new List<byte[]>();
        var pushes = new List<JToken>();
        if (id == RequestId.H_CREATE_USER || id == RequestId.H_USER_LOGIN) pushes.AddRange(account["login"]);
        if (reply["push"] != null) pushes.AddRange(reply["push"]);
        foreach (JToken push in pushes)
            frames.Add(Frame((string)push["id"], Fill(push["body"], request, user, vars, (JObject)reply["defaults"])));
        if (seq != 0)
            frames.Add(reply["error"] != null
                ? Frame("ERROR", new JObject { ["seqNum"] = seq, ["errorId"] = reply["error"]["errorId"], ["message"] = reply["error"]["message"] })
                : Frame("RC", new JObject { ["seqNum"] = seq }));
        return frames;
    }

    static JToken Fill(JToken template, params JObject[] scopes)
    {
        if (template is JValue v && v.Type == JTokenType.String && ((string)v).StartsWith("$"))
        {
            string name = ((string)v).Substring(1);
            int plus = name.IndexOf('+');
            foreach (JObject scope in scopes)
            {
                JToken found = scope == null ? null : Field(scope, plus > 0 ? name.Substring(0, plus) : name);
                if (found != null) return plus > 0 ? new JValue((long)found + long.Parse(name.Substring(plus + 1))) : found.DeepClone();
            }
            return v.DeepClone();
        }
        if (template is JValue sv && sv.Type == JTokenType.String && ((string)sv).Contains("${"))
            return System.Text.RegularExpressions.Regex.Replace((string)sv, @"\$\{(\w+)\}", m =>
            {
                foreach (JObject scope in scopes)
                {
                    JToken found = scope == null ? null : Field(scope, m.Groups[1].Value);
                    if (found != null) return found.ToString();
                }
                return m.Value;
            });
        if (template is JObject o)
        {
            var r = new JObject();
            foreach (JProperty p in o.Properties()) r[p.Name] = Fill(p.Value, scopes);
            return r;
        }
        if (template is JArray a)
        {
            var r = new JArray();
            foreach (JToken t in a) r.Add(Fill(t, scopes));
            return r;
        }
        return template.DeepClone();
    }

    static JToken Field(JObject obj, string name)
    {
        if (obj[name] != null) return obj[name];
        foreach (JProperty p in obj.Properties())
            if (p.Value is JObject nested && Field(nested, name) != null) return Field(nested, name);
        return null;
    }

    byte[] Frame(string responseId, JToken body)
    {
        var id = (ResponseId)Enum.Parse(typeof(ResponseId), responseId);
        var ms = new MemoryStream();
        ProtoBuf.Meta.RuntimeTypeModel.Default.Serialize(ms, body.ToObject(types[id]));
        return BytesWrapper.Wrap(new SocketData { handleId = (short)id, data = ms.ToArray() });
    }

    static void Send(Connection c, List<byte[]> frames)
    {
        var batch = new MemoryStream();
        int len = 1;
        foreach (byte[] f in frames) len += f.Length;
        batch.Write(new[] { (byte)(len >> 24), (byte)(len >> 16), (byte)(len >> 8), (byte)len, (byte)0 }, 0, 5);
        foreach (byte[] f in frames) batch.Write(f, 0, f.Length);
        try
        {
            lock (c) c.client.GetStream().Write(batch.ToArray(), 0, (int)batch.Length);
        }
        catch (Exception e)
        {
            Console.WriteLine("GameServer: send: " + e.Message);
        }
    }

    static byte[] Read(Stream stream, int n)
    {
        byte[] buf = new byte[n];
        for (int got = 0, r; got < n; got += r)
            if ((r = stream.Read(buf, got, n - got)) <= 0) return null;
        return buf;
    }

    /// <summary>
    /// Tag 1 of a request: a varint (a bare RqData) or a nested RqData whose tag 1 is the varint.
    /// </summary>
    static uint SeqNum(byte[] b, int i, int end)
    {
        while (i < end)
        {
            ulong key = Varint(b, ref i);
            int wire = (int)(key & 7);
            if (key >> 3 == 1 && wire == 0) return (uint)Varint(b, ref i);
            if (wire == 0) Varint(b, ref i);
            else if (wire == 1) i += 8;
            else if (wire == 5) i += 4;
            else if (wire == 2)
            {
                int len = (int)Varint(b, ref i);
                if (key >> 3 == 1) return SeqNum(b, i, i + len);
                i += len;
            }
            else break;
        }
        return 0;
    }

    static ulong Varint(byte[] b, ref int i)
    {
        ulong v = 0;
        for (int shift = 0; i < b.Length; shift += 7)
        {
            byte x = b[i++];
            v |= (ulong)(x & 0x7f) << shift;
            if (x < 0x80) break;
        }
        return v;
    }
}
