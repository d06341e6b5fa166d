/*
 * Building HUD tip that names the next function to unlock and the player level it needs. Tapping
 * the tip opens the unlock dialog. UpdateSelf caches target_level and queries function_unlock
 * again only once the player's level reaches it. The tip is hidden during FTE, from level 30 up,
 * and when no higher unlock row exists. Otherwise it combines the internal flag with the external
 * Visible flag.
 */
using System.Collections.Generic;
using GDSKit;

public class UnlockHUD : BuildingSingleHUD
{
    public UILabel tip_label;
    public UIWidget tip_bg;

    /// <summary>
    /// Starts at 0, so the first UpdateSelf always runs the query.
    /// </summary>
    private int target_level;

    protected bool externalVisible = true;
    protected bool internalVisible = true;

    public override void Init(object obj)
    {
        base.Init(obj);
        externalVisible = gameObject.activeSelf;
        UpdateSelf();
    }

    public override bool Visible
    {
        get
        {
            return externalVisible;
        }
        set
        {
            externalVisible = value;
            SyncFinalVisible();
        }
    }

    private void SyncFinalVisible()
    {
        Utils.SetActive(gameObject, internalVisible && externalVisible);
    }

    public override void UpdateSelf()
    {
        base.UpdateSelf();
        if (AppEnv.IsFTE)
        {
            Utils.SetActive(gameObject, false);
            return;
        }
        int player_level = (int)App.ProxyMgr.PlayerProxy.player.level;
        if (player_level >= 30)
        {
            Utils.SetActive(gameObject, false);
        }
        else
        {
            if (target_level <= player_level)
            {
                // Picks the lowest player_level among rows above the current level. For example,
                // with the player at 7 and rows at 12, 8 and 15, the target is 8.
                List<function_unlock> unlock_list = function_unlock.Find(delegate(function_unlock obj) { return player_level < obj.player_level; });
                if (unlock_list.Count > 0)
                {
                    target_level = unlock_list[0].player_level;
                    string unlock_function = unlock_list[0].unlock_function;
                    for (int i = 0; i < unlock_list.Count; i++)
                    {
                        if (unlock_list[i].player_level < target_level)
                        {
                            target_level = unlock_list[i].player_level;
                            unlock_function = unlock_list[i].unlock_function;
                        }
                    }
                    var args = new Dictionary<string, object>();
                    args.Add("unlock_level", target_level);
                    tip_label.text = DI18n.T("unlock." + unlock_function + ".short", args);
                    // The tip background is 400 units wider than the printed text.
                    tip_bg.width = (int)tip_label.printedSize.x + 400;
                }
                else
                {
                    // With no higher unlock, the target becomes the next level. The search runs
                    // again only after the player reaches that level.
                    target_level = ++player_level;
                    Utils.SetActive(gameObject, false);
                    return;
                }
            }
            internalVisible = true;
            SyncFinalVisible();
        }
    }

    public void OnTipClick()
    {
        App.GUIMgr.OpenDialog(GUIDialogId.UnlockDialog, null, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
    }
}
