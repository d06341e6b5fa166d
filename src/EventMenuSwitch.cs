/*
 * Builds and animates a sliding channel menu. Init clones one item per info from a template, lays
 * the items out right to left, and folds the panel's slide and fade plus each item's own
 * animations into one opening coroutine and one closing coroutine. Open waits for Init, plays the
 * opening set, then registers the items as FTE triggers by channel. Close plays the closing set.
 * Item clicks come back through OnMenuItemClick to move the highlight, and Destroy removes the
 * items.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EventMenuChannel = EventMenuMediator.EventMenuChannel;

public class EventMenuSwitch : MonoBehaviour
{
    public GameObject menuList;
    public GameObject menuItemTemplate;
    public EventMenuClick eventMenu;

    public int itemBeginOffset = 30;
    public int itemInterval = 30;
    public float openDuration = 0.3f;
    public float closeDuration = 0.3f;
    public float highlightDuration = 0.2f;

    /// <summary>
    /// Filled by Init in reverse order of the item infos, so index 0 holds the last info's item.
    /// </summary>
    List<EventMenuItem> _menuItems = new List<EventMenuItem>();

    public GUIAnchor layout;
    /// <summary>
    /// Set only at the end of Init; Open polls it to tell that Init has finished, and Close clears
    /// it.
    /// </summary>
    IEnumerator openingAnim;
    IEnumerator closingAnim;

    #region Interface Flow
    /// <summary>
    /// resource release should be here
    /// </summary>
    public IEnumerator Destroy()
    {
        Utils.DestroyAllChildren(menuList);
        _menuItems.Clear();
        yield break;
    }
    #endregion

    public void OnMenuItemClick(EventMenuItem sender)
    {
        // The other items are switched off only when the clicked item's Highlight(true) returns
        // true; the loop stops at the first other item whose Highlight(false) returns true.
        if (sender.Highlight(true))
        {
            foreach (EventMenuItem other in _menuItems)
            {
                if (other != sender && other.Highlight(false))
                    break;
            }
        }
    }

    public void HightItemByChannel(EventMenuChannel channel)
    {
        foreach (EventMenuItem item in _menuItems)
        {
            // Every item is set, so only the items whose channel equals the given channel stay
            // highlighted and all others are cleared.
            item.Highlight(item.menuInfo.channel == channel);
        }
    }

    #region Interface Flow
    public IEnumerator Init(List<EventMenuClick.EventMenuItemInfo> itemInfos)
    {
        MultiTask openingTask = new MultiTask();
        MultiTask closingTask = new MultiTask();
        layout = GetComponent<GUIAnchor>();

        UIPanel pnl = gameObject.GetOrAddComponent<UIPanel>();
        // The hidden position is one full panel width to the left of the open position at the
        // origin, and the panel fades in or out during the slide.
        Vector2 initPos = new Vector2(-layout.Width, 0);
        Vector2 openPos = new Vector2();

        openingTask.AddSubTask(new GUIAnchorSlideAnimation(layout, initPos, openPos, openDuration).DoAnimation());
        openingTask.AddSubTask(new UIPanelAlphaAnimation(pnl, 0, 1, openDuration).DoAnimation());

        closingTask.AddSubTask(new GUIAnchorSlideAnimation(layout, openPos, initPos, closeDuration).DoAnimation());
        closingTask.AddSubTask(new UIPanelAlphaAnimation(pnl, 1, 0, closeDuration).DoAnimation());

        int xOffset = itemBeginOffset;
        // Walks the infos backwards while xOffset decreases. With itemBeginOffset 30, item width
        // 100 and interval 30, the last info sits at x 30, the one before it at -100, then -230.
        for (int i = itemInfos.Count - 1; i >= 0; i--)
        {
            EventMenuClick.EventMenuItemInfo itemInfo = itemInfos[i];

            GameObject itemGo = Instantiate(menuItemTemplate) as GameObject;
            GUIAnchor itemLayout = itemGo.GetComponent<GUIAnchor>();
            EventMenuItem menuItem = itemGo.GetComponent<EventMenuItem>();

            _menuItems.Add(menuItem);

            Utils.AddChildAndReset(menuList, itemGo);

            Vector2 itemInitPos = new Vector2(itemBeginOffset, 0);
            Vector2 itemOpenPos = new Vector2(xOffset, 0);
            xOffset -= (int)(itemLayout.Width + itemInterval);

            openingTask.AddSubTask(menuItem.OpenAnim(itemOpenPos));
            closingTask.AddSubTask(menuItem.CloseAnim());

            menuItem.eventMenu = eventMenu;
            menuItem.SetData(itemInfo);
            // An item starts highlighted only when eventMenu is assigned and its current sub-view
            // id matches the view mapped to this item's channel.
            menuItem.SetHighlight(eventMenu && (int)eventMenu.subViewID == EventMenuMediator.ChannelToViewId[(int)itemInfo.channel]);
            menuItem.notifyEventMenuClicked = OnMenuItemClick;
            menuItem.openDuration = openDuration;
            menuItem.highlightDuration = highlightDuration;

            itemGo.SetActive(true);

            // Yields one frame after each item, so item creation is spread over frames and Init
            // has to run as a coroutine to completion.
            yield return null;
        }

        menuItemTemplate.SetActive(false);

        openingAnim = openingTask.Exec();
        closingAnim = closingTask.Exec();

        yield break;
    }

    /// <summary>
    /// Fly in when it activated.
    /// </summary>
    public IEnumerator Open()
    {
        // Lets Open start before Init finishes; after Close it waits until a later Init sets the
        // animation again.
        while (openingAnim == null)
            yield return null;

        yield return openingAnim;

        for (int i = 0; i < _menuItems.Count; i++)
        {
            switch (_menuItems[i].menuInfo.channel)
            {
                case EventMenuChannel.General:
                    FTEMask.AddTrigger("eventMenuChannelGeneral", _menuItems[i].gameObject);
                    break;
                case EventMenuChannel.Research:
                    FTEMask.AddTrigger("eventMenuChannelResearch", _menuItems[i].gameObject);
                    break;
                case EventMenuChannel.TroopTraining:
                    FTEMask.AddTrigger("eventMenuChannelTranning", _menuItems[i].gameObject);
                    break;
                case EventMenuChannel.Alliance:
                    FTEMask.AddTrigger("eventMenuChannelAlliance", _menuItems[i].gameObject);
                    break;
                case EventMenuChannel.RankList:
                    FTEMask.AddTrigger("eventMenuChannelRankList", _menuItems[i].gameObject);
                    break;
                case EventMenuChannel.Quest:
                    FTEMask.AddTrigger("eventMenuChannelQuest", _menuItems[i].gameObject);
                    break;
            }
        }
    }

    /// <summary>
    /// Fly out to deactivate
    /// </summary>
    public IEnumerator Close()
    {
        // Cleared first so that a later Open cannot replay the opening animation until Init builds
        // a new one.
        openingAnim = null;
        yield return closingAnim;
    }
    #endregion

    public void HideTemporally()
    {
        gameObject.SetActive(false);
    }

    public void ResumeFromHide()
    {
        gameObject.SetActive(true);
    }
}
