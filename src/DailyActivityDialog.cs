/*
 * Hosts two tabs, daily activity and daily kingdom quests, and shows one sub-view at a time
 * according to two toggles. InitAllSubView wires the hint flags and gives the activity view its
 * close and switch-to-kingdom callbacks. It then initialises both views, picks the starting tab
 * from the type string and applies it through OnToggleChange. UpdateSubView and HeartBeatUpdate
 * forward only to the view of the selected tab.
 */
using UnityEngine;
using System.Collections.Generic;
using GDSKit;

public class DailyActivityDialog : GUIDialog
{
    public UIToggle tglactive;
    public UILabel lblactive;
    public UISprite sprIconActive;
    public UpgradeHintFlag activeUpgradHint;

    public UIToggle tglquest;
    public UILabel lblquest;
    public UISprite sprIconQuest;
    public UpgradeHintFlag questUpgradHint;

    public UIButton btnLock;
    
    public DailyActiveView activeView;
    public DailyQuestView questView;

    public void InitAllSubView(string type)
    {
        // Each hint flag asks its proxy whether anything can currently be claimed.
        activeUpgradHint.hdlActive = () => { return App.ProxyMgr.DailyActivityProxy.CanClaimReward(); };
        questUpgradHint.hdlActive = () => { return App.ProxyMgr.DailyKingdomQuestProxy.IsKingdomQuestHaveCanClaimed(); };

        activeUpgradHint.hdlActive();
        questUpgradHint.hdlActive();

        activeView.hdlCloseDialog = this.CloseDialog;
        activeView.hdlChooseKingdomPage = this.ChooseKingdomPage;

        activeView.InitView();
        questView.InitView();

        lblactive.text = DI18n.T("button.activity");
        lblquest.text = DI18n.T("button.daily_quest");
        // "kingdom" opens the quest tab; "active" and any other value open the activity tab.
        if (type == "active")
        {
            tglactive.value = true;
            tglquest.value = false;
        }
        else if (type == "kingdom")
        {
            tglactive.value = false;
            tglquest.value = true;
        }
        else
        {
            tglactive.value = true;
            tglquest.value = false;
        }
        // The lock button is shown while kingdom quests are locked. Clicking it shows a
        // confirmation with the unlock level from the function_unlock entry "daily_quest".
        btnLock.gameObject.SetActive(!App.ProxyMgr.DailyKingdomQuestProxy.IsKingdomQuestUnlock());
        UIEventListener.Get(btnLock.gameObject).onClick = (go) =>
        {
            var dictionary = new Dictionary<string, object>();
            dictionary.Add("player_level", function_unlock.GetInstance("daily_quest").player_level);
            App.GUIMgr.OpenDialog(GUIDialogId.Confirmation, DI18n.T("popup.daily_quest_unlock_tips", dictionary));
        };
        OnToggleChange();
    }

    public void RegisterEvent()
    {
        activeView.RegisterEvent();
        questView.RegisterEvent();
    }

    /// <summary>
    /// Resets both tabs to their unselected colours and hides both views, then shows and
    /// re-initialises only the selected one. If both toggles are on, the activity tab wins.
    /// </summary>
    public void OnToggleChange()
    {
        activeView.gameObject.SetActive(false);
        questView.gameObject.SetActive(false);

        sprIconActive.color = new Color(199f/255f,149f/255f,94f/255f);
        sprIconQuest.color = new Color(199f / 255f, 149f / 255f, 94f / 255f);
        lblactive.color = Color.white;
        lblquest.color = Color.white;
        if (tglactive.value)
        {
            sprIconActive.color = Color.white;
            activeView.gameObject.SetActive(true);
            activeView.InitView();
            lblactive.color = new Color(127 / 255f, 59 / 255f, 36 / 255f);
        }
        else if (tglquest.value)
        {
            sprIconQuest.color = Color.white;
            questView.gameObject.SetActive(true);
            questView.InitView();
            lblquest.color = new Color(127 / 255f, 59 / 255f, 36 / 255f);

            // Selecting the quest tab also starts the prepared FTE for TriggerFTE.KingdomQuest.
            FTETriggerCondition.StartPreparedFTE(TriggerFTE.KingdomQuest);
        }
    }

    public void UpdateSubView()
    {
        if (tglactive.value)
        {
            activeView.UpdateView();
        }
        else if (tglquest.value)
        {
            questView.UpdateView();
        }
    }

    /// <summary>
    /// Heartbeat ticks reach only the quest view, and only while its tab is selected.
    /// </summary>
    public void HeartBeatUpdate()
    {
        if (tglquest.value)
        {
            questView.HeartBeatUpdate();
        }
    }

    void CloseDialog()
    {
        CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore);
    }

    /// <summary>
    /// Called by the activity view's KingdomQuest guide. It moves the toggles to the quest tab and
    /// refreshes that tab through UpdateSubView.
    /// </summary>
    void ChooseKingdomPage()
    {
        tglactive.value = false;
        tglquest.value = true;
        UpdateSubView();
    }
   


}
