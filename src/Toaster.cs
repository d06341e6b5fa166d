using UnityEngine;
using System.Collections;
using EventKit;

/// <summary>
/// A short notice GUIMgr loads by type (GetPrefabNameByType), fills with Init and plays with
/// Show: the toaster's own animation, then it stays for showDuration seconds (or until a tap or a
/// HideToaster event naming its type; in the tutorial, whose steps hide it on a tap, until then),
/// then GUIMgr's hide and destroy steps run.
/// ToasterShown and ToasterHided are posted with the type.
/// </summary>
public class Toaster : MonoBehaviour, IEventListener
{
    public enum ToasterType
    {
        Text,
        QuestReward,
        GainGeneral,
        MailAttachment,
        Effect,
        OnlineGift,
        MandAExpire,
    }

    public class ToasterInfo
    {
        public ToasterType toasterType;
        /// <summary>
        /// Shown over a mask that blocks the city and map until it goes.
        /// </summary>
        public bool blocked;
    }

    /// <summary>
    /// Seconds on screen after the toaster's own animation.
    /// </summary>
    public float showDuration = 2f;

    protected ToasterInfo _toasterInfo;
    protected bool _isAnimating;
    private bool _hideRequested;

    /// <summary>
    /// The prefab of each type; null for a type that has no toaster.
    /// </summary>
    public static string GetPrefabNameByType(ToasterType type)
    {
        switch (type)
        {
            case ToasterType.Text:
                return "TextToaster";
            case ToasterType.QuestReward:
                return "RewardToaster";
            case ToasterType.GainGeneral:
                return "GainGeneralToaster";
            case ToasterType.MailAttachment:
                return "MailRewardToaster";
            case ToasterType.Effect:
                return "EffectToaster";
            case ToasterType.OnlineGift:
                return "OnlineGiftToaster";
            default:
                return null;
        }
    }

    public virtual void Init(ToasterInfo info)
    {
        _toasterInfo = info;
        _isAnimating = true;
        _hideRequested = false;
        App.EventMgr.Register(EventId.HideToaster, this);
    }

    /// <summary>
    /// The toaster's own entrance; the base has none.
    /// </summary>
    public virtual IEnumerator StartAnim()
    {
        _isAnimating = false;
        yield break;
    }

    /// <summary>
    /// Seconds this toaster stays after its animation.
    /// </summary>
    protected virtual float Duration
    {
        get { return showDuration; }
    }

    public IEnumerator Show(IEnumerator hide, IEnumerator destroy)
    {
        ToasterType type = _toasterInfo != null ? _toasterInfo.toasterType : ToasterType.Text;
        App.EventMgr.Post(EventId.ToasterShown, type);
        yield return StartAnim();

        float end = Time.realtimeSinceStartup + Duration;
        while (!_hideRequested && (Time.realtimeSinceStartup < end || _isAnimating || AppEnv.IsFTE))
        {
            yield return null;
        }

        App.EventMgr.Remove(EventId.HideToaster, this);
        yield return hide;
        App.EventMgr.Post(EventId.ToasterHided, type);
        yield return destroy;
    }

    public virtual void OnEvent(EventId eventId, object param)
    {
        if (eventId == EventId.HideToaster && _toasterInfo != null && param is ToasterType && (ToasterType)param == _toasterInfo.toasterType)
        {
            _hideRequested = true;
        }
    }

    /// <summary>
    /// A tap on the toaster (NGUI's OnClick message) dismisses it once its animation is done.
    /// </summary>
    void OnClick()
    {
        if (_toasterInfo == null || _isAnimating)
        {
            return;
        }
        App.EventMgr.Post(EventId.OnTapToast, _toasterInfo.toasterType);
        _hideRequested = true;
    }

    void OnDestroy()
    {
        App.EventMgr.Remove(EventId.HideToaster, this);
    }
}
