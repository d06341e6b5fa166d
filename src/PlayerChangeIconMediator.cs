using System.Collections.Generic;

/// <summary>
/// Head icon change: offers the default heads and the heads of the generals the player owns,
/// sends the choice, and closes once the server took it.
/// </summary>
public class PlayerChangeIconMediator : Mediator<PlayerChangeIconDialog>
{
    public override void OnOpen(object param)
    {
        View.hdlConfirm = OnConfirm;

        var icons = new List<string>();
        foreach (var key in App.ProxyMgr.PlayerInfoProxy.DefalutIconList)
        {
            icons.Add(PlayerInfoProxy.GetPlayerSaveIcon(PlayerIconPartType.Defalut, key));
        }
        foreach (var general in App.ProxyMgr.GeneralProxy.GetGeneralListForGeneralHall())
        {
            string icon = PlayerInfoProxy.GetPlayerSaveIcon(PlayerIconPartType.General, general.name);
            if (!icons.Contains(icon))
            {
                icons.Add(icon);
            }
        }
        View.SetData(icons, App.ProxyMgr.PlayerProxy.player.icon);
    }

    void OnConfirm(string saveIcon)
    {
        View.btnConfirm.isEnabled = false;
        App.ProxyMgr.PlayerInfoProxy.ChangeIcon(saveIcon, () =>
        {
            if (View != null)
            {
                View.CloseSelf();
            }
        });
    }
}
