using UnityEngine;

/// <summary>
/// Chrome icon that enters the activity dialog: shown while any activity is listed, flagged while
/// one of them has something to claim.
/// </summary>
public class EventEntranceMenu : ChromeIconsMenu
{
    public UpgradeHintFlag updateHintHandle;
    public GameObject btnIcon;

    void Awake()
    {
        UIEventListener.Get(btnIcon).onClick = go => OnClick();
    }

    public override void InitMenu(Chrome chrome)
    {
        base.InitMenu(chrome);
        if (updateHintHandle)
        {
            updateHintHandle.hdlActive = () => ActivityDataManager.GetInstance().HasNotifyHint();
        }
        Refresh();
    }

    public void Refresh()
    {
        // The list is built from the activity proxies here as well, since only the dialog built it.
        ActivityDataManager.GetInstance().CheckRecreateAll();
        ActivityDataManager.GetInstance().RecreateAllActivities();
        Utils.SetActive(gameObject, !AppEnv.IsFTE && ActivityDataManager.GetInstance().activityList.Count > 0);
    }

    public void OnClick()
    {
        App.GUIMgr.OpenDialog(GUIDialogId.ActivityDialog, null);
    }
}
