/*
 * Runs a dialog that chooses how many soldiers of each troop type to send, with a shared cap read
 * from game parameters. Init installs the list callbacks. SetStatsData then loads the troops and
 * resets one slider value per troop. Each slider change goes through OnSliderValueChanged, which
 * cuts the other sliders back to keep the sum within the cap. It also enables the send button and
 * refreshes the march time. Rows are pooled, and each row is drawn from the parallel _troops and
 * _sliderValues lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using proto_structs;

public class AllianceTransporSoldierDialog : GUIDialog {
    public int statItemHeight =112;
    public UILabel lblTitle;
    public ListView SoldierList;
    public UILabel lblMaxTransSoldierCnt;
    public UILabel lblTransSoldierCnt;
    public UIButton btnTransport;
    public UILabel lblTransport;
    public UILabel lblTransportTime;
    public UIButton btnTrainSoldier;
    public UILabel lblNoSoldier;
    public GameObject soldierSliderItemTemp;
    [HideInInspector]public long[] mSoldierCount;
    [HideInInspector]public long maxTransCnt;
    [HideInInspector]public bool ifSelectSoldier;
    public int distance;
    public Dictionary<string, Unit> soldierList;
    public Unit infantryList;
    public Unit pikemanList;
    public Unit cavalryList;
    public Unit archerList;
    /// <summary>
    /// _troops and _sliderValues are parallel and share one index per row.
    /// </summary>
    public List<TroopVO> _troops = new List<TroopVO>();
    public List<long> _sliderValues = new List<long>();

    private Queue<GameObject> _pool = new Queue<GameObject>();
    private static Dictionary<string, int> soldierIndex;

    public void Init()
    {
        lblMaxTransSoldierCnt.text = DI18n.T("dialog.send_troop.capacity");
        lblTitle.text = DI18n.T("dialog.send_troop.title");
        lblTransport.text = DI18n.T("button.send_troop");
        // Read once here; later cap checks use this cached value.
        maxTransCnt = GetMaxTransportCount();
        lblTransSoldierCnt.text = string.Format("[fff8ca]{0} [f0c067]/ {1}", 0, UILabel.FormateNumberText(maxTransCnt.ToString(), UILabel.NumShowType.Full));

        // SetStatsData reloads the list, which relies on these handlers, so Init has to run first.
        SoldierList.getItemHandler = GetItem;
        SoldierList.returnItemHandler = ReturnItem;
        SoldierList.getItemCountHandler = GetItemCount;
        SoldierList.getItemHeightHandler = GetItemHeight;
        SoldierList.updateItemDataHandler = UpdateItemData;
    }

    public void SetStatsData(List<TroopVO> list)
    {
        _troops.Clear();
        _sliderValues.Clear();
        _troops.AddRange(list);
        for(int i = 0; i < _troops.Count; ++i)
        {
            long cnt = 0;
            _sliderValues.Add(cnt);
        }

        SoldierList.ReloadData();
    }

    /// <summary>
    /// The row at index keeps its new value while the other rows give back the excess in proportion
    /// to their size. Example: cap 500 and values [200, 200, 0], with row 2 set to 300. The total
    /// is 700 and the excess is 200, taken from 400 held elsewhere. Each other row loses
    /// 200*200/400 = 100, giving [100, 100, 300].
    /// </summary>
    public void OnSliderValueChanged(long choseCnt, int index)
    {
        _sliderValues[index] = choseCnt;

        long total = 0L;
        for (int i = 0; i < _sliderValues.Count; ++i) {
            total += _sliderValues[i];
        }

        long superNum = total - maxTransCnt;
        long totalNum = 0;
        if (superNum > 0) {
            for (int i = 0; i < _sliderValues.Count; ++i) {
                if (i != index) {
                    totalNum += _sliderValues[i];
                }
            }

            long subNum = superNum;
            for (int i = 0; i < _sliderValues.Count; ++i) {
                if (i != index) {
                    // The float math truncates, so small remainders can stay in subNum. Those are
                    // handled below.
                    long reduce = totalNum > 0 ? (long)(_sliderValues[i] * (float)superNum / totalNum) : 0;
                    if (reduce > _sliderValues[i]) {
                        subNum -= _sliderValues[i];
                        _sliderValues[i] = 0;
                    }
                    else {
                        subNum -= reduce;
                        _sliderValues[i] -= reduce;
                    }
                    
                    if (_sliderValues[i] == 0) {
                        ChangeTimeAction();
                    }
                }
            }
            
            // The remainder comes off the first other row that can absorb all of it. If no other
            // row can, it comes off the chosen row, but only if that row can cover it.
            if (subNum > 0) {
                for (int i = 0; i < _sliderValues.Count; ++i) {
                    if (i != index) {
                        if (_sliderValues[i] >= subNum) {
                            _sliderValues[i] -= subNum;
                            subNum = 0;
                            if (_sliderValues[i] == 0) {
                                ChangeTimeAction();
                            }
                            break;
                        }
                    }
                }

                if (subNum > 0) {
                    if (_sliderValues[index] >= subNum) {
                        _sliderValues[index] -= subNum;
                    }
                }
            }
            SoldierList.ReloadData();
        }
        // total is the sum before any reduction. The label caps it at maxTransCnt, so for the
        // example above it shows 500 / 500.
        ChangeBtnAction(total);
        long troopVal = total >= maxTransCnt ? maxTransCnt : total;
        lblTransSoldierCnt.text = string.Format("[fff8ca]{0} [f0c067]/ {1}", UILabel.FormateNumberText(troopVal.ToString(), UILabel.NumShowType.Full), UILabel.FormateNumberText(maxTransCnt.ToString(), UILabel.NumShowType.Full));
    }

    public void ChangeBtnAction(long total)
    {
        if (total == 0)
        {
            ifSelectSoldier = false;
        }
        else
        {
            ifSelectSoldier = true;
        }

        btnTransport.isEnabled = ifSelectSoldier;
    }
    
    /// <summary>
    /// This uses ifSelectSoldier as last set by ChangeBtnAction. Inside OnSliderValueChanged these
    /// calls run before ChangeBtnAction, so they see the state from the previous change.
    /// </summary>
    public void ChangeTimeAction()
    {
        string str;
        if (!ifSelectSoldier)
        {
            int speed = 200;
            // Base estimate at speed 200, rounded up in seconds. For distance 10 that is
            // 3600*10/200 + 2 = 182 seconds.
            str = TimeFormatter.FormatH2M2S2Trim(Mathf.CeilToInt((3600f * distance / speed) + 2f));
        }
        else
        {
            UpdateTransList();
            str = App.ProxyMgr.MarchTeamProxy.GetMarchTime(distance, soldierList,true);
        }
        lblTransportTime.text = str;
    }

    /// <summary>
    /// Rebuilds the four per-type level lists from every nonzero slider. Troop names other than the
    /// four listed are dropped. soldierList and the four Unit fields must already be assigned,
    /// because this code does not create them.
    /// </summary>
    public void UpdateTransList()
    {
        infantryList.LevelList.Clear();
        pikemanList.LevelList.Clear();
        cavalryList.LevelList.Clear();
        archerList.LevelList.Clear();

        for (int i = 0; i < _troops.Count; ++i)
        {
            if (_sliderValues[i] != 0)
            {
                LevelInfo level = new LevelInfo();
                level.Level = _troops[i].troopLevel;
                level.Quantity = (ulong)_sliderValues[i];

                switch (_troops[i].troopName)
                {
                    case "infantry":
                        infantryList.LevelList.Add(level);
                        break;
                    case "pikeman":
                        pikemanList.LevelList.Add(level);
                        break;
                    case "cavalry":
                        cavalryList.LevelList.Add(level);
                        break;
                    case "archer":
                        archerList.LevelList.Add(level);
                        break;
                    default:
                        break;
                }
            }
        }
        
        // Dictionary.Add throws on a duplicate key, so the clear must come before the four adds.
        soldierList.Clear();
        soldierList.Add("infantry", infantryList);
        soldierList.Add("pikeman", pikemanList);
        soldierList.Add("cavalry", cavalryList);
        soldierList.Add("archer", archerList);
    }

    /// <summary>
    /// Uses the configured per-trip cap when that parameter exists and falls back to 500 otherwise.
    /// </summary>
    private long GetMaxTransportCount() {
        if (GDSKit.parameter.HasInstance("stronghold_transport_troops_count_one_times"))
        {
            return Convert.ToInt64(GDSKit.parameter.GetInstance("stronghold_transport_troops_count_one_times").parameter_value);
        }

        return 500;
    }

    /// <summary>
    /// Reuses a hidden row from the pool when one is available and creates a new one from the
    /// template only when the pool is empty.
    /// </summary>
    private GameObject GetItem(int index) {
        GameObject item = null;
        if (_pool.Count > 0)
        {
            item = _pool.Dequeue();
        }
        else
        {
            item = GameObject.Instantiate(soldierSliderItemTemp) as GameObject;
        }
        item.SetActive(true);
        return item;
    }

    /// <summary>
    /// Returned rows are hidden and queued for GetItem to reuse.
    /// </summary>
    private void ReturnItem(GameObject item, int index)
    {
        item.SetActive(false);
        _pool.Enqueue(item);
        ArmyOverviewItem armyOverviewItem = item.GetComponent<ArmyOverviewItem>();
    }

    private int GetItemCount()
    {
        if (_troops != null)
        {
            return _troops.Count;
        }
        return 0;
    }

    private float GetItemHeight(int index)
    {
        return statItemHeight;
    }

    /// <summary>
    /// Each row receives its troop, its current slider value and its index in the parallel lists.
    /// </summary>
    private void UpdateItemData(GameObject item, int index)
    {
        ArmyOverviewItem armyOverviewItem = item.GetComponent<ArmyOverviewItem>();
        armyOverviewItem.SetData(_troops[index], _sliderValues[index], index);
    }
}
