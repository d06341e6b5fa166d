// Stand-in for the Unity player: sets the paths, loads the boot scene with Startup, runs frames and stands in for the screen.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
    const string BootScene = "scn_loading";
    static readonly ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
    static volatile bool inputEnded;
    static int waitFrame;

    public static int Main(string[] args)
    {
        PlayerHost.Init();
        Console.Out.WriteLine("Player: data " + Application.dataPath + ", persistent " + Application.persistentDataPath);

        Type startup = FindStartup();
        if (startup == null) Console.Out.WriteLine("Player: Startup is not in the build; " + BootScene + " is empty.");
        // A Unity build opens the first scene of its build list as saved; here the boot scene is
        // made in code as one new object named Startup, carrying the game's Startup component when
        // the Game assembly has a MonoBehaviour of that name and nothing otherwise.
        PlayerHost.RegisterScene(BootScene, () =>
        {
            GameObject root = new GameObject("Startup");
            if (startup != null) root.AddComponent(startup);
        });

        Thread reader = new Thread(ReadInput) { IsBackground = true, Name = "stdin" };
        reader.Start();

        float eofSeconds = ReadSeconds("PLAYER_EOF_SECONDS", 10f);
        PlayerHost.LoadScene(BootScene);

        Stopwatch clock = Stopwatch.StartNew();
        double waitUntil = 0, eofAt = -1;
        while (!PlayerHost.QuitRequested)
        {
            double frameStart = clock.Elapsed.TotalSeconds;
            string line;
            // A Unity player takes touches and keys from the device; here lines read from standard
            // input on a background thread are applied between frames, as many per frame as are
            // queued. A wait holds the rest until its seconds pass (after wait 2, the next line
            // runs about 2 s later), and lines also hold until Time.frameCount reaches the frame
            // that touch, drag or pinch left in waitFrame.
            while (frameStart >= waitUntil && Time.frameCount >= waitFrame && lines.TryDequeue(out line))
            {
                double wait = Apply(line.Trim());
                if (wait > 0) waitUntil = frameStart + wait;
                if (PlayerHost.QuitRequested) break;
            }
            if (PlayerHost.QuitRequested) break;
            // A Unity player never quits because input ends; here, once standard input has closed,
            // the queue is empty and no wait is pending, the loop quits after PLAYER_EOF_SECONDS
            // more seconds (10 when unset or unparsable).
            if (inputEnded && lines.IsEmpty && frameStart >= waitUntil && Time.frameCount >= waitFrame)
            {
                if (eofAt < 0) eofAt = frameStart;
                else if (frameStart - eofAt >= eofSeconds) { Console.Out.WriteLine("Player: input ended " + eofSeconds + " s ago; quitting."); Application.Quit(); break; }
            }
            try { PlayerHost.RunFrame(); }
            catch (Exception e) { UnityEngine.Debug.LogException(e); }

            // A Unity player with targetFrameRate at its default of -1 runs at the platform's
            // default rate; here any value of 0 or less paces at 30, sleeping only the frame's
            // remainder: at 30, a frame that took 10 ms sleeps about 23 ms, and one over 33 ms
            // sleeps none.
            int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
            double rest = 1.0 / fps - (clock.Elapsed.TotalSeconds - frameStart);
            if (rest > 0) Thread.Sleep(TimeSpan.FromSeconds(rest));
        }
        PlayerHost.Shutdown();
        Console.Out.WriteLine("Player: quit after " + Time.frameCount + " frames.");
        Console.Out.Flush();
        return 0;
    }

    static float ReadSeconds(string variable, float fallback)
    {
        float v;
        string s = Environment.GetEnvironmentVariable(variable);
        return s != null && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : fallback;
    }

    static Type FindStartup()
    {
        try
        {
            Assembly game = Assembly.Load("Game");
            Type t = game.GetType("Startup", false);
            return t != null && typeof(MonoBehaviour).IsAssignableFrom(t) ? t : null;
        }
        catch (Exception e)
        {
            Console.Out.WriteLine("Player: cannot load the Game assembly: " + e.Message);
            return null;
        }
    }

    static void ReadInput()
    {
        string line;
        while ((line = Console.In.ReadLine()) != null) lines.Enqueue(line);
        inputEnded = true;
    }

    // Applies one typed line between frames; returns the seconds to wait before the next line.
    static double Apply(string line)
    {
        if (line.Length == 0 || line.StartsWith("#")) return 0;
        int sp = line.IndexOf(' ');
        string cmd = sp < 0 ? line : line.Substring(0, sp);
        string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
        switch (cmd)
        {
            case "quit":
                Console.Out.WriteLine("> quit");
                Application.Quit();
                return 0;
            case "wait":
                double s;
                if (!double.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out s)) { Console.Out.WriteLine("> wait: seconds expected"); return 0; }
                Console.Out.WriteLine("> wait " + rest);
                return s;
            case "show":
                Show(rest);
                return 0;
            case "key":
            {
                KeyCode key;
                if (!Enum.TryParse(rest, true, out key)) { Console.Out.WriteLine("> key: no key " + rest); return 0; }
                Console.Out.WriteLine("> key " + key);
                Input.PressKey(key);
                return 0;
            }
            case "tap":
            {
                GameObject g = PlayerHost.FindPath(rest);
                if (g == null) { Console.Out.WriteLine("> tap: no object " + rest); return 0; }
                Console.Out.WriteLine("> tap " + Path(g.transform));
                MethodInfo tap = UICameraMethod("Tap", typeof(GameObject));
                if (tap == null) g.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                else if (Equals(tap.Invoke(null, new object[] { g }), false)) Console.Out.WriteLine("> tap: " + rest + " took no click");
                return 0;
            }
            case "press":
            case "release":
            {
                GameObject g = PlayerHost.FindPath(rest);
                if (g == null) { Console.Out.WriteLine("> " + cmd + ": no object " + rest); return 0; }
                Console.Out.WriteLine("> " + cmd + " " + Path(g.transform));
                MethodInfo m = UICameraMethod(cmd == "press" ? "Press" : "Release", typeof(GameObject));
                if (m == null || Equals(m.Invoke(null, new object[] { g }), false))
                    Console.Out.WriteLine(cmd == "press" ? "> press: " + rest + " took no press" : "> release: " + rest + " was not pressed or took no click");
                return 0;
            }
            case "touch":
            {
                // A finger down and up on the screen point of a 3D object (through the camera that shows it), or on "x y" in pixels.
                string[] xy = rest.Split(' ');
                float x, y;
                Vector3 screen;
                if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                    && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                {
                    screen = new Vector3(x, y, 1f);
                    Console.Out.WriteLine("> touch " + x.ToString(CultureInfo.InvariantCulture) + " " + y.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    GameObject g = PlayerHost.FindPath(rest);
                    if (g == null || !g.activeInHierarchy) { Console.Out.WriteLine("> touch: no active object " + rest); return 0; }
                    Camera cam = CameraShowing(g);
                    if (cam == null) { Console.Out.WriteLine("> touch: no camera shows " + rest); return 0; }
                    screen = cam.WorldToScreenPoint(g.transform.position);
                    Console.Out.WriteLine("> touch " + Path(g.transform) + " at " + Math.Round(screen.x) + " " + Math.Round(screen.y));
                }
                if (screen.z <= 0f || screen.x < 0f || screen.y < 0f || screen.x > Screen.width || screen.y > Screen.height)
                {
                    Console.Out.WriteLine("> touch: " + rest + " is not on the screen");
                    return 0;
                }
                Input.PressMouse(screen);
                waitFrame = Input.ReleaseMouse();
                return 0;
            }
            case "drag":
            case "pinch":
            {
                // drag x1 y1 x2 y2: the button down at x1 y1, moved to x2 y2 over the next frames, then up.
                // pinch x y factor: two fingers 100 px left and right of x y, their distance times factor over the next frames, then up.
                string[] a = rest.Split(' ');
                float[] n = new float[a.Length];
                bool ok = a.Length == (cmd == "drag" ? 4 : 3);
                for (int i = 0; ok && i < a.Length; i++) ok = float.TryParse(a[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i]);
                if (!ok) { Console.Out.WriteLine(cmd == "drag" ? "> drag: x1 y1 x2 y2 expected" : "> pinch: x y factor expected"); return 0; }
                Console.Out.WriteLine("> " + cmd + " " + rest);
                if (cmd == "drag")
                {
                    Input.PressMouse(new Vector2(n[0], n[1]), new Vector2(n[2], n[3]), 10);
                    waitFrame = Input.ReleaseMouse();
                }
                else waitFrame = Input.Pinch(new Vector2(n[0], n[1]), new Vector2(100f, 0f), new Vector2(100f * n[2], 0f), 10);
                return 0;
            }
            case "type":
            {
                GameObject g = null;
                string path = rest, text = "";
                // The path is the longest prefix naming an object; the text is what follows it.
                List<int> cuts = new List<int> { rest.Length };
                for (int i = rest.LastIndexOf(' '); i > 0; i = rest.LastIndexOf(' ', i - 1)) cuts.Add(i);
                foreach (int cut in cuts)
                {
                    g = PlayerHost.FindPath(rest.Substring(0, cut));
                    if (g != null) { path = rest.Substring(0, cut); text = cut < rest.Length ? rest.Substring(cut + 1) : ""; break; }
                }
                if (g == null) { Console.Out.WriteLine("> type: no object in " + rest); return 0; }
                Console.Out.WriteLine("> type " + Path(g.transform) + " " + text);
                MethodInfo type = UICameraMethod("Type", typeof(GameObject), typeof(string));
                bool taken = type != null ? !Equals(type.Invoke(null, new object[] { g, text }), false) : SetValue(g, text);
                if (!taken) Console.Out.WriteLine("> type: " + path + " took no text");
                return 0;
            }
            default:
                Console.Out.WriteLine("> unknown command: " + line + " (tap <path>, press <path>, release <path>, touch <path> | touch <x> <y>, drag <x1> <y1> <x2> <y2>, pinch <x> <y> <factor>, type <path> <text>, show [path], key <KeyCode>, wait <seconds>, quit)");
                return 0;
        }
    }

    // The UI toolkit's event camera delivers taps and typing as a finger and keyboard would (UICamera.Tap/Type).
    static MethodInfo UICameraMethod(string name, params Type[] args)
    {
        try
        {
            Type t = Assembly.Load("NGUI").GetType("UICamera", false);
            return t == null ? null : t.GetMethod(name, BindingFlags.Public | BindingFlags.Static, null, args, null);
        }
        catch (Exception) { return null; }
    }

    // The camera that draws the object's layer: the one in its scene root first, else any but NGUI's event camera.
    static Camera CameraShowing(GameObject g)
    {
        Camera found = null;
        foreach (Camera c in UnityEngine.Object.FindObjectsOfType<Camera>())
        {
            if ((c.cullingMask & (1 << g.layer)) == 0) continue;
            if (c.transform.root == g.transform.root) return c;
            if (found == null && c.gameObject.GetComponent("UICamera") == null) found = c;
        }
        return found;
    }

    static bool SetValue(GameObject g, string text)
    {
        foreach (Component c in g.GetComponents<Component>())
        {
            PropertyInfo p = c.GetType().GetProperty("value", BindingFlags.Instance | BindingFlags.Public);
            if (p != null && p.CanWrite && p.PropertyType == typeof(string)) { p.SetValue(c, text); return true; }
        }
        return false;
    }

    static string Path(Transform t)
    {
        string p = t.name;
        for (Transform x = t.parent; x != null; x = x.parent) p = x.name + "/" + p;
        return p;
    }

    static void Show(string path)
    {
        StringBuilder b = new StringBuilder();
        if (path.Length > 0)
        {
            GameObject g = PlayerHost.FindPath(path);
            if (g == null) { Console.Out.WriteLine("> show: no object " + path); return; }
            b.AppendLine("> show " + Path(g.transform));
            ShowNode(g, 0, b);
        }
        else
        {
            b.AppendLine("> show");
            foreach (GameObject g in PlayerHost.Roots()) if (g.activeSelf) ShowNode(g, 0, b);
        }
        Console.Out.Write(b.ToString());
        Console.Out.Flush();
    }

    static readonly string[] shownMembers = { "text", "spriteName", "value", "clip" };

    static void ShowNode(GameObject g, int depth, StringBuilder b)
    {
        b.Append(' ', depth * 2).Append(g.name);
        if (!g.activeSelf) b.Append(" (inactive)");
        List<string> parts = new List<string>();
        foreach (Component c in g.GetComponents<Component>())
        {
            if (c is Transform) continue;
            string part = c.GetType().Name;
            if (c is Behaviour && !((Behaviour)c).enabled) part += "(off)";
            foreach (string m in shownMembers)
            {
                object v = Read(c, m);
                if (v != null) part += " " + m + "=" + Quote(v);
            }
            if (c is MeshFilter && ((MeshFilter)c).sharedMesh != null) part += " vertices=" + ((MeshFilter)c).sharedMesh.vertexCount;
            parts.Add(part);
        }
        if (parts.Count > 0) b.Append(" [").Append(string.Join("; ", parts)).Append(']');
        b.AppendLine();
        for (int i = 0; i < g.transform.childCount; i++)
        {
            GameObject c = g.transform.GetChild(i).gameObject;
            if (c.activeSelf) ShowNode(c, depth + 1, b);
        }
    }

    static object Read(Component c, string member)
    {
        try
        {
            Type t = c.GetType();
            PropertyInfo p = t.GetProperty(member, BindingFlags.Instance | BindingFlags.Public);
            if (p != null && p.CanRead && p.GetIndexParameters().Length == 0) return p.GetValue(c);
            FieldInfo f = t.GetField(member, BindingFlags.Instance | BindingFlags.Public);
            return f != null ? f.GetValue(c) : null;
        }
        catch (Exception) { return null; }
    }

    static string Quote(object v)
    {
        if (v is string) return "\"" + ((string)v).Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n") + "\"";
        if (v is bool) return (bool)v ? "true" : "false";
        if (v is IFormattable) return ((IFormattable)v).ToString(null, CultureInfo.InvariantCulture);
        return v.ToString();
    }
}
