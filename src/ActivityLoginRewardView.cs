/*
 * Fills a login-reward panel with one row per reward, after loading two prefabs asynchronously.
 * Each load callback calls UpdateAllItems, which always refreshes the subtitle and the claim
 * button. It builds rows only once both templates are present, so the second callback to finish
 * fills the list. Rows are kept in itemList and reused on later refreshes, and new ones are
 * created only when the reward count is larger than the cached list. OnDestroy releases only the
 * templates whose load finished.
 */
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActivityLoginRewardView : GUIView
{
    public float xMargin;
    public float yMargin;

    public UILabel lblSubTitle;
    public UIScrollView scrollItemList;
    public UIGrid gridItems;
    public UIButton btnGet;
    public UILabel lblButtonGetText;
    
    private GameObject rewardItemTemplate;
    private GameObject dropItemTemplate;

    private List<ActivityLoginRewardItem> itemList = new List<ActivityLoginRewardItem>();

    public void InitAllItems()
    {
        // The two loads can finish in either order, and both callbacks call the same refresh
        // method.
        App.ResMgr.LoadAsync<GameObject>(this, "ActivityLoginRewardItem", (obj) => { 
            rewardItemTemplate = obj;
            UpdateAllItems();
        });
        App.ResMgr.LoadAsync<GameObject>(this, "DropItem", (obj) => {
            dropItemTemplate = obj;
            UpdateAllItems();
        });
    }
    void OnDestroy()
    {
        // A null template means its load never finished, so there is nothing to release.
        if (rewardItemTemplate != null)
        {
            App.ResMgr.Unload("ActivityLoginRewardItem", typeof(GameObject));
        }
        if (dropItemTemplate != null)
        {
            App.ResMgr.Unload("DropItem", typeof(GameObject));
        }
    }


    private bool HasLoadFinish()
    {
        return rewardItemTemplate != null && dropItemTemplate != null;
    }

    public void UpdateAllItems()
    {
        lblSubTitle.text = App.ProxyMgr.ActivityLoginProxy.GetSubTitle();
        
        if (App.ProxyMgr.ActivityLoginProxy.IsTodayClaimed())
        {
            btnGet.isEnabled = false;
            lblButtonGetText.text = DI18n.T("button.claimed");
        }
        else
        {
            btnGet.isEnabled = true;
            lblButtonGetText.text = DI18n.T("button.claim");
        }
        
        // The header and button are set above this check, so they refresh even before the row
        // templates arrive.
        if (!HasLoadFinish())
        {
            return;
        }


        int count = App.ProxyMgr.ActivityLoginProxy.GetRewardCount();
        for (int i = 0; i < count; i++)
        {
            ActivityLoginRewardItem item = null;
            // For example, if three rows already exist and the count is five, indices 3 and 4
            // create new rows and indices 0 to 2 reuse the cached ones.
            if (i >= itemList.Count )
            {
                GameObject o = GameObject.Instantiate(rewardItemTemplate) as GameObject;
                item = o.GetComponent<ActivityLoginRewardItem>();
                itemList.Add(item);
                
                Utils.AddChildAndReset(gridItems.gameObject, o, true, true);
                
                // Each new row gets its reward index and the drop template, which it uses for its
                // own content.
                item.Init(i, dropItemTemplate);
            }
            else
            {
                item = itemList[i];
            }

            item.UpdateInfo();
        }
        // The grid is laid out again after rows are added, and the scroll view is reset to its
        // start.
        gridItems.Reposition();
        scrollItemList.ResetPosition();
    }
}
