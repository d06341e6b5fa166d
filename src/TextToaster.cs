using UnityEngine;

/// <summary>
/// A line of text shown for a moment (GUIMgr.ShowTextToaster).
/// </summary>
public class TextToaster : Toaster
{
    public class TextToasterInfo : ToasterInfo
    {
        public string desc = string.Empty;
        /// <summary>
        /// Seconds on screen; zero or less keeps the prefab's showDuration.
        /// </summary>
        public float showDur = -1f;
        /// <summary>
        /// Shown on its bubble background; false shows the bare text.
        /// </summary>
        public bool hasBubble = true;

        public TextToasterInfo()
        {
            toasterType = ToasterType.Text;
        }
    }

    public UILabel lblDesc;
    public GameObject bubble;

    public override void Init(ToasterInfo info)
    {
        base.Init(info);
        TextToasterInfo text = (TextToasterInfo)info;
        lblDesc.text = text.desc;
        Utils.SetActive(bubble, text.hasBubble);
    }

    protected override float Duration
    {
        get
        {
            TextToasterInfo info = _toasterInfo as TextToasterInfo;
            return info != null && info.showDur > 0f ? info.showDur : showDuration;
        }
    }
}
