/*
 * Builds and refreshes the daily-activity page, which has two parts: a recycled grid of quests and
 * a horizontally scrolling score bar with reward boxes placed along it. InitView sizes the bar and
 * boxes from the total score, wires the grid's item callbacks, sets the static labels and then
 * asks the activity proxy for the quest list. UpdateView later shows the current score, sets each
 * box's state and scrolls the bar to the first reward not yet reached. One scale is used for all
 * layout: 5 pixels per score point, so the bar, the box root and the box positions all grow with
 * the total score. Quest "go to" buttons route through OnClickGuild. It closes the host dialog
 * through hdlCloseDialog, or switches it to the kingdom page through hdlChooseKingdomPage, before
 * opening the target screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using GDSKit;
using proto_structs;

public class DailyActiveView : MonoBehaviour
{
    /// <summary>
    /// Values are cast directly from a quest's dailyactivity_guideable integer, so the member order
    /// here has to match the numbers in the quest table. None is 0 and falls to OnClickGuild's
    /// default branch, which does nothing.
    /// </summary>
    public enum GuideType
    {
        None,           //无跳转
        LuckyDraw,      //幸运轮盘
        TrainTroop,     //兵营
        GeneralLevel,   //武将升级
        GeneralEnhance, //统帅加点
        GeneralSkill,   //武将技能
        Map,            //主城
        TradeStation,   //交易站
        Research,       //科研
        MysteryShop,    //神秘商铺
        AllianceContribute,//联盟捐献,
        KingdomQuest, //王国任务
        Nobility,     //贵族
        Arena,        //竞技场
		GloryExchange,//荣耀兑换
        EquipmentMelt //装备熔炼
    }

    public UILabel lblCurrentScoreText;
    public UISprite sprScroeIcon;
    public UILabel lblCurrentScore;
    public UILabel lblTips;
    public GridView activityGrid;
    
    public UIProgressBar progressActivityScore;

    public GameObject boxRoot;
    public GameObject progressFrame;     
    public GameObject foreground;      
    public GameObject background;
    public UIScrollView sourceView;
    public UIProgressBar sorceBar;
    
    public GameObject leftArrow;
    public GameObject rightArrow;

    public GameObject boxTemplate;
    public GameObject itemTemplate;

    /// <summary>
    /// Pixels per score point, used for every width below and for the box positions. For example, a
    /// total score of 200 gives a 1000-pixel bar.
    /// </summary>
    private const float OneSource2Pix = 5f;
    /// <summary>
    /// Visible width of the score scroll view, used by UpdateAllInfo to decide how far to scroll.
    /// </summary>
    private const float sorceViewWidth = 1490f;

    private const float boxWidth = 160f;
    
    /// <summary>
    /// Extra width of the outer frame beyond the bar itself. Half of it is counted as left padding
    /// when scroll offsets are computed.
    /// </summary>
    private const float frameExtraWidth = 110f;

    /// <summary>
    /// Grid cells handed back by the grid, kept hidden and reused before any new cell is
    /// instantiated from itemTemplate.
    /// </summary>
    private Queue<GameObject> mPool = new Queue<GameObject>();

    /// <summary>
    /// Reward boxes in table order (level 1 upwards), filled by InitBox and walked by
    /// UpdateAllInfo. The last entry is flagged as last when its state is set.
    /// </summary>
    private List<DailyActivityRewardItem> rewardBoxList = new List<DailyActivityRewardItem>();

    /// <summary>
    /// Set by the owning dialog. It is invoked before most guide targets are opened.
    /// </summary>
    public System.Action hdlCloseDialog;

    /// <summary>
    /// Set by the owning dialog. It is used only by the KingdomQuest guide.
    /// </summary>
    public System.Action hdlChooseKingdomPage;

    /// <summary>
    /// Does nothing when hdlCloseDialog has not been assigned.
    /// </summary>
    void CloseDialog()
    {
        if (hdlCloseDialog != null)
        {
            hdlCloseDialog();
        }
    }

    /// <summary>
    /// Hides the score icon and value until UpdateAllInfo has a score to show. The quest-list
    /// request is sent last, after the grid and the boxes exist.
    /// </summary>
    public void InitView()
    {
        sprScroeIcon.gameObject.SetActive(false);
        lblCurrentScore.gameObject.SetActive(false);
        InitGrid();
        InitBox();
        InitText();       

        App.ProxyMgr.DailyActivityProxy.RequestActivityQuestList ();
    }

    public void UpdateView()
    {
        UpdateAllInfo();
    }

    public void RegisterEvent()
    {
    }

    public void InitText()
    {
        lblCurrentScoreText.text = DI18n.T("dailyactivity.currentscore");
        lblTips.text = DI18n.T("dailyactivity.resettime");
    }

    /// <summary>
    /// Sizes the frame, bar, bar background and box root from the total score. Then it rebuilds one
    /// reward box per reward-table row, each placed at an x position proportional to the score it
    /// needs.
    /// </summary>
    public void InitBox()
    {
        var iTotalScore = DailyActivityData.GetInstance().TotalScore;
        //进度条外框
        var frameSize = GetFrameSize(iTotalScore);
        progressFrame.GetComponent<SymmetrySprite>().width = (int)frameSize.x;
        progressFrame.GetComponent<SymmetrySprite>().height = (int)frameSize.y;
        //内部进度条尺寸
        var foregroundSize = GetForegroundSize(iTotalScore);
        foreground.GetComponent<UISprite>().width = (int)foregroundSize.x;
        foreground.GetComponent<UISprite>().height = (int)foregroundSize.y;
        //内部进度条底图尺寸
        background.GetComponent<UISprite>().width = (int)foregroundSize.x;
        background.GetComponent<UISprite>().height = (int)foregroundSize.y;
        //奖励box整体区域
        var rootSize = GetBoxRootSize(iTotalScore);
        boxRoot.GetComponent<UIWidget>().width = (int)rootSize.x;
        boxRoot.GetComponent<UIWidget>().height = (int)rootSize.y;

        int totalBoxCount = GDSKit.dailyactivity_reward.GetCount();
        UIWidget boxRootWidget = boxRoot.GetComponent<UIWidget>();
        float width = 0f;
        
        // The list is cleared and the old children destroyed so that repeated calls rebuild the
        // boxes instead of duplicating them; the dialog calls InitView again on each tab switch.
        rewardBoxList.Clear();
        Utils.DestroyAllChildren(boxRoot);

        for (int i = 0; i < totalBoxCount; i++)
        {
            // Rows are looked up by the key dailyactivity_reward_level_N with N running from 1 to
            // the table count, so the keys must run contiguously from 1.
            GDSKit.dailyactivity_reward dailyActive = GDSKit.dailyactivity_reward.GetInstance("dailyactivity_reward_level_" + (i + 1).ToString());
            // The product is cast to float before dividing, so the result is not truncated. For
            // example, a total score of 200 gives a 1000-pixel root, and a box needing 50 points
            // sits at 1000*50/200 = 250 pixels.
            width = (float)(boxRootWidget.width * dailyActive.need_dailyactivity_score) / iTotalScore;
            GameObject singleBox = GameObject.Instantiate(boxTemplate) as GameObject;
            DailyActivityRewardItem Rewarditem = singleBox.GetComponent<DailyActivityRewardItem>();
            Utils.AddChildAndReset(boxRoot, singleBox);
            Utils.SetTransformX(singleBox.transform, width);
            
            Rewarditem.Init(dailyActive);

            rewardBoxList.Add(Rewarditem);

            // A click on the box goes straight to that box's own claim handler.
            UIEventListener.Get(singleBox).onClick = Rewarditem.OnClickReward;
        }

        // On every scroll move, each box re-checks its visibility against the panel. Each arrow
        // shows only while there is more content in its direction: the left one hides at scrollbar
        // value 0 and the right one at 1.
        sourceView.panel.onClipMove = (panel) =>
        {
            float offsetX = sourceView.panel.width * 0.5f;
            float offsetY = sourceView.panel.height * 0.5f;
            Rect rect = new Rect(-offsetX, -offsetY, sourceView.panel.width, sourceView.panel.height);
            foreach (var item in rewardBoxList)
            {
                item.CheckVisible(panel);
            }
            Utils.SetActive(leftArrow, sorceBar.value != 0f);
            Utils.SetActive(rightArrow, sorceBar.value != 1f);
        };
    }

    /// <summary>
    /// Wires the virtualised grid. Getting and returning cells reuses them through mPool, the item
    /// count comes from DailyActivityData's sorted quest list, and the data handler binds a quest
    /// to a cell by its flattened row/column index.
    /// </summary>
    public void InitGrid()
    {
        activityGrid.getItemHandler = (row, col) =>
        {
            GameObject item = null;
            if (mPool.Count > 0)
            {
                item = mPool.Dequeue();
            }
            else
            {
                item = GameObject.Instantiate(itemTemplate) as GameObject;
                DailyActivityItem script = item.GetComponent<DailyActivityItem>();
            }
            // Returned cells were deactivated, so both reused and newly created cells are
            // activated here.
            item.SetActive(true);
            return item;
        };

        activityGrid.returnItemHandler = (item, row, col) =>
        {
            item.SetActive(false);
            mPool.Enqueue(item);
            DailyActivityItem script = item.GetComponent<DailyActivityItem>();
        };

        activityGrid.getItemCountHandler = () =>
        {
            return DailyActivityData.GetInstance().DailyActivityList.Count;
        };

        activityGrid.updateItemDataHandler = (item, row, col) =>
        {
            var index = activityGrid.RowColToIndex(row, col);
            DailyActivityItem script = item.GetComponent<DailyActivityItem>();
            dailyactivity_quest questInfo = DailyActivityData.GetInstance().DailyActivityList[index];
            script.SetData(questInfo);

            // The click handler is reassigned on every bind, so a recycled cell always guides to
            // the quest it currently shows and not to an earlier one.
            UIEventListener.Get(script.btnGoto.gameObject).onClick = (go) =>
            {
                OnClickGuild((GuideType)questInfo.dailyactivity_guideable);
            };
        };

        activityGrid.ReloadData();
        activityGrid.ResetPosition();
    }

    /// <summary>
    /// Resets the scroll view first so the offset computed below is applied from the start position
    /// instead of being added to an earlier scroll.
    /// </summary>
    public void UpdateAllInfo()
    {
        sourceView.ResetPosition();

        lblCurrentScoreText.text = DI18n.T("dailyactivity.currentscore");
        // The label text is set again, so its anchor is marked dirty to redo the layout.
        GUIAnchor anchor = lblCurrentScoreText.gameObject.GetComponent<GUIAnchor>();
        if (anchor != null)
        {
            anchor.SetDirty();
        }
        sprScroeIcon.gameObject.SetActive(true);
        lblCurrentScore.gameObject.SetActive(true);
        lblCurrentScore.text = DailyActivityData.GetInstance().CurrentScore.ToString();

        // Multiplying by 1f forces float division. For example, 125 of 200 points gives 0.625.
        progressActivityScore.value = 1f * DailyActivityData.GetInstance().CurrentScore / DailyActivityData.GetInstance().TotalScore;

        // -1 means no unfinished box has been found yet. The first UNFINISH box in table order
        // decides the scroll offset, and later boxes do not change it.
        float fOffset = -1f;
        for (int i = 0; i < rewardBoxList.Count; i++)
        {
            var rewardItem = rewardBoxList[i];
        
            DailyActivityData.RewardState state = DailyActivityData.GetInstance().GetRewardState(rewardItem.GdsInfo.dailyactivity_reward_name);
          
            rewardItem.SetData(state, i == rewardBoxList.Count - 1);
            //这里要做一下偏移
            if (fOffset == -1f && state == DailyActivityData.RewardState.UNFINISH)
            {
                // Right edge of that box in bar coordinates. A box needing 320 points gives
                // 1600+55+80 = 1735, which is past 1490, so the view scrolls 245 pixels. At 100
                // points the edge is 500+55+80 = 635, which fits, so the offset is 0.
                var width = rewardItem.GdsInfo.need_dailyactivity_score * OneSource2Pix + frameExtraWidth / 2 + boxWidth / 2;
                if (width > sorceViewWidth)
                {
                    fOffset = width - sorceViewWidth;               
                }
                else
                {
                    fOffset = 0;
                }

            }
        }

        // Every box is reached, so the view scrolls to the far end: frame width minus view width,
        // or 0 if the frame fits.
        if (fOffset == -1f)
        {
            fOffset = Mathf.Max(0f, GetFrameSize(DailyActivityData.GetInstance().TotalScore).x - sorceViewWidth);
        }
        MoveSourceScrollView(fOffset);
        // Arrow visibility is set here as well as in onClipMove, using the scrollbar value after
        // the move.
        Utils.SetActive(leftArrow, sorceBar.value != 0f);
        Utils.SetActive(rightArrow, sorceBar.value != 1f);
        sourceView.panel.Refresh();
    }

    /// <summary>
    /// The outer frame is the bar width plus frameExtraWidth, with a fixed height of 80.
    /// </summary>
    private Vector2 GetFrameSize(int totalSource)
    {
        var x = OneSource2Pix * totalSource + frameExtraWidth;
        var y = 80f;
        return new Vector2(x, y);
    }

    /// <summary>
    /// The bar width without frame padding, with a fixed height of 47. The bar background uses the
    /// same size.
    /// </summary>
    private Vector2 GetForegroundSize(int totalSource)
    {
        var x = OneSource2Pix * totalSource;
        var y = 47f;
        return new Vector2(x, y);
    }

    /// <summary>
    /// Same width as the bar, so box x positions line up with their scores on the bar.
    /// </summary>
    private Vector2 GetBoxRootSize(int totalSource)
    {
        var x = OneSource2Pix * totalSource;
        var y = 2f;
        return new Vector2(x, y);

    }

    /// <summary>
    /// An offset of zero leaves the view where it is. Otherwise the content moves left by offsetX,
    /// bringing later parts of the bar into view.
    /// </summary>
    private void MoveSourceScrollView(float offsetX)
    {
        if (offsetX == 0f)
        {
            return;
        }
        offsetX = -offsetX;
       sourceView.MoveRelative(new Vector3(offsetX, 0f, 0f));
    }

    private void ChooseKingdomPage()
    {
        if (hdlChooseKingdomPage != null)
        {
            hdlChooseKingdomPage();
        }
    }

    /// <summary>
    /// Most branches close the dialog first and then open the target screen. LuckyDraw closes only
    /// when the unlock check passes. KingdomQuest keeps the dialog open and switches its tab
    /// instead.
    /// </summary>
    public void OnClickGuild(GuideType guideType)
    {
        switch (guideType)
        {
            case GuideType.LuckyDraw:
                {
                    // When the unlock check fails, this branch does nothing further.
                    if (GameUtils.CheckLuckyDrawUnlockWithToaster())
                    {
                        CloseDialog();
                        GameUtils.ShowLuckDraw(true);
                    }               
                }
                break;

            case GuideType.TrainTroop:
                {
                    CloseDialog();
                    BuildingInfoDisplayVO vo = new BuildingInfoDisplayVO();
                    // Troop training is opened for the infantry camp, identified by the lowercase
                    // name of its building type.
                    vo.name = BuildingType.InfantryCamp.ToString().ToLower();

                    App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.TroopTrainingView, vo, false });
                }
                break;

            case GuideType.GeneralLevel:
                {
                    CloseDialog();
                    // Only Item1 is set; it carries the key string passed to the general view.
                    var param = new Tupple<string, string, string>();
                    param.Item1 = "general_level";
                    App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.GeneralView, param, false });
                }
                break;

            case GuideType.GeneralEnhance:
                {
                    CloseDialog();
                    var param = new Tupple<string, string, string>();
                    param.Item1 = "general_enhance_level";
                    App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.GeneralView, param});
                }
                break;

            case GuideType.GeneralSkill:
                {
                    CloseDialog();
                    var param = new Tupple<string, string, string>();
                    param.Item1 = "general_skill_level";
                    App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.GeneralView, param });
                }
                break;

            // Outside the map scene the game switches to it. Inside it, the dialog just closes.
            case GuideType.Map:
                {
                    if (!App.SceneMgr.IsInMapScene)
                    {
                        CloseDialog();
                        GameUtils.SwitchToMapScene();
                    }
                    else
                    {
                        CloseDialog();
                    }
                }
                break;

            case GuideType.TradeStation:
                {
                    CloseDialog();
                    // The trade station is opened through a posted Lua event rather than a view
                    // id.
                    App.EventMgr.PostLuaEvent("tradePort");
                }
                break;

            case GuideType.Research:
                {
                    CloseDialog();
                    App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.ResearchView });
                }
                break;

            case GuideType.MysteryShop:
                {
                    CloseDialog();
                    App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.ItemShopView, ItemFilterType.MysteryShop });
                }
                break;

            case GuideType.AllianceContribute:
                {
                    CloseDialog();
                    App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.AllianceView, null, false, AllianceFuncMenuId.Contribute });
                }
                break;

            case GuideType.KingdomQuest:
                {
                    // The dialog stays open; the handler switches it to the kingdom quest tab.
                    ChooseKingdomPage();               
                }
                break;

            case GuideType.Nobility:
                {
                    CloseDialog();
                    App.GUIMgr.OpenDialog(GUIDialogId.PlayerGloryDialog);
                }
                break;

			case GuideType.Arena:
            {
                CloseDialog();
                App.GUIMgr.OpenDialog(GUIDialogId.Arena);
            }
            break;

            case GuideType.GloryExchange:
            {
                CloseDialog();
                App.GUIMgr.OpenDialog(GUIDialogId.GloryBuyDialog, GUIDialogId.DailyActivity);               
            }
            break;

            case GuideType.EquipmentMelt:
            {
                CloseDialog();
                // Only Item1 is set, to SourceType.FromSmith, before the equipment dialog is
                // opened.
                var bagType = new Tupple<EquipmentDialog.SourceType, string, string>();
                bagType.Item1 = EquipmentDialog.SourceType.FromSmith;
                App.GUIMgr.OpenDialog(GUIDialogId.Equipment, bagType);
            }
            break;

            // None and any value not listed above do nothing.
            default:
                break;
        }
    }

}
