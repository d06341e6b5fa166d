using UnityEngine;

/// <summary>
/// Top-left icon of the seven-day login reward: shown while the reward quests are open, flagged
/// while one can be claimed; a click opens the activity dialog on that activity.
/// </summary>
public class LoginRewardMenu : ChromeIconsMenu, ITopLeftIconMenu
{
    public UpgradeHintFlag updateHintHandle;
    public UILabel nameLb;

    public GameObject go { get { return gameObject; } }
    public bool isShown { get { return App.ProxyMgr.LoginRewardProxy.IsOpen(); } }
    public bool hasNotify { get { return App.ProxyMgr.LoginRewardProxy.HasNotify(); } }

    public override void InitMenu(Chrome chrome)
    {
        base.InitMenu(chrome);
        if (updateHintHandle)
        {
            updateHintHandle.hdlActive = () => hasNotify;
        }
        if (nameLb != null)
        {
            nameLb.text = DI18n.T("button.sevendaylogin");
        }
    }

    public void OnClick()
    {
        App.GUIMgr.OpenDialog(GUIDialogId.ActivityDialog, ActivityType.SevenDay);
    }
}
