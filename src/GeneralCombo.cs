/*
 * Fills a virtualized list with a fixed attribute summary row followed by one row per general
 * combo, and shows a fading tip when an attribute is pressed. SetData stores the combos and
 * attribute values, installs the list callbacks on first use only, then resets and reloads the
 * list. Index 0 is always the shared propStatusItem; from index 1 on, rows map to comboList[index
 * - 1] and use pooled copies of generalCombTemp. Row heights are measured with a hidden copy of
 * the template that is never displayed and is put in height-counting mode, so measuring does not
 * disturb visible rows.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class GeneralCombo : MonoBehaviour
{
    /// <summary>
    /// 每阶段gap
    /// </summary>
    public float itemGap = 35f;

    /// <summary>
    /// item列表
    /// </summary>
    public GameObject generalCombTemp;

    public ListView listView;

    /// <summary>
    /// 总属性item
    /// </summary>
    public GeneralStatusInfo propStatusItem;

    /// <summary>
    /// 属性tip
    /// </summary>
    public Transform propTipTran;

    /// <summary>
    /// 属性tip panel
    /// </summary>
    public UIPanel propTipPnl;

    /// <summary>
    /// 属性tip label
    /// </summary>
    public UILabel lbPropTip;

    /// <summary>
    /// 属性tip的背景(忽悠 用来重设容器高度)
    /// </summary>
    public UISprite sprPropBg;

    /// <summary>
    /// reborn btn label
    /// </summary>
    public UILabel lblRebirth;

    /// <summary>
    /// Fixed height of the attribute row at index 0; itemGap is added on top of it.
    /// </summary>
    public float propItemHeight = 464f;

    /// <summary>
    /// item对象池
    /// </summary>
    private Queue<GameObject> objectPool = new Queue<GameObject>();

    /// <summary>
    /// Component on cacheForCount, fetched and switched to height-counting mode on the first combo
    /// height query.
    /// </summary>
    private GeneralComboTipItem tempTimpItem;

    /// <summary>
    /// Hidden template copy used only to measure combo row heights. SetData creates it before
    /// InitList installs the handler that reads it.
    /// </summary>
    private GameObject cacheForCount;

    private bool isInit = false;

    List<GeneralProxy.GeneralCombInfo> comboList = new List<GeneralProxy.GeneralCombInfo>();

    /// <summary>
    /// Attribute values passed straight to the summary row.
    /// </summary>
    Dictionary<string, int> propDic;

    /// <summary>
    /// Maps attribute keys to hint text keys; only these nine attributes show a tip when pressed.
    /// </summary>
    Dictionary<string, string> propTipDic;

    public Action RebirthClickedHandle;

    private void InitList()
    {

        //init for list
        listView.getItemHandler = index =>
        {
            if (index == 0)
            {
                Utils.SetActive(propStatusItem.gameObject, true);
                return propStatusItem.gameObject;
            }
            //第0个是属性
            GameObject obj = null;
            if (objectPool.Count > 0)
            {
                // Rows returned earlier are reused first, so a new instance is created only when
                // the pool is empty.
                obj = objectPool.Dequeue();
            }
            else
            {
                obj = Instantiate(generalCombTemp) as GameObject;
                obj.transform.parent = listView.transform;
                obj.transform.localScale = Vector3.one;
            }
            obj.SetActive(true);
            return obj;
        };

        //update data
        listView.updateItemDataHandler = (item, index) =>
        {
            if (index == 0)
            {
                propStatusItem.pressHandler = OnPressTip;
                propStatusItem.SetData(propDic);
                return;
            }
            // The row index is offset by one because index 0 is the attribute row. Example: index
            // 3 shows comboList[2].
            GeneralProxy.GeneralCombInfo comboInfo = comboList[index - 1];

            GeneralComboTipItem comboTipItem = item.GetComponent<GeneralComboTipItem>();
            comboTipItem.SetData(comboInfo);
        };

        //when return item
        listView.returnItemHandler = (item, index) =>
        {
            if (index == 0)//index 0 不回收
            {
                item.SetActive(false);
                return;
            }
            item.SetActive(false);
            objectPool.Enqueue(item);
        };

        listView.getItemCountHandler = () =>
        {
            // One more than the combo count so the attribute row is included; an empty combo list
            // still shows one row.
            return comboList.Count + 1;
            //index 0 是属性item
        };


        listView.getItemHeightHandler = index =>
        {
            if (index == 0)
            {
                return propItemHeight + itemGap;
            }
            if (tempTimpItem == null)
            {
                tempTimpItem = cacheForCount.GetComponent<GeneralComboTipItem>();
                tempTimpItem.SetCountHeight(true);
            }
            // Each height query fills the measuring item with that combo's data and returns its
            // background height plus the gap.
            tempTimpItem.SetData(comboList[index - 1]);
            return tempTimpItem.GetHeight() + itemGap;
        };
    }

    public void SetData(List<GeneralProxy.GeneralCombInfo> combos, Dictionary<string, int> propDic)
    {
        // cacheForCount must exist before InitList's height handler can use it, which is why it is
        // created first.
        if (!isInit)
        {
            if (cacheForCount == null)
            {
                cacheForCount = Instantiate(generalCombTemp) as GameObject;
                cacheForCount.transform.parent = this.transform;
                cacheForCount.SetActive(false);
            }
            InitList();
            isInit = true;
            lblRebirth.text = DI18n.T("button.reborn");
        }
        comboList.Clear();
        comboList.AddRange(combos);
        this.propDic = propDic;
        InitTipDic();
        listView.ResetPosition();
        listView.ReloadData();
    }

    private void InitTipDic()
    {
        // No tip map is rebuilt when there is no attribute data.
        if (propDic == null)
            return;
        propTipDic = new Dictionary<string, string>();
        propTipDic.Add("attack", "hints.general.attack");
        propTipDic.Add("defense", "hints.general.defense");
        propTipDic.Add("life", "hints.general.hp");
        propTipDic.Add("leadership", "hints.general.leadership");
        propTipDic.Add("growrate", "hints.general.growrate");
        propTipDic.Add("hit", "hints.general.hit");
        propTipDic.Add("crit", "hints.general.crit");
        propTipDic.Add("dodge", "hints.general.dodge");
        propTipDic.Add("impale", "hints.general.impale");
    }

    private void OnPressTip(Vector3 pos, string propName, bool isPressed)
    {
        if (string.IsNullOrEmpty(propName))
            return;
        if (isPressed)
        {
            // Killing running tweens first lets a new press interrupt a fade-out without two
            // tweens fighting over alpha.
            Go.killAllTweensWithTarget(propTipPnl);
            // 得到文字显示
            if (propTipDic.ContainsKey(propName))
            {
                string str = DI18n.T(propTipDic[propName]);

                SetTipText(str);
            }
            // 位置移动到点下的item上
            float heightGap = 102f;
            // The tip position is the sum of the summary row, pressed entry and list local
            // offsets, then shifted up 102 and left 365 units.
            Vector3 posOfScreen = propStatusItem.transform.localPosition + pos + listView.transform.localPosition;
            float yPos = posOfScreen.y + heightGap;
            float xPos = posOfScreen.x - 365f;
            propTipTran.localPosition = new Vector3(xPos, yPos, 0);
            // 播放动画
            Go.to(propTipPnl, 0.4f, new GoTweenConfig().floatProp("alpha", 1f, false));
        }
        else
        {
            Go.killAllTweensWithTarget(propTipPnl);
            Go.to(propTipPnl, 0.4f, new GoTweenConfig().floatProp("alpha", 0f, false));
        }
    }

    private void SetTipText(string text)
    {
        if (lbPropTip != null)
        {
            lbPropTip.text = text;
            if (sprPropBg != null)
            {
                // The background height tracks the label's height plus 40 units.
                sprPropBg.height = lbPropTip.height + 40;
            }
        }
    }

    public void OnBtnRebirthClicked()
    {
        // Forwarded only when a handler has been set.
        if (RebirthClickedHandle != null)
            RebirthClickedHandle();
    }
}
