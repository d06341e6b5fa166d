/*
 * Shows collection progress as a scrolling list of bonus rows and a two-row grid of general items.
 * Both are fed through handler callbacks registered in Init, using lists handed over by SetData.
 * Bonus rows are created from a template and destroyed when returned, while general cells are
 * recycled through a queue of inactive objects. Init also lays out the rarity filter toggles and
 * localizes their labels, and toggle changes are forwarded to hdlToggleSwapped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IllustrationView : GUIView
{
    public class IllustrationBonusInfo
    {
        public GDSKit.general_illustrations gds;

        public int demand;

        public int progress;

        public bool isUnlocked;

        public bool isNew;
    }

    public class IllustrationGeneralInfo
    {
        public GDSKit.general_stats gds;

        public bool isNew;

        public bool isUnlocked;

        public System.Action callback;
    }

    public UILabel lblBonusTitle;

    public UILabel lblBonusTip;

    public ListView lstBonus;

    public IllustrationBonusItem bonusItemTemplate;

    public GridView griGeneral;

    public IllustrationGeneralItem generalItemTemplate;
	
	private string[] ToggleLabelText = new string[6]{"common.all","common.common","common.rare","common.epic","common.legendary","common.myth"};
	
	public List<UIToggle> toggles = new List<UIToggle>();
	public List<UILabel> togglesLabelCheck = new List<UILabel>();
	public List<UILabel> togglesLabelUnCheck = new List<UILabel>();
	public System.Action hdlToggleSwapped;

    private List<IllustrationBonusInfo> _bonusList;
    private float bonusItemFixedHeight;

    private List<IllustrationGeneralInfo> _generalList;
    private Queue<GameObject> _pool = new Queue<GameObject>();

    void Start()
    {
       // Every bonus row uses this one height: the template's anchor height plus a 3-unit gap.
       bonusItemFixedHeight = bonusItemTemplate.GetComponent<GUIAnchor>().height + 3;
    }

    /// <summary>
    /// 外部调用，初始化代码
    /// </summary>
    public void Init(List<bool> toggleFlags)
    {
		Utils.Assert(toggles.Count == toggleFlags.Count,"");
		
        lblBonusTitle.text = DI18n.T("dialog.general_collection_status.title");

        lstBonus.getItemCountHandler = GetBonusItemCount;
        lstBonus.getItemHandler = GetBonusItem;
        lstBonus.updateItemDataHandler = UpdateBonusItem;
        lstBonus.getItemHeightHandler = GetBonusItemHeight;
        lstBonus.returnItemHandler = ReturnBonusItem;

        griGeneral.getItemCountHandler = GetGeneralItemCount;
        griGeneral.getItemHandler = GetGeneralItem;
        griGeneral.updateItemDataHandler = UpdateGeneralItem;
        griGeneral.returnItemHandler = ReturnGeneralItem;

        // Toggle 0 is always placed at x 45. The rest are visited from the last index down to 1:
        // each visible one takes the next slot 210 further right, while hidden ones are switched
        // off without using a slot. With four toggles and flags true, true, false, true, toggle 3
        // lands at 255, toggle 2 is hidden and toggle 1 lands at 465.
        float x = 45f;
		{
			GUIAnchor anchor = toggles[0].GetComponent<GUIAnchor>();
			anchor.Position = new Vector2(x, anchor.position.y);
			x += 210;
		}
        for (int index = 1; index < toggleFlags.Count; index ++)
        {
			int index_inverse = toggleFlags.Count - index;
			GUIAnchor anchor = toggles[index_inverse].GetComponent<GUIAnchor>();
			if(toggleFlags[index_inverse] == false)
			{
                anchor.gameObject.SetActive(false);
				continue;
			}
            anchor.Position = new Vector2(x, anchor.position.y);
            x += 210;
        }
		
		for(int i = 0; i < ToggleLabelText.Length; i++)
		{
			togglesLabelCheck[i].text = DI18n.T(ToggleLabelText[i]);
			togglesLabelUnCheck[i].text = DI18n.T(ToggleLabelText[i]);
		}
    }

    public void SetData(int progress, int total, List<IllustrationBonusInfo> bonusList, List<IllustrationGeneralInfo> generalList)
    {
        lblBonusTip.color = Color.white;
        // Below the total, the count and the "/total" part carry separate color tags, and at or
        // above it one tag covers the whole text.
        if (progress < total)
        {
            string tmp_color_1 = "[c4b596]" + progress.ToString() + "[-]";
            string tmp_color_2 = "[f0c067]" + "/" + total.ToString() + "[-]";
            lblBonusTip.text = tmp_color_1 + tmp_color_2;

        }
        else
        {
            lblBonusTip.text = "[fa7800]" + progress.ToString() + "/" + total.ToString() + "[-]";
        }

        // The handlers registered in Init read these fields, so they are stored before both views
        // are cleared and reloaded.
        _bonusList = bonusList;
        _generalList = generalList;

        lstBonus.Clear();
        lstBonus.ReloadData();
        lstBonus.ResetPosition();

        griGeneral.Clear();
        griGeneral.ReloadData();
        griGeneral.ResetPosition();
    }
	
	public void OnToggleSwaped()
	{
		if( hdlToggleSwapped != null )
		{
			hdlToggleSwapped.Invoke();
		}
	}

    #region Bonus list
    private int GetBonusItemCount()
    {
        return _bonusList == null ? 0 : _bonusList.Count;
    }

    private GameObject GetBonusItem(int index)
    {
        return Instantiate(bonusItemTemplate.gameObject) as GameObject;
    }

    private void UpdateBonusItem(GameObject item, int index)
    {
        Utils.AssertNotNull(_bonusList);

        IllustrationBonusInfo bi = _bonusList[index];
        item.GetComponent<IllustrationBonusItem>().SetData(bi);
    }

    private void ReturnBonusItem(GameObject item, int index)
    {
        item.GetComponent<IllustrationBonusItem>().Reset();
        DestroyImmediate(item);
    }

    private float GetBonusItemHeight(int index)
    {
        return bonusItemFixedHeight;
    }
    #endregion

    #region General grid
    private int GetGeneralItemCount()
    {
        return _generalList == null ? 0 : _generalList.Count;
    }

    private GameObject GetGeneralItem(int row, int col)
    {
        GameObject item;
        // Pooled cells are reused first, and a new clone of the template is made only when the
        // queue is empty. Either way, the cell is activated.
        if (_pool.Count > 0)
        {
            item = _pool.Dequeue();
        }
        else
        {
            item = Instantiate(generalItemTemplate.gameObject) as GameObject;
        }

        Utils.SetActive(item, true);

        return item;
    }

    private void UpdateGeneralItem(GameObject item, int row, int col)
    {
        Utils.AssertNotNull(_generalList);

        IllustrationGeneralInfo gi = _generalList[GeneralIndexFromCoord(row, col)];
        
        IllustrationGeneralItem git = item.GetComponent<IllustrationGeneralItem>();
        // A recycled cell still holds its previous general, so it is reset before new data is
        // applied.
        git.Reset();
        git.SetData(gi);
    }

    private void ReturnGeneralItem(GameObject item, int row, int col)
    {
        // Returned cells are deactivated and queued rather than destroyed, for reuse by
        // GetGeneralItem.
        Utils.SetActive(item, false);
        _pool.Enqueue(item);
    }

    private int GeneralIndexFromCoord(int row, int col)
    {
        // Cells are numbered column by column with two per column, so row 1, column 3 maps to list
        // index 7.
        return col * 2 + row;
    }
    #endregion
}
