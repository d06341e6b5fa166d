/*
 * Lays out a general's properties as a grid of GeneralSimpleProps items under propAnchor and fills
 * them from a name-to-value dictionary. Items are rebuilt only when the anchor's child count
 * differs from the number of keys, and otherwise they are refilled in place. Each item's press is
 * passed to pressHandler, with the position moved into propAnchor's parent space.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GeneralStatusInfo : MonoBehaviour
{
    public UILabel lbPropTitle;
    public UILabel lbComboTitle;
    public GameObject propAnchor;
    public GeneralSimpleProps simpPropsTemplete;

    //每行显示多少条属性
    public int propNumPerCol = 4;

    public Action<Vector3, string, bool> pressHandler;

    List<GeneralSimpleProps> mPropList = new List<GeneralSimpleProps>();

    /// <summary>
    /// 刷新属性列表
    /// </summary>
    public void SetData(Dictionary<string, int> propsDic)
    {
        // The dictionary's key order decides which item shows which property, and the same order
        // is used for both layout and data.
        List<string> keys = new List<string>(propsDic.Keys);
        lbPropTitle.text = DI18n.T("dialog.general.status");
        lbComboTitle.text = DI18n.T("button.combo");
        
        //判断是否需要初始化列表
        if (propAnchor.transform.childCount != keys.Count)
        {
            // A count mismatch destroys the old items and triggers the rebuild below, while an
            // empty dictionary leaves no items at all.
            mPropList.Clear();
            Utils.DestroyAllChildren(propAnchor);
        }

        //初始化列表
        if (propAnchor.transform.childCount <= 0)
        {
            int numOfProp = keys.Count;
            float itemHeight = -1f;
            float itemWidth = -1f;
            int col = 0;
            for (int i = 0; i < numOfProp; i++)
            {
                GeneralSimpleProps simpPropsIns = (GeneralSimpleProps)GameObject.Instantiate(simpPropsTemplete);
                GameObject objThis = simpPropsIns.gameObject;

                // Item size is read once, from the first instance's GUIAnchor, and reused for
                // every cell.
                if (itemHeight < 0)
                {
                    GUIAnchor anchorComp = objThis.GetComponent<GUIAnchor>();
                    itemHeight = anchorComp.Height;
                    itemWidth = anchorComp.Width;
                }

                objThis.SetActive(true);
                Utils.AddChildAndReset(propAnchor, objThis, false, true);

                // Items fill each column top to bottom before the next column starts, so with four
                // per column i=5 goes to column 1, row 1, at (itemWidth, -itemHeight).
                col = i / propNumPerCol;
                int row = i % propNumPerCol;

                simpPropsIns.transform.localPosition = new Vector3(col * itemWidth, -row * itemHeight, 0);
                mPropList.Add(simpPropsIns);
            }
        }

        //设置数据
        for (int i = 0; i < mPropList.Count; i++)
        {
            GeneralSimpleProps node = mPropList[i];
            node.pressHandler = PressPropTip;
            node.SetData(keys[i], propsDic[keys[i]]);
        }
    }

    /// <summary>
    /// 显示属性相应的提示
    /// </summary>
    void PressPropTip(Vector3 localPos, string propName, bool isPressed)
    {
        // The item's local position plus the anchor's local position puts the point in the anchor
        // parent's frame.
        Vector3 visualPos = localPos + propAnchor.transform.localPosition;
        if (pressHandler != null)
            pressHandler(visualPos,propName, isPressed);
    }
}
