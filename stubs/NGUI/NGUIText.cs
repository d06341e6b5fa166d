// Stand-in for NGUI's NGUIText: text helpers (symbol escaping, alignment) and a plain monospaced text measure.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class NGUIText
{
    public enum Alignment
    {
        Automatic,
        Left,
        Center,
        Right,
        Justified,
    }

    // Makes '[' print as itself instead of opening a markup tag.
    public static string EscapeSymbols(string text)
    {
        if (text == null) return null;
        return text.Replace("[", "[[]");
    }

    // Removes markup tags ([b], [-], [ff0000], [url=..], [[] ...) leaving the printed characters.
    internal static string StripSymbols(string text)
    {
        if (string.IsNullOrEmpty(text)) return text;
        StringBuilder sb = new StringBuilder(text.Length);
        for (int i = 0; i < text.Length; )
        {
            int len = SymbolLength(text, i);
            if (len > 0)
            {
                if (len == 3 && text[i + 1] == '[') sb.Append('[');
                i += len;
            }
            else
            {
                sb.Append(text[i]);
                ++i;
            }
        }
        return sb.ToString();
    }

    // Length of the markup tag starting at index, or 0 if none starts there.
    internal static int SymbolLength(string text, int index)
    {
        if (text[index] != '[') return 0;
        int close = text.IndexOf(']', index + 1);
        if (close < 0) return 0;
        string tag = text.Substring(index + 1, close - index - 1);
        if (tag == "[") return 3;
        if (tag == "-" || tag == "b" || tag == "/b" || tag == "i" || tag == "/i" || tag == "u" || tag == "/u" ||
            tag == "s" || tag == "/s" || tag == "sub" || tag == "/sub" || tag == "sup" || tag == "/sup" ||
            tag == "c" || tag == "/c" || tag == "/url") return close - index + 1;
        if (tag.StartsWith("url=")) return close - index + 1;
        if ((tag.Length == 6 || tag.Length == 8) && IsHex(tag)) return close - index + 1;
        return 0;
    }

    static bool IsHex(string s)
    {
        foreach (char c in s)
        {
            if (!((c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F'))) return false;
        }
        return true;
    }

    // Printed width of one character: full width for CJK and other wide characters, half otherwise.
    internal static float GlyphWidth(char c, int fontSize)
    {
        // Widths come from fontSize alone: half of it for characters up to U+2E7F and all of it
        // above. NGUI instead measures each glyph from the font, so lines wrapped here can break
        // at different places.
        return c > 0x2E7F ? fontSize : fontSize * 0.5f;
    }

    // Breaks printed text into lines no wider than maxWidth (0 = unlimited), at most maxLines lines
    // (0 = unlimited). Returns the lines (markup kept) and whether all text fitted.
    internal static bool WrapLines(string text, int fontSize, float maxWidth, int maxLines, List<string> lines)
    {
        lines.Clear();
        if (string.IsNullOrEmpty(text))
        {
            lines.Add(string.Empty);
            return true;
        }
        StringBuilder line = new StringBuilder();
        float x = 0f;
        int lastSpace = -1;
        for (int i = 0; i < text.Length; )
        {
            int sym = SymbolLength(text, i);
            if (sym > 0 && !(sym == 3 && text[i + 1] == '['))
            {
                line.Append(text, i, sym);
                i += sym;
                continue;
            }
            char c = sym == 3 ? '[' : text[i];
            int step = sym == 3 ? 3 : 1;
            if (c == '\n')
            {
                lines.Add(line.ToString());
                line.Length = 0;
                x = 0f;
                lastSpace = -1;
                i += step;
                continue;
            }
            float w = GlyphWidth(c, fontSize);
            if (maxWidth > 0f && x + w > maxWidth && line.Length > 0)
            {
                if (c == ' ')
                {
                    lines.Add(line.ToString());
                    line.Length = 0;
                    x = 0f;
                    lastSpace = -1;
                    i += step;
                    continue;
                }
                if (lastSpace > 0)
                {
                    string rest = line.ToString(lastSpace + 1, line.Length - lastSpace - 1);
                    lines.Add(line.ToString(0, lastSpace));
                    line.Length = 0;
                    line.Append(rest);
                    x = Width(StripSymbols(rest), fontSize);
                }
                else
                {
                    lines.Add(line.ToString());
                    line.Length = 0;
                    x = 0f;
                }
                lastSpace = -1;
            }
            if (c == ' ') lastSpace = line.Length;
            line.Append(text, i, step);
            x += w;
            i += step;
        }
        lines.Add(line.ToString());
        if (maxLines > 0 && lines.Count > maxLines)
        {
            lines.RemoveRange(maxLines, lines.Count - maxLines);
            return false;
        }
        return true;
    }

    internal static float Width(string printed, int fontSize)
    {
        float w = 0f;
        foreach (char c in printed) w += GlyphWidth(c, fontSize);
        return w;
    }
}
