using proto_structs;

/// <summary>
/// Picks the text to show for a message that may come with translations: the translation into
/// the player's locale when one exists and translating is allowed, else the original.
/// </summary>
public class TranslateHelper
{
    private Locale locale;
    private TextWithTrans trans;
    private string original;
    private bool canTranslate;

    public TranslateHelper(Locale locale, TextWithTrans trans, string original, bool canTranslate)
    {
        this.locale = locale;
        this.trans = trans;
        this.original = original ?? string.Empty;
        this.canTranslate = canTranslate;
    }

    public string Text
    {
        get { return TextNoTransSuffix; }
    }

    public string TextNoTransSuffix
    {
        get
        {
            if (canTranslate && trans != null)
            {
                foreach (TextWithLocale t in trans.trans)
                {
                    if (t.locale == locale && !string.IsNullOrEmpty(t.text))
                    {
                        return t.text;
                    }
                }
            }
            if (string.IsNullOrEmpty(original) && trans != null && trans.origin != null)
            {
                return trans.origin.text ?? string.Empty;
            }
            return original;
        }
    }
}
