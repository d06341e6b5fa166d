/*
 * One row of the activity menu, showing the icon, name, optional countdown, notification dot and
 * "new" badge for its ActivityData, with state read from the shared manager. The static prevItem
 * makes selection exclusive: selecting a row deselects the one selected before it. Selecting a row
 * whose activity uses checkNew records its start time as seen and hides the badge.
 */
using UnityEngine;

public class ActivityListItem : MonoBehaviour
{
    public UISprite sprNew;
    public UISprite sprIcon;
    public UILabel lblName;
    public UILabel lblNameAbove;
    public UILabel lblNameBelow;
    public GameObject sprNotify;
    public Color texColorSelect;
    public Color texColorDisSelect;
    public GameObject goActive;
    public GameObject goDeactive;
    public ActivityData activityData;
    /// <summary>
    /// Shared by all rows; holds the last row selected.
    /// </summary>
    static ActivityListItem prevItem = null;
 
    public void Init()
    {
        sprNew.gameObject.SetActive(false);
    }

    public void SetData(ActivityData data, bool selected)
    {
        activityData = data;
        sprIcon.spriteName = data.icon;
        lblName.text = data.name;
        lblNameAbove.text = data.name;
        sprNotify.SetActive(false);

        UpdateLabelSytle();
        // The label style runs before selection because it may show the new badge, which selecting
        // then clears.
        SetSelected(selected);
    }

    public void SetSelected(bool state)
    {
        goActive.SetActive(state);
        goDeactive.SetActive(!state);

        if (state)
        {
            sprIcon.color = Color.white;

            lblName.color = texColorSelect;
            lblNameAbove.color = texColorSelect;
            lblNameBelow.color = texColorSelect; 

            // After UncheckNewFlag, IsNewActivity reports false until the proxy's start time
            // grows.
            if (this.activityData.checkNew)
            {
                ActivityDataManager.GetInstance().UncheckNewFlag(activityData.type);
                sprNew.gameObject.SetActive(false);
            }

            // The deselect call takes the false branch, which never touches prevItem, so it does
            // not recurse.
            if (prevItem != null && prevItem != this)
            {
                prevItem.SetSelected(false);
            }
            prevItem = this;
        }
        else
        {
            // Unselected icon tint, given as 0–255 channel values scaled to Unity's 0–1 range.
            sprIcon.color = new Color(199f/255, 149f/255, 94f/255);
                      
            lblName.color = texColorDisSelect;
            lblNameAbove.color = texColorDisSelect;
            lblNameBelow.color = texColorDisSelect;     
        }
    }

    public void UpdatePerSecond()
    {
        ActivityDataManager dataMgr = ActivityDataManager.GetInstance();

        // When countdown is off, the lower label keeps its old text; it is hidden in that mode by
        // UpdateLabelSytle.
        if (dataMgr.IsShouldShowCountDown(activityData.type))
        {
            lblNameBelow.text = TimeFormatter.FormatH2M2S2Trim(dataMgr.GetRemainingTime(activityData.type));
        }

        bool bHintRed = dataMgr.HasNotifyHint(this.activityData.type);
        this.sprNotify.SetActive(bHintRed);
    }

    private void UpdateLabelSytle()
    {
        ActivityDataManager dataMgr = ActivityDataManager.GetInstance();

        // Countdown mode shows the name above and the time below; otherwise a single centred name
        // label is used.
        if (dataMgr.IsShouldShowCountDown(activityData.type))
        {
            lblName.gameObject.SetActive(false);
            lblNameAbove.gameObject.SetActive(true);
            lblNameBelow.gameObject.SetActive(true);
        }
        else
        {
            lblName.gameObject.SetActive(true);
            lblNameAbove.gameObject.SetActive(false);
            lblNameBelow.gameObject.SetActive(false);
        }

        UpdatePerSecond();

        // The badge is shown only for activities that track new state and that IsNewActivity
        // reports as new.
        if (activityData.checkNew)
        {
            bool isNew = dataMgr.IsNewActivity(this.activityData.type);
            this.sprNew.gameObject.SetActive(isNew);
        }
        else
        {
            this.sprNew.gameObject.SetActive(false);
            
        }
           
    }
}
