using UnityEngine;
using System.Collections;
using EventKit;

/// <summary>
/// The screen shown while the game loads or changes scene. GUIMgr loads it by type, calls Init
/// and then Show, which lasts until the scene posts SceneSwitchDone (or EndAnim is called) and
/// then runs GUIMgr's hide step. Meanwhile it shows the loading progress and tip posted with
/// GameLoadingProgress and GameLoadingProgressTip; the login steps turn its tip, its progress bar
/// and the whole content on and off (LoginSceneSwitchAllTip, LoginSceneProgressBar,
/// LoginSceneStatus).
/// </summary>
public class SceneSwitcher : MonoBehaviour, IEventListener
{
    public enum SceneSwitcherType
    {
        GameLoading,
    }

    public SceneSwitcherType SwitcherType = SceneSwitcherType.GameLoading;

    public GameObject content;
    public GameObject tipRoot;
    public GameObject progressRoot;
    public UIProgressBar progressBar;
    public UILabel lblProgress;
    public UILabel lblTip;

    private bool _ended;

    private static readonly EventId[] Events =
    {
        EventId.GameLoadingProgress,
        EventId.GameLoadingProgressTip,
        EventId.LoginSceneSwitchAllTip,
        EventId.LoginSceneProgressBar,
        EventId.LoginSceneStatus,
        EventId.SceneSwitchDone,
    };

    public static string GetPrefabNameByType(SceneSwitcherType type)
    {
        switch (type)
        {
            case SceneSwitcherType.GameLoading:
                return "GameLoading";
            default:
                return null;
        }
    }

    public void Init()
    {
        _ended = false;
        SetProgress(0);
        lblTip.text = string.Empty;
        foreach (EventId id in Events)
        {
            App.EventMgr.Register(id, this);
        }
    }

    public IEnumerator Show(IEnumerator hide)
    {
        while (!_ended)
        {
            yield return null;
        }
        Unregister();
        yield return hide;
    }

    public void EndAnim()
    {
        _ended = true;
    }

    public void OnEvent(EventId eventId, object param)
    {
        switch (eventId)
        {
            case EventId.GameLoadingProgress:
                SetProgress(System.Convert.ToInt32(param));
                break;
            case EventId.GameLoadingProgressTip:
                lblTip.text = param as string ?? string.Empty;
                break;
            case EventId.LoginSceneSwitchAllTip:
                Utils.SetActive(tipRoot, (bool)param);
                break;
            case EventId.LoginSceneProgressBar:
                Utils.SetActive(progressRoot, (bool)param);
                break;
            case EventId.LoginSceneStatus:
                Utils.SetActive(content, (bool)param);
                break;
            case EventId.SceneSwitchDone:
                if (param == null || (param is SceneSwitcherType && (SceneSwitcherType)param == SwitcherType))
                {
                    _ended = true;
                }
                break;
        }
    }

    private void SetProgress(int percent)
    {
        percent = Mathf.Clamp(percent, 0, 100);
        progressBar.value = percent / 100f;
        lblProgress.text = percent + "%";
    }

    private void Unregister()
    {
        foreach (EventId id in Events)
        {
            App.EventMgr.Remove(id, this);
        }
    }

    void OnDestroy()
    {
        Unregister();
    }
}
