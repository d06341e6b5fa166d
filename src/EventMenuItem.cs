/*
 * Shows one event menu entry's label and icon and attaches upgrade hint checks chosen by the
 * entry's channel. On click it passes that channel to the entry's callback, then passes itself to
 * a second listener. Clicks go through the GUI manager's single-click trigger and are dropped
 * while the menu animates or scrolls. Highlighting scales icon and label and fades a highlight
 * sprite, either at once or animated. OpenAnim stores its slide so CloseAnim can play it in
 * reverse.
 */
using UnityEngine;
using System.Collections;

public class EventMenuItem : MonoBehaviour
{
    public int menuIconHeight = 140;
    public float openDuration = 0.2f;
    public float highlightDuration = 0.1f;
    public Vector3 smallScale = new Vector3(1f, 1f, 1f);
    public Vector3 bigScale = new Vector3(1.3f, 1.3f, 1.3f);
    [HideInInspector]
    public System.Action<object> notifyViewClicked;
    [HideInInspector]
    public object para;
    [HideInInspector]
    public System.Action<EventMenuItem> notifyEventMenuClicked;
    
    [HideInInspector]
    public EventMenuClick eventMenu;
    
    public UILabel lblMenu;
    public UISprite sprMenuIcon;
    public UISprite sprhighlight;
    public UpgradeHintFlag upgradeHintFlag;
    public EventMenuClick.EventMenuItemInfo menuInfo;
    public UpgradeHintFlag specialNotify;

    private Vector2 _openPos;
    private BaseAnimation _slideAnim;
    
    private bool isAnimating = false;
    
    public Color highlightColor;
    public Color normalColor;
    private bool _highlighted;

    public void SetData(EventMenuClick.EventMenuItemInfo info)
    {
        menuInfo = info;
        lblMenu.text = info.menuDesc;
        sprMenuIcon.spriteName = info.menuSprite;
        sprMenuIcon.height = menuIconHeight;
        sprMenuIcon.MakePixelPerfect();
        notifyViewClicked = info.onClickHandler;
        para = info.channel;
        // Hint checks are assigned only when both flag components exist. Only Alliance shows
        // specialNotify, and a channel with no case keeps whatever checks the components already
        // had.
        if (upgradeHintFlag && specialNotify)
        {
            switch (info.channel)
            {
                case EventMenuMediator.EventMenuChannel.Quest:
                    upgradeHintFlag.hdlActive = delegate {
                        return UpgradeHintFunc.GetCompletedQuestsCount() > 0;
                    };
                    specialNotify.gameObject.SetActive(false);
                    break;
                case EventMenuMediator.EventMenuChannel.General:
                    upgradeHintFlag.hdlActive = delegate {
                        return UpgradeHintFunc.HasUpgradableGeneral();
                    };
                    specialNotify.gameObject.SetActive(false);
                    break;
                case EventMenuMediator.EventMenuChannel.Alliance:
                    upgradeHintFlag.hdlActive = UpgradeHintFunc.HasAllianceUpgradableFlag;
                    specialNotify.gameObject.SetActive(true);
                    specialNotify.hdlActive = UpgradeHintFunc.HasAllianceGiftFlag;
                    break;
                case EventMenuMediator.EventMenuChannel.Research:
                    upgradeHintFlag.hdlActive = UpgradeHintFunc.HasUpgradableResearch;
                    specialNotify.gameObject.SetActive(false);
                    break;
                case EventMenuMediator.EventMenuChannel.Illustration:
                    upgradeHintFlag.hdlActive = delegate {
                        return App.ProxyMgr.IllustrationProxy.IsHaveNewBonusCollection();
                    };
                    specialNotify.gameObject.SetActive(false);
                    break;
                case EventMenuMediator.EventMenuChannel.Tournament:
                    upgradeHintFlag.hdlActive = delegate {
                        proto_structs.TournamentCategory category = proto_structs.TournamentCategory.ALL_FAIR;
                        return App.ProxyMgr.TournamentProxy.IsHaveNewTournament(out category);
                     };
                    specialNotify.gameObject.SetActive(false);
                    break;
                default:
                    break;
            }
        }
        

    }

    /// <summary>
    /// Hands ItemClickImp to the GUI manager's single-click trigger with a 0.5 argument instead of
    /// running it directly.
    /// </summary>
    public void OnItemClick()
    {
        App.GUIMgr.TriggerSingleClick(GUIMgr.SingleClickTriggerType.EventMenuItemClicked, ItemClickImp, 0.5f);
    }
    
    /// <summary>
    /// Ignoring clicks while the menu animates or its scroll view moves keeps a drag release from
    /// opening a view; para holds the channel set in SetData.
    /// </summary>
    private void ItemClickImp()
    {
        if (App.GUIMgr.MainChrome.isEventMenuAnimating || eventMenu.ScrollMoving) {
            return;
        }

        if (notifyViewClicked != null) {
            notifyViewClicked(para);
        }

        if (notifyEventMenuClicked != null) {
            notifyEventMenuClicked(this);
        }
    }

    /// <summary>
    /// Slides from x = 0 to openPos at the same y, e.g. from (0, -140) to (300, -140).
    /// </summary>
    public IEnumerator OpenAnim(Vector2 openPos)
    {
        _openPos = openPos;
        Vector2 initPos = new Vector2(0f, _openPos.y);
        _slideAnim = new GUIAnchorSlideAnimation(GetComponent<GUIAnchor>(), initPos, _openPos, openDuration);
        yield return _slideAnim.DoAnimation();
    }

    /// <summary>
    /// Plays the slide stored by OpenAnim backwards, so OpenAnim must have run first.
    /// </summary>
    public IEnumerator CloseAnim()
    {
        yield return _slideAnim.GetReverseAnimation().DoAnimation();
    }

    /// <summary>
    /// Applies the highlight state instantly, with no animation and no check against the current
    /// state.
    /// </summary>
    public void SetHighlight(bool val)
    {
        _highlighted = val;

        sprMenuIcon.transform.localScale = val ? bigScale : smallScale;
        lblMenu.transform.localScale = val ? bigScale : smallScale;
        lblMenu.color = val ? highlightColor : normalColor;

        sprhighlight.alpha = val ? 1f : 0f;
    }

    /// <summary>
    /// Returns false and does nothing when already in the requested state. Otherwise the label
    /// colour changes at once while icon scale, label scale and highlight alpha animate together.
    /// The task goes to the task manager with mouse input disabled, so this returns true before the
    /// animation ends.
    /// </summary>
    public bool Highlight(bool val)
    {
        if (val == _highlighted) {
            return false;
        }

        _highlighted = val;

        float alphaBefore = val ? 0f : 1f;
        float alphaAfter = val ? 1f : 0f;
        Vector3 scaleBefore = val ? smallScale : bigScale;
        Vector3 scaleAfter = val ? bigScale : smallScale;

        lblMenu.color = val ? highlightColor : normalColor;

        MultiTask mTask = new MultiTask();
        mTask.AddSubTask(new GoScaleAnimation(sprMenuIcon.gameObject, scaleBefore, scaleAfter, highlightDuration).DoAnimation());
        mTask.AddSubTask(new GoScaleAnimation(lblMenu.gameObject, scaleBefore, scaleAfter, highlightDuration).DoAnimation());
        mTask.AddSubTask(new FloatPropertyUpdateAnimation(sprhighlight, alphaBefore, alphaAfter, "alpha", highlightDuration).DoAnimation());

        App.TaskMgr.Exec(App.GUIMgr.ExecMouseDisabledTask(mTask.Exec()));

        return true;
    }
}
