/*
 * Shows one game setting as a row that is either a radio toggle or a checkbox with a slider, and
 * stores the user's changes in the held info. SetData fills the labels, toggle and bar from the
 * info and picks the visible content through IsRadio. OnPbValueChanged and OnSelect call the
 * info's handlers, save the new value and rerun SetData without relayout when needRefresh is set.
 * Layout runs as coroutines through App.TaskMgr that wait for the anchors fetched in Start.
 */
using System.Collections;
using UnityEngine;

public class GameSettingItem : MonoBehaviour
{
    public GameObject radioContent;
    public GameObject checkContent;
    public UISprite sprToggleBg;
    public UILabel lblName;
    public UILabel lblDesc;
    public UISprite sprPbFg;
    public UISprite sprThumb;
    public UIToggle tglChecked;
    public GameObject goRecommended;

    public UIProgressBar pbGameSetting;
    public Color pbFgValidatedColor;
    public Color pbFgInvalidatedColor;

    public UILabel lblCommended;
    public GUIAnchor nameAnchor;
    public GUIAnchor descAnchor;

    private GameSettingMgr.GameSettingInfo _info;
    private bool _isRadio;

    private void Start()
    {
        // The coroutines below poll until these anchors are set, so they can start before Start
        // has run.
        nameAnchor = lblName.GetComponent<GUIAnchor>();
        descAnchor = lblDesc.GetComponent<GUIAnchor>();
        lblCommended.text = DI18n.T("common.recommend");
    }

    public void SetData(GameSettingMgr.GameSettingInfo info, bool adjust = true)
    {
        _info = info;
        IsRadio = info.isRadio;
        lblName.text = info.name;
        // A description handler, when present, wins over the static desc text.
        if (_info.getDescHandler != null)
        {
            lblDesc.text = info.getDescHandler.Invoke();
        }
        else
        {
            lblDesc.text = info.desc;
        }
        tglChecked.group = info.group;
        tglChecked.value = info.isChecked;
        pbGameSetting.value = info.orgPbVal;
        if (_isRadio)
        {
            goRecommended.SetActive(info.isRecommended);
        }
        else
        {
            // Unchecked settings get the invalidated colour and the grey thumb.
            sprPbFg.color = info.isChecked ? pbFgValidatedColor : pbFgInvalidatedColor;
            sprThumb.spriteName = info.isChecked ? "com_slider_thumb" : "com_slider_thumb_grey";
        }

        // Refreshes from user events pass false and skip relayout.
        if (adjust)
        {
            AdjustSelf();
        }
    }

    public bool IsRadio
    {
        get { return _isRadio; }
        set
        {
            radioContent.SetActive(value);
            checkContent.SetActive(!value);
            _isRadio = value;
        }
    }

    IEnumerator AdjustSelfCo()
    {
        while (nameAnchor == null || descAnchor == null)
        {
            yield return null;
        }
        if (lblName == null || lblDesc == null)
            yield break;

        nameAnchor.SetDirty();
        descAnchor.SetDirty();
    }

    public void AdjustSelf()
    {
        App.TaskMgr.Exec(AdjustSelfCo());
    }

    public void AdjustSelfToBenchmarck(GameSettingItem other)
    {
        App.TaskMgr.Exec(AdjustSelfToBenchmarckCo(other));
    }

    public IEnumerator AdjustSelfToBenchmarckCo(GameSettingItem other)
    {
        // Labels resize to their text so the widths compared below reflect the content.
        lblName.overflowMethod = UILabel.Overflow.ResizeFreely;
        lblDesc.overflowMethod = UILabel.Overflow.ResizeFreely;

        while (nameAnchor == null || descAnchor == null || other.nameAnchor == null || other.descAnchor == null)
        {
            yield return null;
        }
        nameAnchor.useWidgetSize = false;
        descAnchor.useWidgetSize = false;
        // Takes the wider of the two rows so they line up: widths 120 and 90 give 120 here; only
        // this item changes.
        nameAnchor.Width = Mathf.Max(other.nameAnchor.Width, nameAnchor.Width);
        descAnchor.Width = Mathf.Max(other.descAnchor.Width, descAnchor.Width);
        yield return AdjustSelfCo();
    }

    public void OnPbValueChanged()
    {
        if (_info.valueSetHandler != null)
        {
            _info.valueSetHandler.Invoke(pbGameSetting.value);
        }
        // Saving the value lets a SetData refresh put the bar back at the same position.
        _info.orgPbVal = pbGameSetting.value;
        if (_info.needRefresh)
        {
            SetData(_info, false);
        }
    }

    public void OnSelect()
    {
        if (_info.selectHandler != null)
        {
            _info.selectHandler.Invoke(tglChecked.value);
        }
        _info.isChecked = tglChecked.value;
        if (_info.needRefresh)
        {
            SetData(_info, false);
        }
    }
}
