// Stand-in for NGUI's UIInput: an input field holding a value, shown on its label; changes raise onChange, the keyboard's done raises onSubmit.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public int characterLimit = 0;
    public Color activeTextColor = Color.white;
    public Color caretColor = new Color(1f, 1f, 1f, 0.8f);
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    // Local addition: run when the field loses input focus.
    public List<EventDelegate> onDeSelected = new List<EventDelegate>();

    [SerializeField] string mValue = "";
    [SerializeField] string mDefaultText = "";
    Color mDefaultColor = Color.white;
    bool mDefaultColorTaken;

    public string value
    {
        get { return mValue; }
        set
        {
            if (value == null) value = "";
            if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
            if (mValue == value)
            {
                UpdateLabel();
                return;
            }
            mValue = value;
            UpdateLabel();
            EventDelegate.Execute(onChange);
        }
    }

    public string defaultText
    {
        get { return mDefaultText; }
        set
        {
            mDefaultText = value ?? "";
            UpdateLabel();
        }
    }

    public bool isSelected
    {
        get { return UICamera.selectedObject == gameObject; }
        set
        {
            if (!value)
            {
                // As NGUI's UICamera, the focus leaves at the end of the frame, after the code that dropped it has run.
                if (isSelected && gameObject.activeInHierarchy) StartCoroutine(Deselect());
                else if (isSelected) UICamera.selectedObject = null;
            }
            else
            {
                UICamera.selectedObject = gameObject;
            }
        }
    }

    // Local addition: the length of the value, a wide (CJK) character counting two.
    public int curLength
    {
        get { return MeasureLength(mValue); }
    }

    // Local addition: the longest head of text whose length (wide characters counting two) is
    // within maxLength; maxLength 0 or less keeps it all.
    public static string InterceptionByLength(string text, int maxLength)
    {
        if (string.IsNullOrEmpty(text) || maxLength <= 0) return text;
        StringBuilder sb = new StringBuilder();
        int len = 0;
        foreach (char c in text)
        {
            int w = CharLength(c);
            if (len + w > maxLength) break;
            len += w;
            sb.Append(c);
        }
        return sb.ToString();
    }

    static int CharLength(char c)
    {
        return c > 12287 ? 2 : 1;
    }

    static int MeasureLength(string text)
    {
        int len = 0;
        if (text != null) foreach (char c in text) len += CharLength(c);
        return len;
    }

    System.Collections.IEnumerator Deselect()
    {
        yield return new WaitForEndOfFrame();
        if (isSelected) UICamera.selectedObject = null;
    }

    internal void Submit()
    {
        EventDelegate.Execute(onSubmit);
    }

    void Start()
    {
        UpdateLabel();
    }

    void OnSelect(bool selected)
    {
        UpdateLabel();
        if (!selected)
        {
            EventDelegate.Execute(onDeSelected);
        }
    }

    // The label shows the value, or the default text while the field is empty and unfocused.
    void UpdateLabel()
    {
        if (label == null) return;
        if (!mDefaultColorTaken)
        {
            mDefaultColor = label.color;
            mDefaultColorTaken = true;
        }
        if (string.IsNullOrEmpty(mValue) && !isSelected)
        {
            label.text = mDefaultText;
            label.color = mDefaultColor;
        }
        else
        {
            label.text = mValue;
            label.color = activeTextColor;
        }
    }
}
