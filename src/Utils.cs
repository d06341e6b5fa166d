using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Helpers shared by the whole game: object tree and activation, colours and NGUI colour tags,
/// asserts, time, reflection over game-data rows, per-player settings and address handling.
/// </summary>
public static class Utils
{
    #region Nested types

    /// <summary>
    /// An object with a reference count (one at creation) and the seconds it has waited unused.
    /// </summary>
    public class RefCountWrapper<T>
    {
        public T Substance { get; private set; }
        public int RefCount { get; private set; }
        public float Timer { get; set; }

        public RefCountWrapper(T substance)
        {
            Substance = substance;
            RefCount = 1;
            Timer = 0f;
        }

        public void AddRef()
        {
            RefCount++;
        }

        public void SubRef()
        {
            RefCount--;
        }
    }

    /// <summary>
    /// Orders two items by a chain of yes/no criteria: the first criterion on which they differ
    /// decides, and the item that has it comes first.
    /// </summary>
    public class ComparerBuilder
    {
        private int _result = 0;

        public void Reset()
        {
            _result = 0;
        }

        /// <summary>
        /// True when the criterion decides the order; GetResult then returns it.
        /// </summary>
        public bool TryJudgement(bool lhs, bool rhs)
        {
            if (lhs == rhs)
            {
                return false;
            }
            _result = lhs ? -1 : 1;
            return true;
        }

        public int GetResult()
        {
            return _result;
        }
    }

    public enum NumFormatType
    {
        FormatK,
        FormatM,
        FormatB,
    }

    #endregion

    #region Activation and object tree

    public static void SetActive(GameObject go, bool active)
    {
        if (go != null && go.activeSelf != active)
        {
            go.SetActive(active);
        }
    }

    public static void SetActiveBatch(bool active, GameObject[] gos)
    {
        foreach (GameObject go in gos)
        {
            SetActive(go, active);
        }
    }

    public static void ShowEffect(GameObject effect, bool show)
    {
        SetActive(effect, show);
    }

    /// <summary>
    /// Puts child under parent keeping its world placement; optionally gives it (and its
    /// children) the parent's layer, and gives its renderers the sorting order of the UI panel
    /// the parent is in.
    /// </summary>
    public static void AddChild(GameObject parent, GameObject child, bool changeLayer = false, bool matchSortingOrder = false)
    {
        child.transform.parent = parent.transform;
        ApplyParentLook(parent, child, changeLayer, matchSortingOrder);
    }

    /// <summary>
    /// Puts child under parent at the parent's origin, unrotated and unscaled; the layer and the
    /// sorting order follow the parent unless told otherwise.
    /// </summary>
    public static void AddChildAndReset(this GameObject parent, GameObject child, bool isUI = true, bool isUIPanelChild = true)
    {
        Transform t = child.transform;
        t.SetParent(parent.transform, false);
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        ApplyParentLook(parent, child, isUI, isUIPanelChild);
    }

    /// <summary>
    /// Puts child under parent keeping its local position, rotation and scale.
    /// </summary>
    public static void AddChildAndKeepLocal(GameObject parent, GameObject child)
    {
        child.transform.SetParent(parent.transform, false);
    }

    /// <summary>
    /// A copy of template under parent at the given local position.
    /// </summary>
    public static GameObject AddPrefab(GameObject template, GameObject parent, Vector3 localPosition)
    {
        GameObject go = UnityEngine.Object.Instantiate(template) as GameObject;
        go.name = template.name;
        AddChildAndReset(parent, go);
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>
    /// Loads the prefab through ResMgr (for user), puts a copy under parent at the given local
    /// position and hands it to onLoaded; onLoaded gets null when the prefab cannot be loaded.
    /// </summary>
    public static void AddPrefab(object user, string prefabName, GameObject parent, Vector3 localPosition,
                                 Action<GameObject> onLoaded, bool isLocal = false)
    {
        App.ResMgr.LoadAsync<GameObject>(user, prefabName, (GameObject prefab) =>
        {
            if (parent == null)
            {
                // The owner went away while the prefab loaded.
                return;
            }
            GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
            go.name = prefab.name;
            AddChildAndReset(parent, go, true, isLocal);
            go.transform.localPosition = localPosition;
            if (onLoaded != null)
            {
                onLoaded(go);
            }
        }, (string error) =>
        {
            Debug.LogError(error);
            if (onLoaded != null)
            {
                onLoaded(null);
            }
        });
    }

    /// <summary>
    /// Loads a spine prefab and attaches a copy to parent (see AddPrefab); its renderers get the
    /// sorting order of the parent's UI panel plus sortingOrderOffset, and it is shown only if
    /// visible. isOnlyGet is taken from callers and changes nothing here: every call loads and
    /// attaches a new copy.
    /// </summary>
    public static void AttachSpine(object user, Transform parent, string spineName, Action<GameObject> onLoaded,
                                   bool isOnlyGet = false, int sortingOrderOffset = 0, bool visible = true)
    {
        AddPrefab(user, spineName, parent.gameObject, Vector3.zero, (GameObject spine) =>
        {
            if (spine != null)
            {
                UIPanel panel = parent.GetComponentInParent<UIPanel>();
                int sortingOrder = panel != null ? panel.sortingOrder : 0;
                MatchSortingOrder(sortingOrder + sortingOrderOffset, spine);
                SetActive(spine, visible);
            }
            if (onLoaded != null)
            {
                onLoaded(spine);
            }
        });
    }

    public static void DestroyAllChildren(GameObject go)
    {
        if (go != null)
        {
            DestroyAllChildren(go.transform);
        }
    }

    public static void DestroyAllChildren(Component component)
    {
        if (component == null)
        {
            return;
        }
        Transform t = component.transform;
        for (int i = t.childCount - 1; i >= 0; i--)
        {
            GameObject child = t.GetChild(i).gameObject;
            // Detached at once, so the parent looks empty before the end-of-frame destroy.
            child.transform.parent = null;
            UnityEngine.Object.Destroy(child);
        }
    }

    /// <summary>
    /// The first object named name below go (depth first; a path "a/b" is followed from go), or
    /// null.
    /// </summary>
    public static GameObject FindChild(GameObject go, string name)
    {
        if (go == null)
        {
            return null;
        }
        if (name.IndexOf('/') >= 0)
        {
            Transform byPath = go.transform.Find(name);
            return byPath != null ? byPath.gameObject : null;
        }
        Transform found = FindChildRecursive(go.transform, name);
        return found != null ? found.gameObject : null;
    }

    /// <summary>
    /// The nearest T on the ancestors of t (not on t itself), or null.
    /// </summary>
    public static T GetComponentOfParent<T>(Transform t) where T : Component
    {
        for (Transform p = t.parent; p != null; p = p.parent)
        {
            T component = p.GetComponent<T>();
            if (component != null)
            {
                return component;
            }
        }
        return null;
    }

    /// <summary>
    /// Where target lies in the space of origin.
    /// </summary>
    public static Vector2 GetRelativeOffset(Transform origin, Transform target)
    {
        if (origin == null || target == null)
        {
            return Vector2.zero;
        }
        Vector3 p = origin.InverseTransformPoint(target.position);
        return new Vector2(p.x, p.y);
    }

    public static void SetTransformX(Transform t, float x)
    {
        Vector3 p = t.localPosition;
        p.x = x;
        t.localPosition = p;
    }

    /// <summary>
    /// The layout of a view: the GUIAnchor on its object.
    /// </summary>
    public static GUIAnchor GetLayoutFromGUIView(this Component view)
    {
        return view.GetComponent<GUIAnchor>();
    }

    #endregion

    #region Rendering

    public static void MatchSortingOrder(int sortingOrder, GameObject go)
    {
        foreach (Renderer r in go.GetComponentsInChildren<Renderer>(true))
        {
            r.sortingOrder = sortingOrder;
        }
    }

    public static void UpdateRendersAlpha(SpriteRenderer[] renders, float alpha)
    {
        if (renders == null)
        {
            return;
        }
        foreach (SpriteRenderer r in renders)
        {
            Color c = r.color;
            c.a = alpha;
            r.color = c;
        }
    }

    public static void ModifySkeletonColor(GameObject spine, Color color)
    {
        SkeletonAnimation anim = spine.GetComponentInChildren<SkeletonAnimation>(true);
        if (anim == null)
        {
            return;
        }
        anim.skeleton.R = color.r;
        anim.skeleton.G = color.g;
        anim.skeleton.B = color.b;
        anim.skeleton.A = color.a;
    }

    public static AnimationClip GetAnimationClip(Animator animator, string clipName)
    {
        if (animator == null || animator.runtimeAnimatorController == null)
        {
            return null;
        }
        foreach (AnimationClip clip in animator.runtimeAnimatorController.animationClips)
        {
            if (clip != null && clip.name == clipName)
            {
                return clip;
            }
        }
        return null;
    }

    /// <summary>
    /// text cut, with "...", to about maxWidth. Without font metrics the width is estimated:
    /// 10 per half-width character and 20 per full-width (CJK) one.
    /// </summary>
    public static string EllipsisTextMeshString(string text, TextMesh textMesh, float maxWidth)
    {
        if (string.IsNullOrEmpty(text) || EstimateWidth(text) <= maxWidth)
        {
            return text;
        }
        const string ellipsis = "...";
        float limit = maxWidth - EstimateWidth(ellipsis);
        float width = 0f;
        int count = 0;
        while (count < text.Length)
        {
            float w = EstimateWidth(text[count].ToString());
            if (width + w > limit)
            {
                break;
            }
            width += w;
            count++;
        }
        return text.Substring(0, count) + ellipsis;
    }

    #endregion

    #region Colours

    private static readonly Color SelectedToggleColor = new Color32(0x3b, 0x26, 0x00, 0xff);
    private static readonly Color UnselectedToggleColor = new Color32(0xf8, 0xdc, 0xaa, 0xff);

    /// <summary>
    /// The NGUI colour tag "[rrggbb]" that starts text in the colour; "[-]" ends it.
    /// </summary>
    public static string Color2NGUIPrefix(Color color)
    {
        return "[" + ColorHex(color) + "]";
    }

    public static string ToHtmlColor(Color color)
    {
        return Color2NGUIPrefix(color);
    }

    /// <summary>
    /// "rrggbb" or "rrggbbaa" (hex digits) as a colour.
    /// </summary>
    public static Color ParseColorStr(string hex)
    {
        hex = hex.TrimStart('#');
        byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
        byte a = hex.Length >= 8 ? byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber) : (byte)0xff;
        return new Color32(r, g, b, a);
    }

    /// <summary>
    /// Colour of an item or equipment quality: 1 white, 2 green, 3 blue, 4 purple, 5 orange,
    /// 6 and above red.
    /// </summary>
    public static Color getQualityColor(int quality)
    {
        switch (quality)
        {
            case 2: return new Color32(0x5e, 0xd1, 0x3c, 0xff);
            case 3: return new Color32(0x3c, 0x9c, 0xff, 0xff);
            case 4: return new Color32(0xc2, 0x5c, 0xff, 0xff);
            case 5: return new Color32(0xff, 0x9c, 0x1e, 0xff);
            default:
                return quality >= 6 ? (Color)new Color32(0xff, 0x40, 0x40, 0xff) : Color.white;
        }
    }

    public static string GetQualityColorString(int quality)
    {
        return Color2NGUIPrefix(getQualityColor(quality));
    }

    public static Color getBtnColor(bool enabled)
    {
        return enabled ? Color.white : (Color)new Color32(0x97, 0x97, 0x97, 0xff);
    }

    public static Color getItemCountColor(bool enough)
    {
        return enough ? Color.white : (Color)new Color32(0xff, 0x40, 0x40, 0xff);
    }

    public static Color GetProgressGreenColor()
    {
        return new Color32(0x5e, 0xd1, 0x3c, 0xff);
    }

    public static Color GetProgressYellowColor()
    {
        return new Color32(0xff, 0xd2, 0x3c, 0xff);
    }

    public static Color GetProgressRedColor()
    {
        return new Color32(0xff, 0x40, 0x40, 0xff);
    }

    /// <summary>
    /// Colours the label of each toggle: the one named selectedName as selected, the others as
    /// not.
    /// </summary>
    public static void SetToggleColor(string selectedName, params UIToggle[] toggles)
    {
        foreach (UIToggle toggle in toggles)
        {
            if (toggle == null)
            {
                continue;
            }
            UILabel label = toggle.GetComponentInChildren<UILabel>(true);
            if (label != null)
            {
                label.color = toggle.name == selectedName ? SelectedToggleColor : UnselectedToggleColor;
            }
        }
    }

    /// <summary>
    /// The localized text of key in baseColor, each argument (name, value, colour) filled in in
    /// its own colour.
    /// </summary>
    public static string DI18N_NGUIStringWithColors(string key, Color baseColor, params Tupple<string, string, Color>[] args)
    {
        Dictionary<string, object> values = new Dictionary<string, object>();
        if (args != null)
        {
            foreach (Tupple<string, string, Color> arg in args)
            {
                values[arg.Item1] = Color2NGUIPrefix(arg.Item3) + arg.Item2 + "[-]";
            }
        }
        return Color2NGUIPrefix(baseColor) + DI18n.T(key, values) + "[-]";
    }

    #endregion

    #region Asserts

    /// <summary>
    /// Logs an assertion failure (with msg) when condition is false.
    /// </summary>
    public static void Assert(bool condition, string msg = "")
    {
        if (!condition)
        {
            Debug.LogError("Assert failed: " + msg + "\n" + Environment.StackTrace);
        }
    }

    /// <summary>
    /// Logs an assertion failure for each argument that is null (or a destroyed engine object).
    /// </summary>
    public static void AssertNotNull(params object[] objs)
    {
        if (objs == null)
        {
            Assert(false, "null argument");
            return;
        }
        for (int i = 0; i < objs.Length; i++)
        {
            object o = objs[i];
            UnityEngine.Object uo = o as UnityEngine.Object;
            if (o == null || (!ReferenceEquals(uo, null) && uo == null))
            {
                Assert(false, "argument " + i + " is null");
            }
        }
    }

    #endregion

    #region Numbers, text and time

    public static ulong UnixTime
    {
        get { return (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
    }

    public static ulong UnixTimeMS
    {
        get { return (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
    }

    public static bool NearlyEquals(float a, float b)
    {
        return Mathf.Abs(a - b) < 0.0001f;
    }

    public static bool NearlyEquals(Vector2 a, Vector2 b)
    {
        return NearlyEquals(a.x, b.x) && NearlyEquals(a.y, b.y);
    }

    public static bool NearlyEquals(Vector3 a, Vector3 b)
    {
        return NearlyEquals(a.x, b.x) && NearlyEquals(a.y, b.y) && NearlyEquals(a.z, b.z);
    }

    /// <summary>
    /// The number with at most two decimals ("12.5", "3").
    /// </summary>
    public static string ToFloatString(double value)
    {
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }

    public static string GetNumFormat(NumFormatType type)
    {
        switch (type)
        {
            case NumFormatType.FormatK: return "K";
            case NumFormatType.FormatM: return "M";
            default: return "B";
        }
    }

    /// <summary>
    /// Text with its "\uXXXX" escapes turned into the characters.
    /// </summary>
    public static string GetStrFromUnicode(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        return Regex.Replace(text, @"\\u([0-9a-fA-F]{4})",
            m => ((char)int.Parse(m.Groups[1].Value, NumberStyles.HexNumber)).ToString());
    }

    /// <summary>
    /// Typed input made final: surrounding white space and line breaks removed.
    /// </summary>
    public static string FormatInputFinalString(string input)
    {
        if (input == null)
        {
            return string.Empty;
        }
        return input.Replace("\r", string.Empty).Replace("\n", string.Empty).Trim();
    }

    /// <summary>
    /// The player's creation time as MMDDYYYY.
    /// </summary>
    public static string TranslatePlayerCreateAt(long createAt)
    {
        DateTime date = TimeFormatter.TimeToDateTime((ulong)createAt);
        return string.Format("{0:D2}{1:D2}{2:D4}", date.Month, date.Day, date.Year);
    }

    public static string GetCompatibleLanguage(proto_structs.Locale locale)
    {
        return CommentProxy.GetCompatibleLanguage(locale);
    }

    /// <summary>
    /// The localization key of an item's name.
    /// </summary>
    public static string GetItemI18NName(string itemName)
    {
        return "item." + itemName + ".name";
    }

    public static string MD5(string text)
    {
        using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
        {
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
            StringBuilder sb = new StringBuilder(hash.Length * 2);
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// Reads map coordinates typed in two labels; false when either is not a number.
    /// </summary>
    public static bool GetCoord(string xText, string yText, out Coord coord)
    {
        coord = new Coord();
        uint x, y;
        if (!uint.TryParse(xText == null ? null : xText.Trim(), out x) || !uint.TryParse(yText == null ? null : yText.Trim(), out y))
        {
            return false;
        }
        coord.x = (int)x;
        coord.y = (int)y;
        return true;
    }

    /// <summary>
    /// Whether the map tile at c belongs to the player's camp.
    /// </summary>
    public static bool IsMyCamp(Coord c)
    {
        MapTileVO tile = App.ProxyMgr.MapProxy.GetTile(c);
        return tile != null && tile.IsSameCamp(App.ProxyMgr.PlayerProxy.player.campType);
    }

    /// <summary>
    /// The customer service page, with the player's details in its query.
    /// </summary>
    public static string GenURL(string userId, string createdAt, string totalCharge, string language, string realmId, string playerName)
    {
        return "http://support.example/service"
            + "?user_id=" + Uri.EscapeDataString(userId ?? string.Empty)
            + "&created_time=" + Uri.EscapeDataString(createdAt ?? string.Empty)
            + "&total_charge=" + Uri.EscapeDataString(totalCharge ?? string.Empty)
            + "&language=" + Uri.EscapeDataString(language ?? string.Empty)
            + "&server_id=" + Uri.EscapeDataString(realmId ?? string.Empty)
            + "&character_name=" + Uri.EscapeDataString(playerName ?? string.Empty);
    }

    #endregion

    #region Collections

    /// <summary>
    /// Sorts list in place; items that compare equal keep their order.
    /// </summary>
    public static void StableSort<T>(List<T> list, Comparison<T> comparison)
    {
        if (list == null || list.Count < 2)
        {
            return;
        }
        KeyValuePair<int, T>[] indexed = new KeyValuePair<int, T>[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            indexed[i] = new KeyValuePair<int, T>(i, list[i]);
        }
        Array.Sort(indexed, (a, b) =>
        {
            int result = comparison(a.Value, b.Value);
            return result != 0 ? result : a.Key.CompareTo(b.Key);
        });
        for (int i = 0; i < indexed.Length; i++)
        {
            list[i] = indexed[i].Value;
        }
    }

    /// <summary>
    /// The items of list that no item of other equals.
    /// </summary>
    public static List<T> ComplementList<T>(List<T> list, List<T> other, Func<T, T, bool> equals)
    {
        List<T> result = new List<T>();
        if (list == null)
        {
            return result;
        }
        foreach (T item in list)
        {
            bool found = false;
            if (other != null)
            {
                foreach (T o in other)
                {
                    if (equals(item, o))
                    {
                        found = true;
                        break;
                    }
                }
            }
            if (!found)
            {
                result.Add(item);
            }
        }
        return result;
    }

    public static void Foreach<T>(IEnumerable<T> items, Action<T> action)
    {
        if (items == null)
        {
            return;
        }
        foreach (T item in items)
        {
            action(item);
        }
    }

    /// <summary>
    /// Whether two protobuf messages have the same content.
    /// </summary>
    public static bool CompareProto<T>(T lhs, T rhs)
    {
        if (lhs == null || rhs == null)
        {
            return lhs == null && rhs == null;
        }
        using (MemoryStream a = new MemoryStream())
        using (MemoryStream b = new MemoryStream())
        {
            ProtoBuf.Serializer.Serialize(a, lhs);
            ProtoBuf.Serializer.Serialize(b, rhs);
            byte[] ba = a.ToArray();
            byte[] bb = b.ToArray();
            if (ba.Length != bb.Length)
            {
                return false;
            }
            for (int i = 0; i < ba.Length; i++)
            {
                if (ba[i] != bb[i])
                {
                    return false;
                }
            }
            return true;
        }
    }

    #endregion

    #region Reflection over data rows

    /// <summary>
    /// Calls the public static method name of type with args.
    /// </summary>
    public static object CallStaticFunc(Type type, string name, object[] args)
    {
        MethodInfo method = type.GetMethod(name, BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
        if (method == null)
        {
            Debug.LogError("No static method " + type + "." + name);
            return null;
        }
        return method.Invoke(null, args);
    }

    public static bool HasField(object obj, string name)
    {
        return obj != null && FindMember(obj.GetType(), name) != null;
    }

    /// <summary>
    /// The value of obj's public field or property name, converted to T.
    /// </summary>
    public static T GetField<T>(object obj, string name)
    {
        MemberInfo member = FindMember(obj.GetType(), name);
        if (member == null)
        {
            Debug.LogError("No field " + name + " in " + obj.GetType());
            return default(T);
        }
        FieldInfo field = member as FieldInfo;
        object value = field != null ? field.GetValue(obj) : ((PropertyInfo)member).GetValue(obj, null);
        if (value is T)
        {
            return (T)value;
        }
        return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
    }

    #endregion

    #region Per-player settings

    /// <summary>
    /// A setting of the current player (in the settings group db); defaultValue if never
    /// written.
    /// </summary>
    public static string GetPlayerConfig(string db, string key, string defaultValue)
    {
        return PlayerPrefs.GetString(PlayerConfigKey(db, key), defaultValue);
    }

    public static void WritePlayerConfig(string db, string key, string value)
    {
        PlayerPrefs.SetString(PlayerConfigKey(db, key), value);
        PlayerPrefs.Save();
    }

    #endregion

    #region Addresses

    /// <summary>
    /// Splits "host:port" (an IPv6 host in brackets: "[::1]:1901"); port is 0 when missing.
    /// </summary>
    public static void HandleResponseAddressFormat(string address, out string ip, out int port)
    {
        ip = string.Empty;
        port = 0;
        if (string.IsNullOrEmpty(address))
        {
            return;
        }
        address = address.Trim();

        int portSep;
        if (address.StartsWith("["))
        {
            int close = address.IndexOf(']');
            ip = close > 0 ? address.Substring(1, close - 1) : address.Substring(1);
            portSep = close > 0 ? address.IndexOf(':', close) : -1;
        }
        else
        {
            portSep = address.LastIndexOf(':');
            // More than one colon without brackets is a bare IPv6 address.
            if (portSep >= 0 && address.IndexOf(':') != portSep)
            {
                portSep = -1;
            }
            ip = portSep >= 0 ? address.Substring(0, portSep) : address;
        }

        if (portSep >= 0)
        {
            int.TryParse(address.Substring(portSep + 1), out port);
        }
    }

    /// <summary>
    /// The host as it goes into a URL: an IPv6 address in brackets, anything else unchanged.
    /// </summary>
    public static string CompatibleIpAddress(string ip)
    {
        IPAddress address;
        if (!string.IsNullOrEmpty(ip) && !ip.StartsWith("[") && IPAddress.TryParse(ip, out address)
            && address.AddressFamily == AddressFamily.InterNetworkV6)
        {
            return "[" + address + "]";
        }
        return ip;
    }

    /// <summary>
    /// A typed address in standard notation (an IP address normalized), ready for a URL.
    /// </summary>
    public static string GetIpAddressStandardNotation(string ip)
    {
        if (ip == null)
        {
            return null;
        }
        ip = ip.Trim();
        IPAddress address;
        if (IPAddress.TryParse(ip.Trim('[', ']'), out address))
        {
            ip = address.ToString();
        }
        return CompatibleIpAddress(ip);
    }

    #endregion

    #region Private helpers

    private static void ApplyParentLook(GameObject parent, GameObject child, bool changeLayer, bool matchSortingOrder)
    {
        if (changeLayer)
        {
            SetLayerRecursively(child.transform, parent.layer);
        }
        if (matchSortingOrder)
        {
            UIPanel panel = parent.GetComponentInParent<UIPanel>();
            if (panel != null)
            {
                MatchSortingOrder(panel.sortingOrder, child);
            }
        }
    }

    private static void SetLayerRecursively(Transform t, int layer)
    {
        t.gameObject.layer = layer;
        for (int i = 0; i < t.childCount; i++)
        {
            SetLayerRecursively(t.GetChild(i), layer);
        }
    }

    private static Transform FindChildRecursive(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
            {
                return child;
            }
        }
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform found = FindChildRecursive(parent.GetChild(i), name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    private static MemberInfo FindMember(Type type, string name)
    {
        FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.Instance);
        if (field != null)
        {
            return field;
        }
        return type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
    }

    private static string ColorHex(Color color)
    {
        Color32 c = color;
        return c.r.ToString("x2") + c.g.ToString("x2") + c.b.ToString("x2");
    }

    private static float EstimateWidth(string text)
    {
        float width = 0f;
        foreach (char ch in text)
        {
            width += ch >= 0x2e80 ? 20f : 10f;
        }
        return width;
    }

    private static string PlayerConfigKey(string db, string key)
    {
        proto_structs.RpPlayer player = App.ProxyMgr.PlayerProxy.player;
        return "player_config/" + player.id + "/" + player.realmId + "/" + db + "/" + key;
    }

    #endregion
}
