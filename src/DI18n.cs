using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using proto_structs;
using UnityEngine;

/// <summary>
/// Localized strings. Each language has one locale file, a JSON object of key to text, named
/// after the Locale member ("EN.json"), found through DefaultPathResolver in the Locale
/// directory; "operation_EN.json" holds the operation texts laid over them. A text may hold
/// %{name} placeholders, filled from the dictionary passed to T or ReplaceString.
/// </summary>
public static class DI18n
{
    public delegate void OutCompleteCallBack();

    public const Locale DEFAULT_LOCALE = Locale.EN;
    private const string FILE_EXTENSION = ".json";
    private const string OPERATION_PREFIX = "operation_";

    private static readonly Regex PLACEHOLDER = new Regex(@"%\{(\w+)\}");

    private static Dictionary<string, string> strings = new Dictionary<string, string>();
    private static Locale currentLocale = DEFAULT_LOCALE;

    public static void Clear()
    {
        strings.Clear();
    }

    /// <summary>
    /// Loads the locale file of the language, or of the default language when it has none.
    /// </summary>
    public static void Load(Locale locale, OutCompleteCallBack callback = null)
    {
        currentLocale = locale;
        if (!LoadFile(locale.ToString() + FILE_EXTENSION) && locale != DEFAULT_LOCALE)
        {
            Debug.LogWarning("No locale file for " + locale + ", using " + DEFAULT_LOCALE);
            LoadFile(DEFAULT_LOCALE.ToString() + FILE_EXTENSION);
        }
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Lays the operation texts of the loaded language over the strings, if there are any.
    /// </summary>
    public static void LoadOperationLocale()
    {
        LoadFile(OPERATION_PREFIX + currentLocale.ToString() + FILE_EXTENSION);
    }

    public static bool Lookup(string key, out string value)
    {
        return strings.TryGetValue(key, out value);
    }

    /// <summary>
    /// The text of the key, or the key itself when there is none.
    /// </summary>
    public static string Get(string key)
    {
        string value;
        if (key != null && strings.TryGetValue(key, out value))
        {
            return value;
        }
        return key;
    }

    public static string T(string key)
    {
        return Get(key);
    }

    public static string T(string key, Dictionary<string, object> args)
    {
        return ReplaceString(Get(key), args);
    }

    /// <summary>
    /// Replaces each %{name} whose name is in args by its value; others stay as they are.
    /// </summary>
    public static string ReplaceString(string text, Dictionary<string, object> args)
    {
        if (string.IsNullOrEmpty(text) || args == null)
        {
            return text;
        }
        return PLACEHOLDER.Replace(text, match =>
        {
            object value;
            if (args.TryGetValue(match.Groups[1].Value, out value))
            {
                return value == null ? string.Empty : value.ToString();
            }
            return match.Value;
        });
    }

    private static bool LoadFile(string name)
    {
        string path = new DefaultPathResolver().ResolvePath(DefaultPathResolver.LOCALE_DIR, name);
        if (string.IsNullOrEmpty(path))
        {
            return false;
        }
        Dictionary<string, string> loaded = JsonConvert.DeserializeObject<Dictionary<string, string>>(
            File.ReadAllText(path, Encoding.UTF8));
        foreach (KeyValuePair<string, string> pair in loaded)
        {
            strings[pair.Key] = pair.Value;
        }
        return true;
    }
}
