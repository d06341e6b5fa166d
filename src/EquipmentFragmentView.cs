/*
 * Shows the fragment panel: a pooled grid over a snapshot of the proxy's fragment list, a selected
 * fragment, and a slider that chooses how many items to compose. SetData copies the list, reloads
 * the grid and calls UpdateFragmentInfo. That method recomputes the maximum count from quantity
 * and cost, resets the slider, and then OnCountChange turns the slider into composeCount. The
 * compose button sends the request; PlayComposeEffect later shows an effect and reloads after one
 * second. Init must run before SetData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using proto_structs;

public class EquipmentFragmentView : MonoBehaviour 
{
    public GridView gridEquipments;
    public UILabel labelNoEquipment;
    private EquipmentFragmentItem itemTemplate;

    public Transform transEquipmentRoot;
    public UILabel labelFragmentCount;
    private EquipmentItem equipmentItem;

    public Transform transTargetEquipment;
    public UISprite spriteEquipment;
    public UISprite spriteQuality;
    public UILabel labelCount;
    public UISlider sliderCount;
    public UILongPressButton buttonAdd;
    public UILongPressButton buttonMinus;
    public UIButton buttonCompose;

    public GameObject effectCompose;

    /// <summary>
    /// The pool holds hidden, returned cells; fragmentItemList holds each cell ever created.
    /// </summary>
    Queue<EquipmentFragmentItem> fragmentItemPool = new Queue<EquipmentFragmentItem>();
    List<EquipmentFragmentItem> fragmentItemList = new List<EquipmentFragmentItem>();
    List<EquipmentFragment> fragmentList = new List<EquipmentFragment>();

    /// <summary>
    /// Name of the selected fragment, or null when none. It persists across SetData, so the
    /// selection survives a reload if the fragment still exists.
    /// </summary>
    string currentFragmentName;
    int composeNeedCount;
    /// <summary>
    /// maxCount is floor(quantity / cost), and composeCount runs from 1 to maxCount.
    /// </summary>
    int maxCount;
    int composeCount;

    EquipmentProxy proxy;

    public void Init()
    {
        proxy = App.ProxyMgr.EquipmentProxy;
        buttonAdd.OnLongPress = OnAddLongPress;
        buttonMinus.OnLongPress = OnMinusLongPress;
        UIEventListener.Get(buttonAdd.gameObject).onClick = OnButtonAddClicked;
        UIEventListener.Get(buttonMinus.gameObject).onClick = OnButtonMinusClicked;
        UIEventListener.Get(buttonCompose.gameObject).onClick = OnButtonComposeClicked;
        UIEventListener.Get(transTargetEquipment.gameObject).onClick = OnTargetClicked;

        // The template is only kept, not instantiated; the grid's item handler clones it.
        App.ResMgr.Load<GameObject>("EquipmentFragmentItem", 
            (prefab) =>
        {
            itemTemplate = prefab.GetComponent<EquipmentFragmentItem>();
        },
            (error) =>
        {
            throw new UnityException(error);
        });
        gridEquipments.getItemCountHandler = () =>
        {
            return fragmentList.Count;
        };
        // Reuses a pooled cell before creating a new one; a new cell is initialised and its click
        // handler wired exactly once.
        gridEquipments.getItemHandler = (row, col) =>
        {
            EquipmentFragmentItem item = null;
            if (fragmentItemPool.Count > 0)
            {
                item = fragmentItemPool.Dequeue();
            }
            else
            {
                var go = GameObject.Instantiate(itemTemplate.gameObject) as GameObject;
                item = go.GetComponent<EquipmentFragmentItem>();
                item.Init();
                UIEventListener.Get(item.gameObject).onClick = OnItemClicked;
                fragmentItemList.Add(item);
            }
            item.gameObject.SetActive(true);
            return item.gameObject;
        };
        // A returned cell is hidden and queued for reuse.
        gridEquipments.returnItemHandler = (go, row, col) =>
        {
            go.SetActive(false);
            EquipmentFragmentItem item = go.GetComponent<EquipmentFragmentItem>();
            fragmentItemPool.Enqueue(item);
        };
        // Maps the cell position to a fragmentList index. The highlight is reset on every bind so
        // a reused cell never keeps a stale selection.
        gridEquipments.updateItemDataHandler = (go, row, col) =>
        {
            int index = gridEquipments.RowColToIndex(row, col);
            EquipmentFragmentItem item = go.GetComponent<EquipmentFragmentItem>();
            EquipmentFragment fragment = fragmentList[index];
            item.SetData(fragment);
            item.IsHighlighted = item.Fragment.name == currentFragmentName;
        };

        sliderCount.value = 0;
        sliderCount.onChange.Add(new EventDelegate(OnCountChange));
        effectCompose.SetActive(false);
    }

    /// <summary>
    /// Replaces the snapshot wholesale and ends in UpdateFragmentInfo, which resets the slider to
    /// its maximum.
    /// </summary>
    public void SetData()
    {
        fragmentList.Clear();
        fragmentList.AddRange(proxy.EquipmentFragmentList);
        gridEquipments.ReloadData();

        labelNoEquipment.gameObject.SetActive(fragmentList.Count == 0);

        UpdateFragmentInfo();
    }

    /// <summary>
    /// Clears the slider listeners and forgets the cells without destroying them.
    /// </summary>
    public void Dispose()
    {
        sliderCount.onChange.Clear();
        fragmentItemList.Clear();
        fragmentItemPool.Clear();
    }

    public bool IsComposing { get; set; }

    /// <summary>
    /// The dialog's Update reads IsComposing to show its hit mask; the coroutine clears it after
    /// one second and reloads, so the quantities show the result of composing.
    /// </summary>
    public void PlayComposeEffect()
    {
        IsComposing = true;
        effectCompose.SetActive(true);
        StartCoroutine(StopSmeltEffect());
    }

    IEnumerator StopSmeltEffect()
    {
        yield return new UnityEngine.WaitForSeconds(1.0f);
        effectCompose.SetActive(false);
        IsComposing = false;
        SetData();
    }

    /// <summary>
    /// Requires a selection and a positive count. The button itself is disabled whenever maxCount
    /// is 0.
    /// </summary>
    void OnButtonComposeClicked(GameObject go)
    {
        if (composeCount > 0 && !string.IsNullOrEmpty(currentFragmentName))
        {
            proxy.RqCompose(currentFragmentName, composeCount);
            App.SoundMgr.Play("se_equipment_compose");
        }
    }

    /// <summary>
    /// Opens the item info dialog for the selected fragment, showing a count of 1.
    /// </summary>
    void OnTargetClicked(GameObject go)
    {
        DropItemVO dropVO = DropItemVO.CreatDropItemVO(proto_structs.ItemType.ITEM_EQUIPMENT_FRAGMENT,
                                                       currentFragmentName,
                                                       1,
                                                       DropItemVO.DropStyle.CountBelowIcon,
                                                       true);
        App.GUIMgr.OpenDialog(GUIDialogId.ItemInfo,
                              dropVO,
                              null,
                              null,
                              GUIMgr.GUIDialogWaitOption.Inherited);
    }

    void OnAddLongPress(bool state)
    {
    }

    /// <summary>
    /// One step moves the slider by one unit of count; with maxCount 5 the step is 0.25. The button
    /// is only enabled when maxCount is above 1.
    /// </summary>
    void OnButtonAddClicked(GameObject go)
    {
        if(maxCount > 0)
        {
            sliderCount.value += 1.0f / (maxCount - 1);
        }
    }

    void OnMinusLongPress(bool state)
    {
    }

    void OnButtonMinusClicked(GameObject go)
    {
        if (maxCount > 0)
        {
            sliderCount.value -= 1.0f / (maxCount - 1);
        }
    }

    /// <summary>
    /// Selects the clicked fragment and rebuilds the compose area for it.
    /// </summary>
    void OnItemClicked(GameObject go)
    {
        EquipmentFragmentItem item = go.GetComponent<EquipmentFragmentItem>();
        item.IsHighlighted = true;
        currentFragmentName = item.Fragment.name;
        UpdateFragmentInfo();
    }

    /// <summary>
    /// Maps the slider range 0..1 onto the counts 1..maxCount. For example, maxCount 5 at value 0.5
    /// gives round(0.5 × 4) + 1 = 3. The label shows owned over total cost, so 23 owned at a cost
    /// of 10 with count 2 reads "23/20". With no selection the label is not touched, so "-/-"
    /// stays.
    /// </summary>
    void OnCountChange()
    {
        if (maxCount > 0)
        {
            composeCount = Mathf.RoundToInt(sliderCount.value * Mathf.Max((maxCount - 1), 0)) + 1;
        }
        else
        {
            composeCount = 1;
        }
        if(!string.IsNullOrEmpty(currentFragmentName))
        {
            EquipmentFragment fragment = proxy.GetFragment(currentFragmentName);
            composeNeedCount = proxy.GetFragmentComposeCount(fragment.name);
            labelFragmentCount.text = fragment.quantity.ToString() + "/" + (composeNeedCount * composeCount).ToString();
        }
        labelCount.text = composeCount.ToString();
    }

    /// <summary>
    /// With 23 owned and a cost of 10, maxCount is 2. The slider resets to 1, so composing starts
    /// at the maximum. The slider, add and minus controls only work when more than one item is
    /// possible, and the compose button needs at least one. Without a selection, everything is
    /// cleared and disabled.
    /// </summary>
    void UpdateFragmentInfo()
    {
        EquipmentFragment fragment = proxy.GetFragment(currentFragmentName);
        if (fragment != null)
        {
            currentFragmentName = fragment.name;
            transTargetEquipment.gameObject.SetActive(true);

            int quality = proxy.GetFragmentQuality(fragment.name);
            int position = proxy.GetFragmentPosition(fragment.name);
            spriteQuality.color = Utils.getQualityColor(quality);
            spriteEquipment.spriteName = EquipmentProxy.GetEquipmentFragmentIconName((proto_structs.EquipmentPostion)position);

            composeNeedCount = proxy.GetFragmentComposeCount(fragment.name);
            maxCount = Mathf.FloorToInt(fragment.quantity * 1.0f / composeNeedCount);

            bool canCompose = maxCount > 0;
            bool composeMof = maxCount > 1;

            sliderCount.value = 1;
            sliderCount.thumb.GetComponent<Collider>().enabled = composeMof;
            buttonAdd.GetComponent<UIButton>().isEnabled = composeMof;
            buttonMinus.GetComponent<UIButton>().isEnabled = composeMof;
            buttonCompose.isEnabled = canCompose;
        }
        else
        {
            currentFragmentName = null;
            transTargetEquipment.gameObject.SetActive(false);
            composeNeedCount = 0;
            maxCount = 0;
            labelFragmentCount.text = "-/-";
            sliderCount.value = 1;
            sliderCount.thumb.GetComponent<Collider>().enabled = false;
            buttonAdd.GetComponent<UIButton>().isEnabled = false;
            buttonMinus.GetComponent<UIButton>().isEnabled = false;
            buttonCompose.isEnabled = false;
        }
        // Called directly so composeCount and the labels are always recomputed from the new
        // maxCount.
        OnCountChange();
    }
}
