/*
 * Lays out one row of a level-info list, where entry 0 goes in the first label and the remaining
 * entries are spread in equal-width columns across a sorting anchor. Init must run first on one
 * instance, because it caches static metrics that the static GetItemHeight uses to measure a row
 * before it is shown. SetData fills a normal row, and SetTitle fills the header row.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingLevelInfoListItem : MonoBehaviour
{
    public GUIAnchor topAnchor;
    public UILabel[] lblList;
    public GUIAnchor titleBgAnchor;
    public UISprite curLevelBgr;
    public Color colCurLevel;
    public Color colDefault;
    public GUIAnchor anchSortParent;

    private static UILabel standardLab;
    private static GUIAnchor standardSortParentAnch;
    /// <summary>
    /// Vertical space in a row that is not taken by the first label's height; it is shared by every
    /// instance.
    /// </summary>
    private static float edgeInterval = 0;
    public void Init()
    {
        // For example, a row 50 high with a first label 20 high gives 30, which GetItemHeight adds
        // to the tallest wrapped column.
        edgeInterval = GetComponent<GUIAnchor>().Height - lblList[0].height;
        standardLab = lblList[1];
        standardSortParentAnch = anchSortParent;
    }
    public void SetData(List<string> infoStrList, float height, bool isCurLevel)
    {
        Utils.Assert(infoStrList.Count > 0, "Data illegal");
        Utils.Assert(infoStrList.Count <= lblList.Length, "UI prefab illegal");

        // A data row hides the title background, and the highlight is shown only for the current
        // level.
        Utils.SetActive(titleBgAnchor.gameObject, false);
        Utils.SetActive(curLevelBgr.gameObject, isCurLevel);
        
        topAnchor.Height = height;
        curLevelBgr.width = (int)height;

        SetStrContent(infoStrList, height, isCurLevel? colCurLevel : colDefault);
    }

    public void SetTitle(List<string> infoStrList)
    {
        Utils.SetActive(titleBgAnchor.gameObject, true);
        Utils.SetActive(curLevelBgr.gameObject, false);
        titleBgAnchor.SetDirty();

        SetStrContent(infoStrList, GetComponent<GUIAnchor>().Height, colDefault);
    }

    private void SetStrContent(List<string> infoStrList, float height, Color col)
    {
        for (int i = 0; i < lblList.Length; i++)
        {
            UILabel lbl = lblList[i];
            // Labels beyond the number of entries are hidden, so one prefab can serve rows with
            // fewer columns.
            Utils.SetActive(lbl.gameObject, i < infoStrList.Count);
            if (i >= infoStrList.Count)
            {
                continue;
            }

            lbl.text = Utils.ToHtmlColor(col)+infoStrList[i];
            // Label 0 keeps its prefab position; only the content columns are repositioned.
            if (i > 0)
            {
                float labelCountMatch = 1f;
                // With one content column, its width is the full anchor width and x is half of it,
                // with a centred pivot; with three entries and width 400, columns are 200 wide at
                // x 0 and 200.
                if (infoStrList.Count == 2)
                {
                    lbl.pivot = UIWidget.Pivot.Center;
                    labelCountMatch = 0.5f;
                }
                float contentLableWidth = GetContentLableWidth(infoStrList.Count - 1);
                Vector3 lblPos = lbl.transform.localPosition;

                lblPos.x = contentLableWidth * (i - labelCountMatch);
                lblPos.y = -height / 2;
                lbl.transform.localPosition = lblPos;
                lbl.width = (int)contentLableWidth;
            }
        }
    }

    private static float GetContentLableWidth(int labelCount)
    {
        // A labelCount of zero, meaning a single entry, divides by zero.
        return standardSortParentAnch.Width / labelCount;
    }

    public static float GetItemHeight(List<string> content)
    {
        string newText = string.Empty;
        standardLab.width = (int)GetContentLableWidth(content.Count - 1);
        int iMaxHeight = 0;
        // Measuring needs at least one content column besides entry 0.
        Utils.Assert(content.Count > 1, "Input content error");
        for (int i = 1; i < content.Count; i++)
        {
            // Wrapping to the column width gives the line count; for example, 3 lines of a 20-high
            // label makes 60.
            standardLab.Wrap(content[i], out newText);
            int iTemp = newText.Split('\n').Length * standardLab.height;
            iMaxHeight = iMaxHeight > iTemp ? iMaxHeight : iTemp;
        }
        return iMaxHeight + edgeInterval;
    }
}
