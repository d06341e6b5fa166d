/*
 * Feeds skill rows to a recycling ListView. InitListView wires the count, height, create, update
 * and return callbacks, and it must run before SetData, which stores the data and reloads the
 * list. Heights are measured by laying out the template item. Returned rows are hidden and queued
 * for reuse, and _validSkillItems tracks which row currently shows each index so GetItem can find
 * it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 武将技能列表
/// </summary>
public class GeneralSkillList : MonoBehaviour
{
    /// <summary>
    /// ListView
    /// </summary>
    public ListView listView;
    public GameObject itemTemplate;

    public System.Action<GeneralSkillItem> generalSkillUpHandler;

    [System.NonSerialized, HideInInspector] public bool skillListInited = false;

    public float yInterval = 18f;

    /// <summary>
    /// The template's own component, used only to measure heights; measuring rewrites the
    /// template's labels.
    /// </summary>
    private GeneralSkillItem tempSkillItem = null;

    private Queue<GameObject> _itemQueue = new Queue<GameObject>();
    /// <summary>
    /// Index-to-row map for rows currently out on the ListView. Dictionary.Add throws if an index
    /// is handed out twice without being returned first.
    /// </summary>
    private Dictionary<int, GeneralSkillItem> _validSkillItems = new Dictionary<int, GeneralSkillItem>();

    private List<SkillFinalInfo> _skillItems;
    private GeneralProxy.GeneralFinalInfo _generalInfo;
    private proto_structs.General _general;

    public void InitListView()
    {
        if (tempSkillItem == null) tempSkillItem = itemTemplate.GetComponent<GeneralSkillItem>();
        listView.getItemCountHandler = () => { return _skillItems.Count; };
        listView.getItemHeightHandler = index =>
        {
            tempSkillItem.SetData(_skillItems[index], _generalInfo, _general);
            // The height is the laid-out row plus yInterval spacing.
            return tempSkillItem.GetHeight() + yInterval;
        };

        listView.getItemHandler = (index) => 
        {
            GameObject skillItem = null;
            // A pooled row keeps the handler it got when it was created, so only new rows need it
            // assigned.
            if (_itemQueue.Count > 0)
            {
                skillItem = _itemQueue.Dequeue();
                skillItem.SetActive(true);
            }
            else
            {
                skillItem = GetSkillItem(_skillItems[index]);
                skillItem.GetComponent<GeneralSkillItem>().levelUpHdl = generalSkillUpHandler;
            }

            _validSkillItems.Add(index, skillItem.GetComponent<GeneralSkillItem>());
            return skillItem;
        };

        listView.updateItemDataHandler = (item, index) =>
        {
            item.SetActive(true);
            // skillIndex is set before SetData because SetData looks up the unlock level by that
            // index.
            item.GetComponent<GeneralSkillItem>().skillIndex = index;
            item.GetComponent<GeneralSkillItem>().SetData(_skillItems[index], _generalInfo, _general);
        };

        listView.returnItemHandler = (item, index) => 
        {
            // Returned rows are hidden, queued for reuse and removed from the visible map.
            item.SetActive(false);
            _itemQueue.Enqueue(item);
            _validSkillItems.Remove(index);
        };

        listView.afterAddItemHandler = (item, index) =>
        {
        };
    }

    public void SetData(List<SkillFinalInfo> skillItems,GeneralProxy.GeneralFinalInfo generalInfo, proto_structs.General general)
    {
        _generalInfo = generalInfo;
        _skillItems = skillItems;
        _general = general;
        // The data fields must be set before the reload, since the ListView callbacks read them.
        listView.ReloadData();
        skillListInited = true;
    }

    private GameObject GetSkillItem(SkillFinalInfo skill)
    {
        return GameObject.Instantiate(itemTemplate);
    }

    private static ListView.AfterAddItem cll;

    public GeneralSkillItem GetItem(int idx)
    {
        // Returns null when the index is not currently shown.
        if (_validSkillItems.ContainsKey(idx))
        {
            return _validSkillItems[idx];
        }
        return null;
    }
}
