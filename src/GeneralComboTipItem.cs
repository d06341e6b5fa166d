/*
 * Lays out one combo row: the combo icon, icons for the generals the combo needs, one description
 * label per active effect, and one label per inactive effect with its unlock condition. SetData
 * first returns the previous labels to a pool and destroys the previous general icons. It then
 * stacks labels downward from the template's position and sizes the background to end below the
 * last label. GetHeight reads that background height and caches it until the next SetData or
 * SetDirty. In height-counting mode the general icons and combo name are skipped, since only the
 * label layout sets the background height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;

public class GeneralComboTipItem : MonoBehaviour
{

    private const string percent_char = "%";

    /// <summary>
    /// 官员的间隔
    /// </summary>
    public float gneralIconWidth = 90f;

    /// <summary>
    /// 各个label之间的间隔
    /// </summary>
    public float tipGap = 5f;

    public UISprite sprBG;

    public UILabel lbComboName;

    public UILabel lbTipTemp;

    public GameObject generalDropitemTemp;

    /// <summary>
    /// tip系统背景图
    /// </summary>
    public UISprite sprComboIcon;

    /// <summary>
    /// tipContainer的root
    /// </summary>
    public GameObject tipContentRoot;

    /// <summary>
    /// 官员所属区域的根节点
    /// </summary>
    public GameObject generalRoot;

    /// <summary>
    /// Cached background height, returned by GetHeight while isDirty is false.
    /// </summary>
    private float height;

    /// <summary>
    /// Set by SetCountHeight for the measuring instance; it skips icon creation and the name label.
    /// </summary>
    private bool _countHeightMode = false;

    public bool canClick = true;

    public float generalIconScale = 0.6f;

    public Color activeEffectColor = Color.green;

    public Color inactiveEffectColor = Color.grey;

    public Color unLockTipColor = Color.red;

    public Color greyIconColor = Color.grey;

    /// <summary>
    /// True after SetData or SetDirty until GetHeight next reads sprBG.
    /// </summary>
    bool isDirty = true;

    #region vars about tips
    /// <summary>
    /// cache for tip label
    /// </summary>
    List<UILabel> tipLabCache = new List<UILabel>();

    #endregion
    #region vars about general iocn

    /// <summary>
    /// cache for item
    /// </summary>
    List<GameObject> dropList = new List<GameObject>();

    /// <summary>
    /// 用于放置临时的tip
    /// 避免重复实例化 造成资源浪费
    /// </summary>
    Queue<UILabel> tipPool = new Queue<UILabel>();
    #endregion


    /// <summary>
    /// 设置组合tip item 同时会清理上一次的内容
    /// </summary>
    /// <param name="comboInfo"></param>
    public void SetData(GeneralProxy.GeneralCombInfo comboInfo)
    {
        if (comboInfo == null)
        {
            return;
        }

        isDirty = true;
        // Active and inactive effects share one description numbering. Example: two active effects
        // and one inactive effect use desc0, desc1 and desc2, in that order.
        int descIndex = 0;

        //collect obj first
        CollectObj();

        //cache it
        lbTipTemp.gameObject.SetActive(false);
        //add combo icon
        sprComboIcon.spriteName = "combo_" + comboInfo.gds.general_composition_icon;

        //add general
        if (!_countHeightMode)
        {
            // A fresh icon is instantiated for each required general, because CollectObj destroyed
            // the previous ones rather than pooling them.
            for (int i = 0; i < comboInfo.gds.composition_general_condition.Count; i++)
            {
                string generalName = comboInfo.gds.composition_general_condition[i];
                DropItemVO dItemVO = DropItemVO.CreatDropItemVO(proto_structs.ItemType.ITEM_GENERAL, generalName, 1,
             DropItemVO.DropStyle.CountBelowIcon, false);
                GameObject generalObj = null;

                //new
                generalObj = GameObject.Instantiate(generalDropitemTemp) as GameObject;

                DropItem mInfoIcon = generalObj.GetComponent<DropItem>();
                mInfoIcon.SetData(dItemVO);
                Utils.AddChild(generalRoot, generalObj);

                generalObj.SetActive(true);

                if (!canClick)
                {
                    generalObj.GetComponent<BoxCollider>().enabled = false;
                }

                generalObj.transform.localScale = Vector3.one * generalIconScale;
                // Icons are laid out leftward, ending at x = 0; see GetGeneralPos.
                generalObj.transform.localPosition = GetGeneralPos(i, comboInfo.gds.composition_general_condition.Count);

                // Generals missing from had_generals are drawn grey.
                bool isGray = !comboInfo.had_generals.Contains(generalName);

                ResetDropItemColor(generalObj, isGray);
                dropList.Add(generalObj);
            }

            lbComboName.text = DI18n.T("general_combo." + comboInfo.gds.general_composition_name + ".name");
        }

        Dictionary<string, object> dic = new Dictionary<string, object>();

        // Every label shares the template's x position; only y changes as the labels stack.
        float xpos = lbTipTemp.transform.localPosition.x;

        //add tip descriptions
        for (int i = 0; i < comboInfo.activeEffect.Count; i++)
        {

            GeneralProxy.GeneralComboEffect effectInfo = comboInfo.activeEffect[i];
            string text = "general_combo." + comboInfo.gds.general_composition_name + ".desc" + descIndex.ToString();
            descIndex++;
            dic.Clear();
            //设置描述的替换list
            for (int j = 0; j < effectInfo.buffIds.Count; j++)
            {
                int bufId = effectInfo.buffIds[j];
                GDSKit.buff_table gds = GDSKit.buff_table.GetInstance(bufId);
                if (gds != null)
                {
                    // Placeholder keys are numbered by each buff's position in buffIds, so a buff
                    // with no table entry leaves a gap in the numbering.
                    string keyStr = "this_combo_effect_num" + j.ToString();
                    // impale values are shown as they are; every other buff type is scaled by 100
                    // and given a percent sign. Example: 0.5 becomes 50%.
                    if (string.Equals(gds.buff_type, "impale"))
                    {
                        dic.Add(keyStr, gds.buff_value);
                    }
                    else
                    {
                        dic.Add(keyStr, gds.buff_value * 100f + percent_char);
                    }

                }
            }

            string str = DI18n.T(text, dic);
            UILabel mLab = null;
            if (tipPool.Count > 0)
            {
                mLab = tipPool.Dequeue();
                mLab.gameObject.SetActive(true);
            }
            else
            {
                mLab = AddTipLb(lbTipTemp);
            }
            mLab.gameObject.SetActive(true);
            // The text is wrapped in an NGUI color prefix and closed with [-], so the color
            // applies to this effect's text only.
            str = Utils.Color2NGUIPrefix(activeEffectColor) + str + "[-]";
            mLab.text = str;
            UILabel preLab = null;
            if (tipLabCache.Count > 0)
            {
                preLab = tipLabCache[tipLabCache.Count - 1];
            }
            // Each label is placed below the last label in tipLabCache, so the first label sits at
            // y = 0.
            float ypos = CountLbYPos(preLab);
            mLab.transform.localPosition = new Vector3(xpos, ypos);
            tipLabCache.Add(mLab);

        }

        for (int i = 0; i < comboInfo.inactiveEffect.Count; i++)
        {
            GeneralProxy.GeneralComboEffect effectInfo = comboInfo.inactiveEffect[i];

            string text = "general_combo." + comboInfo.gds.general_composition_name + ".desc" + descIndex.ToString();
            descIndex++;

            dic.Clear();
            //设置描述的替换list
            for (int j = 0; j < effectInfo.buffIds.Count; j++)
            {
                int bufId = effectInfo.buffIds[j];
                GDSKit.buff_table gds = GDSKit.buff_table.GetInstance(bufId);
                if (gds != null)
                {
                    string keyStr = "this_combo_effect_num" + j.ToString();
                    if (string.Equals(gds.buff_type, "impale"))
                    {
                        dic.Add(keyStr, gds.buff_value);
                    }
                    else
                    {
                        dic.Add(keyStr, gds.buff_value * 100f + percent_char);
                    }

                }
            }

            string str = DI18n.T(text, dic);
            UILabel mLab = null;
            if (tipPool.Count > 0)
            {
                mLab = tipPool.Dequeue();
                mLab.gameObject.SetActive(true);
            }
            else
            {
                mLab = AddTipLb(lbTipTemp);
            }
            mLab.gameObject.SetActive(true);
            str = Utils.Color2NGUIPrefix(inactiveEffectColor) + str + "[-]";
            // The unlock hint key is chosen by the effect's condition type, and need_condition
            // fills its placeholder.
            string conditionText = "unlock_effect.general_combo.desc" + effectInfo.cond_type.ToString();
            dic.Clear();
            dic.Add("this_combo_effect_condition", effectInfo.need_condition);

            string unlockStr = Utils.Color2NGUIPrefix(unLockTipColor) + DI18n.T(conditionText, dic) + "[-]";

            // The greyed description and the red unlock hint share one label, separated by two
            // spaces.
            mLab.text = str + "  " + unlockStr;
            UILabel preLab = null;
            if (tipLabCache.Count > 0)
            {
                preLab = tipLabCache[tipLabCache.Count - 1];
            }
            float ypos = CountLbYPos(preLab);
            mLab.transform.localPosition = new Vector3(xpos, ypos);
            tipLabCache.Add(mLab);
        }

        float minYPos = 0;
        if (tipLabCache.Count > 0)
        {
            UILabel lastOne = tipLabCache[tipLabCache.Count - 1];
            // This is the bottom edge of the last label, because labels are pivoted at their
            // top-left corner.
            minYPos = lastOne.transform.localPosition.y - lastOne.height;
        }

        // The background spans from the content root's offset down to the last label's bottom,
        // plus 8. Example: root y -60 and a last label at y -100 with height 40 gives |-60 + -140|
        // + 8 = 208.
        sprBG.height = (int)(Mathf.Abs(tipContentRoot.transform.localPosition.y + minYPos) + 8f);

    }

    public void SetDirty()
    {
        isDirty = true;
    }
    /// <summary>
    /// Returns the cached height unless the item is dirty. If sprBG is missing, it returns the
    /// previous value and stays dirty.
    /// </summary>
    public float GetHeight()
    {
        if (!isDirty)
        {
            return height;
        }

        if (sprBG != null)
        {
            height = sprBG.height;
            isDirty = false;
        }
        return height;
    }

    // coruntine for hide
    public IEnumerator HideGeneralRoot()
    {
        // Waits 0.2 seconds before hiding the icons, so this has to be run as a coroutine.
        yield return new WaitForSeconds(0.2f);

        Utils.SetActive(generalRoot, false);
    }

    public void ShowGeneralRoot()
    {
        Utils.SetActive(generalRoot, true);
    }

    /// <summary>
    /// 变灰
    /// </summary>
    /// <param name="dropItem"></param>
    /// <param name="isGray"></param>
    private void ResetDropItemColor(GameObject dropItem, bool isGray = false)
    {
        // Greys only the sprites that are active in the hierarchy at the time of the call.
        if (!isGray)
        {
            return;
        }

        UISprite[] sprs = dropItem.GetComponentsInChildren<UISprite>();
        if (sprs == null)
        {
            return;
        }

        for (int i = 0; i < sprs.Length; i++)
        {
            UISprite spr = sprs[i];
            if (spr.gameObject.activeInHierarchy)
            {
                spr.color = greyIconColor;
            }
        }
    }

    private Vector3 GetGeneralPos(int index, int totalNum)
    {
        // The last icon sits at x = 0 and earlier icons step left by the icon width. Example:
        // three icons of width 90 get x = -180, -90 and 0.
        float width = -(totalNum - index - 1) * gneralIconWidth;
        return new Vector3(width, 0f, 0f);
    }

    private UILabel AddTipLb(UILabel prefab)
    {
        UILabel mTip = GameObject.Instantiate(lbTipTemp) as UILabel;
        mTip.transform.parent = tipContentRoot.transform;
        mTip.transform.localScale = Vector3.one;

        // The top-left pivot and height resizing let CountLbYPos stack labels by subtracting each
        // label's height.
        mTip.pivot = UIWidget.Pivot.TopLeft;
        mTip.alignment = NGUIText.Alignment.Left;
        mTip.ambigiousFont = lbTipTemp.ambigiousFont;
        mTip.fontSize = 30;
        mTip.overflowMethod = UILabel.Overflow.ResizeHeight;
        mTip.width = lbTipTemp.width;
        return mTip;
    }

    /// <summary>
    /// Labels are hidden and pooled for reuse, while general icons are destroyed outright.
    /// </summary>
    private void CollectObj()
    {
        //tip
        for (int i = 0; i < tipLabCache.Count; i++)
        {
            UILabel mLab = tipLabCache[i];
            mLab.gameObject.SetActive(false);
            tipPool.Enqueue(mLab);
        }
        tipLabCache.Clear();



        //general
        Utils.DestroyAllChildren(generalRoot);
        dropList.Clear();


    }

    private float CountLbYPos(UILabel preLb)
    {
        if (preLb == null)
        {
            return 0f;
        }

        float ypos = preLb.transform.localPosition.y;
        // The next label's top is the previous label's top minus its height and tipGap. Example: a
        // previous label at y 0 with height 30 and a gap of 5 gives -35.
        ypos = ypos - preLb.height;
        ypos = ypos - tipGap;

        return ypos;
    }

    /// <summary>
    /// Only empties the bookkeeping lists and the pool.
    /// </summary>
    void OnDestroy()
    {
        tipLabCache.Clear();
        dropList.Clear();
        tipPool.Clear();
    }

    public void SetCountHeight(bool status)
    {
        _countHeightMode = true;
    }
}
