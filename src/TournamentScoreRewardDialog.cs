/*
 * Shows a list of rewards in a grid that recycles its item objects. Init wires the grid callbacks
 * and must run before SetData; the mediator calls it on register. SetData turns each reward into a
 * display model, then reloads the grid and resets its position.
 */
using System.Collections.Generic;
using proto_structs;
using UnityEngine;

public class TournamentScoreRewardDialog : GUIDialog
{
    public const string I18N_CONFIRM = "button.confirm";
    public UILabel lblConfirm;
    public GridView gridRewards;
    public GameObject itemTmp;

    private List<DropItemVO> voList = new List<DropItemVO>();
    /// <summary>
    /// Holds item objects the grid has handed back, so later requests reuse them before
    /// instantiating new copies.
    /// </summary>
    private Queue<GameObject> _pool = new Queue<GameObject>();

    public void Init()
    {
        lblConfirm.text = DI18n.T(I18N_CONFIRM);
        gridRewards.getItemCountHandler = () => voList.Count;
        gridRewards.getItemHandler = (row, col) =>
		{
		    GameObject item;
	        if (_pool.Count > 0)
	            item = _pool.Dequeue();
	        else
	            item = Instantiate(itemTmp);
	        Utils.SetActive(item, true);
	        return item;
		};
        gridRewards.returnItemHandler = (item, row, col) =>
	    {
	        _pool.Enqueue(item);
	    };
        gridRewards.updateItemDataHandler = (item, row, col) =>
	    {
	        // Converts row and column back into a flat index into voList.
	        int index = gridRewards.RowColToIndex(row, col);
	        DropItem dropItem = item.GetComponent<DropItem>();
	        dropItem.SetData(voList[index]);
	    };
    }

    public void SetData(List<Reward> rewards)
    {
        voList.Clear();
        for (int i = 0; i < rewards.Count; i++)
        {
            voList.Add(DropItemVO.CreatDropItemVO(rewards[i], DropItemVO.DropStyle.CountBelowIcon, true, false));
        }
        gridRewards.ReloadData();
        gridRewards.ResetPosition();
    }
}
