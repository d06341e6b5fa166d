// Stand-in for NGUI's UILabel: a widget holding text, colour and font settings, with a plain monospaced text measure.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
        Outline8,
    }

    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight,
    }

    // Local addition: how numbers in the label's text are shown.
    public enum NumShowType
    {
        Full,
        Short,
    }

    [SerializeField] Object mFont;
    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;
    [SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
    [SerializeField] Effect mEffectStyle = Effect.None;
    [SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
    [SerializeField] int mMaxLineCount = 0;
    [SerializeField] int mSpacingY = 0;

    NumShowType mNumberShowType = NumShowType.Full;
    bool mNumberShowTypeSet;
    Vector2 mPrintedSize = Vector2.zero;
    readonly List<string> mLines = new List<string>();

    public string text
    {
        get { return mText; }
        set
        {
            if (value == null) value = "";
            if (mNumberShowTypeSet) value = FormatNumbersIn(value, mNumberShowType);
            if (mText == value) return;
            mText = value;
            MarkAsChanged();
            ProcessText(false, true);
        }
    }

    public Object ambigiousFont
    {
        get { return mFont; }
        set
        {
            if (mFont != value)
            {
                mFont = value;
                MarkAsChanged();
            }
        }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set
        {
            value = Mathf.Clamp(value, 0, 256);
            if (mFontSize != value)
            {
                mFontSize = value;
                ProcessText(false, true);
            }
        }
    }

    public NGUIText.Alignment alignment
    {
        get { return mAlignment; }
        set
        {
            if (mAlignment != value)
            {
                mAlignment = value;
                MarkAsChanged();
            }
        }
    }

    public Effect effectStyle
    {
        get { return mEffectStyle; }
        set
        {
            if (mEffectStyle != value)
            {
                mEffectStyle = value;
                MarkAsChanged();
            }
        }
    }

    public Overflow overflowMethod
    {
        get { return mOverflow; }
        set
        {
            if (mOverflow != value)
            {
                mOverflow = value;
                ProcessText(false, true);
            }
        }
    }

    public int maxLineCount
    {
        get { return mMaxLineCount; }
        set
        {
            if (mMaxLineCount != value)
            {
                mMaxLineCount = Mathf.Max(value, 0);
                ProcessText(false, true);
            }
        }
    }

    // Local addition: numbers in text set after this are formatted the given way.
    public NumShowType numberShowType
    {
        get { return mNumberShowType; }
        set
        {
            mNumberShowType = value;
            mNumberShowTypeSet = true;
        }
    }

    // The size of the printed text in pixels.
    public Vector2 printedSize { get { return mPrintedSize; } }

    float lineHeight { get { return mFontSize + mSpacingY; } }

    public void ProcessText()
    {
        ProcessText(false, true);
    }

    // Lays the text out: wraps it to the width (unless the label resizes freely), caps the line
    // count, measures it and resizes the label as its overflow method says.
    protected virtual void ProcessText(bool legacyMode, bool full)
    {
        bool freely = mOverflow == Overflow.ResizeFreely;
        NGUIText.WrapLines(mText, mFontSize, freely ? 0f : mWidth, mMaxLineCount, mLines);
        float w = 0f;
        foreach (string line in mLines) w = Mathf.Max(w, NGUIText.Width(NGUIText.StripSymbols(line), mFontSize));
        mPrintedSize = new Vector2(w, mLines.Count * lineHeight - mSpacingY);
        if (!full) return;
        if (freely)
            SetDimensions(Mathf.CeilToInt(mPrintedSize.x), Mathf.CeilToInt(mPrintedSize.y));
        else if (mOverflow == Overflow.ResizeHeight)
            SetDimensions(mWidth, Mathf.CeilToInt(mPrintedSize.y));
    }

    // Wraps text to this label's width and line limit; false if it did not all fit.
    public bool Wrap(string text, out string final)
    {
        List<string> lines = new List<string>();
        bool fits = NGUIText.WrapLines(text, mFontSize, mOverflow == Overflow.ResizeFreely ? 0f : mWidth, mMaxLineCount, lines);
        final = string.Join("\n", lines.ToArray());
        return fits;
    }

    // The [url=...] target under a world position, or null.
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        Vector3 local = cachedTransform.InverseTransformPoint(worldPos);
        Vector4 r = localRect;
        int line = Mathf.FloorToInt((r.w - local.y) / lineHeight);
        if (line < 0 || line >= mLines.Count) return null;
        string lineText = mLines[line];
        float x = r.x;
        float lineWidth = NGUIText.Width(NGUIText.StripSymbols(lineText), mFontSize);
        if (mAlignment == NGUIText.Alignment.Right) x = r.z - lineWidth;
        else if (mAlignment == NGUIText.Alignment.Center) x = (r.x + r.z - lineWidth) * 0.5f;

        // The url open at the start of this line: the last [url=] before it not yet closed.
        string url = null;
        int before = 0;
        for (int i = 0; i < line; ++i) before += mLines[i].Length;
        string all = string.Concat(mLines.ToArray());
        for (int i = 0; i < before; ++i)
        {
            int sym = NGUIText.SymbolLength(all, i);
            if (sym <= 0) continue;
            url = UrlOf(all.Substring(i, sym), url);
            i += sym - 1;
        }
        for (int i = 0; i < lineText.Length; )
        {
            int sym = NGUIText.SymbolLength(lineText, i);
            if (sym > 0 && !(sym == 3 && lineText[i + 1] == '['))
            {
                url = UrlOf(lineText.Substring(i, sym), url);
                i += sym;
                continue;
            }
            float w = NGUIText.GlyphWidth(sym == 3 ? '[' : lineText[i], mFontSize);
            if (local.x >= x && local.x < x + w) return url;
            x += w;
            i += sym == 3 ? 3 : 1;
        }
        return null;
    }

    static string UrlOf(string tag, string current)
    {
        if (tag.StartsWith("[url=")) return tag.Substring(5, tag.Length - 6);
        if (tag == "[/url]") return null;
        return current;
    }

    // Local addition: shows a number in full (grouped by thousands) or short (K, M, B) form;
    // text that is not a number comes back unchanged.
    public static string FormateNumberText(string text, NumShowType type)
    {
        if (string.IsNullOrEmpty(text)) return text;
        decimal number;
        if (!decimal.TryParse(text, NumberStyles.Integer | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number))
            return text;
        if (type == NumShowType.Full)
        {
            int decimals = text.IndexOf('.') >= 0 ? text.Length - text.IndexOf('.') - 1 : 0;
            return number.ToString("N" + decimals, CultureInfo.InvariantCulture);
        }
        decimal abs = System.Math.Abs(number);
        string[] suffix = { "", "K", "M", "B", "T" };
        int unit = 0;
        while (abs >= 1000m && unit < suffix.Length - 1)
        {
            abs /= 1000m;
            ++unit;
        }
        if (unit == 0) return text;
        decimal shown = System.Math.Floor(abs * 10m) / 10m;
        return (number < 0 ? "-" : "") + shown.ToString("0.#", CultureInfo.InvariantCulture) + suffix[unit];
    }

    // Formats each whole number in the text (as in "1500/h" or "+20000").
    static string FormatNumbersIn(string text, NumShowType type)
    {
        StringBuilder sb = new StringBuilder(text.Length);
        for (int i = 0; i < text.Length; )
        {
            if (char.IsDigit(text[i]))
            {
                int start = i;
                while (i < text.Length && (char.IsDigit(text[i]) || (text[i] == '.' && i + 1 < text.Length && char.IsDigit(text[i + 1])))) ++i;
                sb.Append(FormateNumberText(text.Substring(start, i - start), type));
            }
            else
            {
                // Markup tags like [ff0000] keep their digits.
                int sym = NGUIText.SymbolLength(text, i);
                int n = sym > 0 ? sym : 1;
                sb.Append(text, i, n);
                i += n;
            }
        }
        return sb.ToString();
    }
}
