/*
 * Shows a scrollable equipment list filtered by position, with one toggle per position that adds
 * or removes that position from the filter. Init hooks the grid's callbacks for item count, item
 * creation, recycling and filling, so it must run before SetData. SetData builds the toggles on
 * its first call, sorts the proxy's equipment, filters it into filteredList and reloads the grid.
 * Item views are reused through a queue. The selected equipment is kept in currentEquipment,
 * reported through CallbackSelect, and cleared when the view is disabled or when the filter hides
 * it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using proto_structs;

public class EquipmentListView : MonoBehaviour {
    public Action<Equipment> CallbackSelect;
    /// <summary>
    /// Positions currently included in the filter; the first SetData adds every position, and
    /// toggle clicks remove or re-add them.
    /// </summary>
    List<EquipmentPostion> positionList = new List<EquipmentPostion>();
    public UIGrid gridParts;
    public UIToggle togglePart;
    public UILabel labelNoEquipment;
    /// <summary>
    /// Stays null until the first SetData fills it with the enum values, so a non-null value means
    /// the toggles are already built.
    /// </summary>
    private Array POSITION_TYPE_LIST;
    UIItemPool partPool = new UIItemPool();
    public UIButton buttonSort;
    public GridView gridEquipments;
    /// <summary>
    /// Holds hidden items waiting for reuse, while equipItemList keeps every item ever
    /// instantiated, pooled or visible, so Dispose can reach all of them.
    /// </summary>
    Queue<EquipmentItem> equipmentItemPool = new Queue<EquipmentItem>();
    List<EquipmentItem> equipItemList = new List<EquipmentItem>();
    private EquipmentItem itemTemplate;

    /// <summary>
    /// Both arrays are read with the same index as Enum.GetValues(EquipmentPostion), so their order
    /// must match the enum's declaration order.
    /// </summary>
    readonly string[] KEY_LIST = new string[] { "common.equipment.helmet", "common.equipment.armor", "common.equipment.weapon", "common.equipment.shoe"};
    readonly string[] SPRITE_LIST = new string[] { "tab_icon_equipment_helmet", "tab_icon_equipment_armor", "tab_icon_equiptment_weapon", "tab_icon_equiptment_boots" };

    List<Equipment> filteredList = new List<Equipment>();

    Equipment currentEquipment;
    EquipmentProxy proxy;

	#region Public interfaces
	public void Init() {
        proxy = App.ProxyMgr.EquipmentProxy;

        // Register event handlers.
        UIEventListener.Get(buttonSort.gameObject).onClick = OnButtonSortClicked;

        // Init the pool of parts toggle.
        partPool.Init(togglePart.gameObject, gridParts.transform, false);

        // The prefab arrives through a callback and a load error is rethrown; getItemHandler reads
        // itemTemplate, so items must not be requested before the prefab has arrived.
        App.ResMgr.Load<GameObject>("EquipmentItem", (GameObject prefab) => {
            itemTemplate = prefab.GetComponent<EquipmentItem>();
        }, (string error) => {
            throw new UnityException(error);
        });
        gridEquipments.getItemCountHandler = () => {
            return filteredList.Count;
        };

        gridEquipments.getItemHandler = (int row, int col) => {
            // Create new GameObject.
            EquipmentItem item = null;
            // Only newly instantiated items get Init and a click handler; items taken from the
            // queue still have theirs.
            if (equipmentItemPool.Count > 0) {
                item = equipmentItemPool.Dequeue();
            } else {
                var go = GameObject.Instantiate(itemTemplate.gameObject) as GameObject;
                item = go.GetComponent<EquipmentItem>();
                item.Init(true);

                // Register item's event handlers.
                UIEventListener.Get(item.gameObject).onClick = OnItemClicked;

                equipItemList.Add(item);
            }

            item.gameObject.SetActive(true);

            return item.gameObject;
        };

        // Hides the item and queues it so the next getItemHandler call reuses it.
        gridEquipments.returnItemHandler = (GameObject go, int row, int col) => {
            go.SetActive(false);
            EquipmentItem item = go.GetComponent<EquipmentItem>();
            equipmentItemPool.Enqueue(item);
        };

		// A reused item may now show different equipment, so the new flag and highlight are worked
		// out again each time. The first cell is registered as a first-time-experience trigger.
		gridEquipments.updateItemDataHandler = (GameObject go, int row, int col) => {
            var index = gridEquipments.RowColToIndex(row, col);
            var item = go.GetComponent<EquipmentItem>();
            var equip = filteredList[index];
            item.SetData(equip);
            item.IsNew = proxy.IsNewEquipment(item.Equipment.id);
            if (currentEquipment != null)
            {
                item.IsHighlighted = item.Equipment.id == currentEquipment.id;
            }
            else
                item.IsHighlighted = false;

            if (index == 0 && AppEnv.IsTriggerFTE)
            {
                FTEMask.AddTrigger("EquipmentWearing", go);
            }
        };
    }


    /// <summary>
    /// Sets the data.
    /// </summary>
    public void SetData() {
        // Fetches the selection again by id so it reflects the proxy's latest data.
        if (currentEquipment != null) {
            currentEquipment = proxy.GetEquipment(currentEquipment.id);
        }

        if (POSITION_TYPE_LIST == null) {
            // Init the parts toggles.
            partPool.Clear();
            POSITION_TYPE_LIST = Enum.GetValues(typeof(EquipmentPostion));
            for (int i = 0; i < POSITION_TYPE_LIST.Length; ++i) {
                UIToggle toggle = partPool.Spawn<UIToggle>();
                EquipmentPostion val = (EquipmentPostion)POSITION_TYPE_LIST.GetValue(i);
                // The toggle is named after the enum value so OnTogglePositionClicked can parse
                // the position back from the name.
                toggle.name = val.ToString();
                toggle.GetComponentInChildren<UILabel>().text = DI18n.T(KEY_LIST[i]);
                toggle.transform.FindChild("spriteIcon").GetComponent<UISprite>().spriteName = SPRITE_LIST[i];

                UIEventListener.Get(toggle.gameObject).onClick = OnTogglePositionClicked;
                positionList.Add(val);
            }

            gridParts.Reposition();
        }

        // Initially all part are included.
        if (AppEnv.IsTriggerFTE)
        {
            // During the first-time experience the list is sorted only by equipped state, ignoring
            // the saved sorting.
            var sortList = new List<EquipmentSorting>();
            sortList.Add(EquipmentSorting.Equiped);
            proxy.SortEquipmentList(sortList);
        }
        else
        {
            var sortList = proxy.LoadSorting();
            proxy.SortEquipmentList(sortList);
        }
        filteredList = proxy.FilterByPosition(positionList);

        gridEquipments.ReloadData();
        gridEquipments.ResetPosition();
        // The "no equipment" label is visible only when the filter leaves nothing.
        labelNoEquipment.gameObject.SetActive(filteredList.Count == 0);
    }

    void OnDisable() {
        // Clears the selection so the next display starts with nothing highlighted.
        currentEquipment = null;
    }

	public void Dispose() {
        for (int i = 0; i < equipItemList.Count; ++i) {
            EquipmentItem item = equipItemList[i];
            UIEventListener.Get(item.gameObject).onClick = null;
            item.Dispose();
        }
    }
    #endregion

    private void OnTogglePositionClicked(GameObject go) {
        // Membership flips on each click: with [Helmet, Armor, Weapon, Shoe], clicking Armor gives
        // [Helmet, Weapon, Shoe]; clicking Armor again appends it to the end.
        EquipmentPostion position = (EquipmentPostion)Enum.Parse(typeof(EquipmentPostion), go.name);
        int index = positionList.IndexOf(position);
        if (index != -1) {
            positionList.RemoveAt(index);
        }
        else {
            positionList.Add(position);
        }

        filteredList = proxy.FilterByPosition(positionList);
        gridEquipments.ReloadData();
        gridEquipments.ResetPosition();
        labelNoEquipment.gameObject.SetActive(filteredList.Count == 0);

        // When the filter hides the selected equipment, the selection is dropped and listeners are
        // told with null.
        if (!filteredList.Contains(currentEquipment)) {
            // Deselect the equipment.
            currentEquipment = null;
            CallbackSelect(null);
        }
    }

    private void OnButtonSortClicked(GameObject go) {
        App.GUIMgr.OpenDialog(GUIDialogId.EquipmentSort, null, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
    }

    private void OnItemClicked(GameObject go) {
        var item = go.GetComponent<EquipmentItem>();
        item.IsHighlighted = true;
        // The flag is cleared in the proxy as well as on the item, so a later
        // updateItemDataHandler call will not set it again.
        if (item.IsNew)
        {
            proxy.UncheckNewFlag(item.Equipment.id);
            item.IsNew = false;
        }

        currentEquipment = item.Equipment;
        CallbackSelect(item.Equipment);
    }
}
