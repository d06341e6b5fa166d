/*
 * Shows one general in a dialog: a spine portrait, or the avatar sprite if none loads, plus the
 * name coloured by quality, level, description, a recommended troop icon and a list of rows. The
 * list's first row is the shared GeneralDetailAttribute panel, and each later row is a combo tip.
 * Init stores the general and its info in fields that the list handlers read, then reloads the
 * list last. The name of a loaded spine prefab is remembered, so it can be unloaded on the next
 * Init or when the dialog is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;
using proto_structs;
using GDSKit;

public class GeneralDetailDialog : GUIDialog
{
    public LoadTexture img;
    public UILabel introTxt;
    public UISprite generalQuality;
    public UILabel generalName;
    public UILabel generalLevel;
    public UIGrid recommendIcons;
    public GeneralColor generalColor;

    #region 中间属性区
    public GameObject spineRoot;
    public Transform left;
    public Transform right;

    public GameObject recommendArea;
    public UILabel recommendStr;

    //变长列表
    /* 将生成两个样式列表项
     * 1、属性列表项 attrItem
     * 2、技能技巧提示项 tipItem
     * */
    public ListView listview;
    public GameObject attributeItem;
    public GeneralDetailAttribute attr;

    public GameObject generalCombTemp;
    /// <summary>
    /// This combo item stays hidden and only measures row heights, so no visible row is disturbed.
    /// </summary>
    GameObject generalComboCountItem;
    GeneralComboTipItem countFucItem;
    public float itemGap = 25;
    /// <summary>
    /// Combo rows handed back by the list wait here and are reused before new ones are
    /// instantiated.
    /// </summary>
    Queue<GameObject> objPool = new Queue<GameObject>();
    bool isInit = false;

    proto_structs.General ge;
    GeneralProxy.GeneralFinalInfo gnInfo;
    List<GeneralProxy.GeneralCombInfo> combos = new List<GeneralProxy.GeneralCombInfo>();
    public void Init(proto_structs.General ge, GeneralProxy.GeneralFinalInfo generalFinalInfo, string allianceBossId)
    {
        this.ge = ge;
        this.gnInfo = generalFinalInfo;
        // The list handlers are installed only once, and later Init calls only refresh the data
        // they read.
        if (!isInit)
            InitList();

        recommendStr.text = DI18n.T("dialog.general.recommendedtroop");

        // combos is reused across calls, so it is cleared to drop the previous general's entries.
        combos.Clear();
        combos.AddRange(App.ProxyMgr.GeneralProxy.GetGeneralComboByName(ge.name));
        
        string lowName = generalFinalInfo.name.ToLower();

        
        Utils.DestroyAllChildren(spineRoot);
        // The previous spine is unloaded before another is requested.
        UnLoadPrefab();
        var spineName = "Spine_" + generalFinalInfo.avatar;
        // A non-empty alliance boss id swaps the avatar spine for the boss spine named in that
        // boss's config.
        if (!string.IsNullOrEmpty(allianceBossId))
        {
            var cfg = alliance_boss.GetInstance(allianceBossId);
            var bossName = cfg.alliance_boss_name;
            spineName = "spine_boss_" + bossName;
        }

        // If the load gives nothing, the avatar sprite on img is shown instead, and
        // mLoadedSpineName is set only on success, so only a loaded prefab is later unloaded.
        Utils.AddPrefab(this, spineName, spineRoot, new Vector3(0, 0, 0), (spine) => {
            if (spine == null) {
                img.spriteName = generalFinalInfo.avatar;
                img.gameObject.SetActive(true);
            } else {
                img.gameObject.SetActive(false);
                mLoadedSpineName = spineName;
            }
        } 
        , true);

        introTxt.text = DI18n.T("general." + lowName + ".desc");
        generalName.text = DI18n.T("general." + lowName + ".name");
        generalName.color = generalColor.GetGeneralColor(generalFinalInfo.quality);
        generalLevel.text = DI18n.T("common.level") + " " + ge.level;

        generalQuality.spriteName = "general_quality" + generalFinalInfo.quality;

        //推荐兵种
        GameObject recommendIns = recommendIcons.GetChild(0).gameObject;
        // Only the grid's first child is used, and its sprite is "icon_" plus the recommended
        // troop.
        recommendIns.GetComponent<UISprite>().spriteName = "icon_" + generalFinalInfo.recommendedTroop;

        // Resetting before reloading starts the list at the top with the new general's rows.
        listview.ResetPosition();
        listview.ReloadData();
    }

    public void ShowOpenAnimation()
    {
        // OpenAnimation ends at once, so this runs no visible animation.
        App.TaskMgr.Exec(OpenAnimation());
    }

    IEnumerator OpenAnimation()
    {
        yield break;
    }
    #endregion


    private void OnDestroy()
    {
        
        UnLoadPrefab();
    }

    private string mLoadedSpineName = string.Empty;
    private void UnLoadPrefab()
    {
        if (!string.IsNullOrEmpty(mLoadedSpineName))
        {
            App.ResMgr.Unload(mLoadedSpineName, typeof(GameObject));
        }    
        // The name is cleared even when nothing was loaded, so a second call does nothing.
        mLoadedSpineName = string.Empty;
    }

    #region  ListView

    void InitList()
    {
        // The measuring item is created once under the dialog, set up with SetCountHeight(true)
        // and hidden.
        if (generalComboCountItem == null)
        {
            generalComboCountItem = GameObject.Instantiate(generalCombTemp) as GameObject;
            Utils.AddChildAndReset(gameObject, generalComboCountItem);
            countFucItem = generalComboCountItem.GetComponent<GeneralComboTipItem>();
            countFucItem.SetCountHeight(true);
            generalComboCountItem.SetActive(false);
        }

        listview.getItemHandler = delegate (int index)
        {
            GameObject go = null;
            // Index 0 is always the single shared attributeItem, which never goes through the
            // pool.
            if (index == 0)
            {
                go = attributeItem as GameObject;
                go.SetActive(true);
            }
            else
            {
                if (objPool.Count > 0)
                {
                    go = objPool.Dequeue();
                }
                else
                {
                    go = GameObject.Instantiate(generalCombTemp) as GameObject;
                }
                go.SetActive(true);
            }

            return go;
        };

        // Row i above 0 shows combos[i-1], because row 0 is the attribute panel.
        listview.updateItemDataHandler = delegate (GameObject item, int index)
        {
            if (index == 0)
            {
                attr.SetData(ge, gnInfo, true);                     //将领详情
            }
            else
            {
                GeneralComboTipItem info = item.GetComponent<GeneralComboTipItem>();
                info.SetData(combos[index-1]);
            }
        };

        // The attribute item is only hidden, while combo rows are hidden and queued for reuse.
        listview.returnItemHandler = delegate (GameObject item, int index)
        {
            if (index == 0)
            {
                item.SetActive(false);
            }
            else
            {
                item.SetActive(false);
                objPool.Enqueue(item);
            }
        };

        listview.getItemCountHandler = delegate ()
        {
            // One attribute row plus one row per combo, so two combos make three rows.
            int listlen = 1 + combos.Count;
            return listlen;
        };

        listview.getItemHeightHandler = delegate (int index)
        {
            float height = 0;
            if (index == 0)
            {
                // SetData must run first because GetHeight reads the label position it sets, so a
                // panel 260 deep with the default gap gives 285.
                attr.SetData(ge, gnInfo, true);
                height = attr.GetHeight() + itemGap;
            }
            else
            {
                GeneralProxy.GeneralCombInfo comboInfo = combos[index-1];
                // Combo heights are measured on the hidden measuring item, not on the row object
                // being shown.
                countFucItem.SetData(comboInfo);

                height = countFucItem.GetHeight() + itemGap;
            }

            return height;
        };

        isInit = true;
    }

    #endregion
}
