/*
 * Keeps the client's copy of the player's equipment and equipment fragments, sends equipment
 * requests to the server, and answers UI queries from that copy and from the GDSKit config tables.
 * DoInit creates both lists and registers socket handlers. The list handler replaces or extends
 * EquipmentList, flags unseen ids as new, re-sorts with the saved order and marks the wearer and
 * best-unworn maps dirty; the single-item handler patches those maps in place. The maps are
 * rebuilt from EquipmentList on the next getter call while dirty, and per-item attribute data is
 * cached by id until level or star changes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using proto_structs;
using UnityEngine;
using GDSKit;

public class EquipmentProxy : Proxy {
    /// <summary>
    /// Player-config namespace shared by the saved sort order and the saved new-item flags.
    /// </summary>
    private const string DB_NAME = "Equipments";
    /// <summary>
    /// Config key for the comma-separated ids still flagged as new; SaveNewFlags writes it and
    /// LoadNewFlagSet reads it once.
    /// </summary>
    private const string NEWS_TAG = "news";
    /// <summary>
    /// Config key for the comma-separated integer values of the chosen EquipmentSorting order.
    /// </summary>
    private const string SORTING_TAG = "sorting";
    /// <summary>
    /// Prefix of the lucky stone item name; GetStoneItemVO appends the quality number, so quality 3
    /// gives lucky_stone_3.
    /// </summary>
    public const string STONE_NAME = "lucky_stone_";
    /// <summary>
    /// Upper star bound; GetSpecialBuffNumber scans stars 1 through this value.
    /// </summary>
    public const int MAX_STAR = 10;
    /// <summary>
    /// Divisor that turns an evolve row's revolution_need into a fraction, so 2500 becomes 0.25.
    /// </summary>
    public const int REVOLUTION_BASE = 10000;
    /// <summary>
    /// The stone percentage is the equipment percentage divided by this value, so a 25% equipment
    /// rate gives 2.5%.
    /// </summary>
    public const int LUCKY_STONE_MULTIPLIER = 10;

    /// <summary>
    /// Server Equipment records in display order; a full list response replaces it, an incremental
    /// one appends to it, and RpEquipmentInfo patches single entries.
    /// </summary>
    public List<Equipment> EquipmentList { get; private set; }

    /// <summary>
    /// Fallback sort keys used when no order is saved. They are also applied before any custom
    /// order, so stable sorting leaves ties in this order.
    /// </summary>
    private readonly List<EquipmentSorting> DEFAULT_SORTING =
        new List<EquipmentSorting> { EquipmentSorting.NewOld,
                                     EquipmentSorting.Equiped,
                                     EquipmentSorting.Quality,
                                     EquipmentSorting.Star,
                                     EquipmentSorting.Level,
                                     EquipmentSorting.CreatTime };

    public EquipmentProxy() {
    }

    #region Proxy
    public override void DoInit() {
        // Both lists must exist before the handlers below can fire, since the handlers read and
        // extend them.
        EquipmentList = new List<Equipment>();
        EquipmentFragmentList = new List<EquipmentFragment>();

        // Each handler registered here is removed in DoDestroy with the same id and delegate pair.
        App.SocketMgr.AddListener(common.ResponseId.EQUIPMENT_LIST, RpEquipmentList);
        App.SocketMgr.AddListener(common.ResponseId.EQUIPMENT_INFO, RpEquipmentInfo);
        App.SocketMgr.AddListener(common.ResponseId.EQUIPMENT_FRAGMENT_LIST, RpEquipmentFragmentList);
        App.SocketMgr.AddListener(common.ResponseId.RETN_LUCKY_STONE_INFO, RpReturnLuckyStone);
    }

    public override void DoDestroy() {
        App.SocketMgr.RmListener(common.ResponseId.EQUIPMENT_LIST, RpEquipmentList);
        App.SocketMgr.RmListener(common.ResponseId.EQUIPMENT_INFO, RpEquipmentInfo);
        App.SocketMgr.RmListener(common.ResponseId.EQUIPMENT_FRAGMENT_LIST, RpEquipmentFragmentList);
        App.SocketMgr.RmListener(common.ResponseId.RETN_LUCKY_STONE_INFO, RpReturnLuckyStone);
    }
    #endregion

    #region Request
    /// <summary>
    /// Clears the item's new flag in memory before sending, so it stops sorting as new at once. The
    /// flag change is saved only when SaveNewFlags runs. This method changes no list itself; the
    /// response handlers below update local state.
    /// </summary>
    public void RqPutOn(string eqid, string gid, SocketMgr.SuccessCallback sc) {
        var rq = RequestVO.Create<RqSwitchEquipmentState>();
        rq.eqid = eqid;
        rq.gid = gid;
        rq.isWearing = true;

        // uncheck new flag
        UncheckNewFlag(eqid);

        App.SocketMgr.SendProto(common.RequestId.H_POST_SWITCH_EQUIPMENT_STATE, rq.rqData.seqNum, rq, true, sc, null);
    }

    /// <summary>
    /// Same request as RqPutOn with isWearing false, but it leaves the new flag as it is.
    /// </summary>
    public void RqPutOff(string eqid, string gid, SocketMgr.SuccessCallback sc) {
        var rq = RequestVO.Create<RqSwitchEquipmentState>();
        rq.eqid = eqid;
        rq.gid = gid;
        rq.isWearing = false;

        App.SocketMgr.SendProto(common.RequestId.H_POST_SWITCH_EQUIPMENT_STATE, rq.rqData.seqNum, rq, true, sc, null);
    }

    /// <summary>
    /// Sends all ids for general gid in one batch request; AddRange copies the ids into the
    /// request, so later changes to eqids don't reach it.
    /// </summary>
    public void RqQuickWear(string gid, List<string> eqids, SocketMgr.SuccessCallback sc) {
        var rq = RequestVO.Create<RqBatchWearEquipments>();
        rq.gid = gid;
        rq.eqids.AddRange(eqids);

        App.SocketMgr.SendProto(common.RequestId.H_POST_BATCH_WEAR_EQUIPMENTS, rq.rqData.seqNum, rq, true, sc, null);
    }

    /// <summary>
    /// Sent without a callback. GetMaterialList reads isLock from the stored records, so its filter
    /// changes only when an updated record replaces the old one.
    /// </summary>
    public void RqLock(string eqid, bool isLock) {
        var rq = RequestVO.Create<RqChangeEquipmentLockState>();
        rq.eqid = eqid;
        rq.isLock = isLock;

        App.SocketMgr.SendProto(common.RequestId.H_PUT_CHANGE_EQUIPMENT_LOCK_STATE, rq.rqData.seqNum, rq, true);
    }

    /// <summary>
    /// Sends the target id, the ids of the items to consume and the lucky count in one request.
    /// </summary>
    public void RqSmelt(string targetID, List<string> materialIDList, int luckyCount) {
        var rq = RequestVO.Create<RqSmeltEquipment>();
        rq.targetId = targetID;
        rq.materialIds.AddRange(materialIDList);
        rq.luckyCount = luckyCount;

        App.SocketMgr.SendProto(common.RequestId.H_POST_SMELT_EQUIPMENT, rq.rqData.seqNum, rq, true);
    }

    /// <summary>
    /// The fragment name goes into the request's type field and the count is cast to uint.
    /// </summary>
    public void RqCompose(string fragmentName, int equipmentCount) {
        var rq = RequestVO.Create<RqCompositeEquipmentFragment>();
        rq.type = fragmentName;
        rq.count = (uint)equipmentCount;

        App.SocketMgr.SendProto(common.RequestId.H_POST_COMPOSITE_EQUIPMENT_FRAGMENT, rq.rqData.seqNum, rq, true);
    }
    #endregion

    #region Response
    /// <summary>
    /// Handles both full lists and incremental additions. The first full list creates newFlagSet
    /// and loads the saved flags without comparing, so nothing is newly flagged at start. Later
    /// full lists and every incremental batch flag ids that are not yet in EquipmentList.
    /// CompareNewFlags must run before EquipmentList is replaced or extended, because it compares
    /// against the old contents.
    /// </summary>
    private void RpEquipmentList(object param) {
        var rp = param as RpEquipmentList;
        if (!rp.IsNewAdd) {
            if (newFlagSet == null) {
                newFlagSet = new HashSet<string>();
                LoadNewFlagSet();
            }
            else {
                CompareNewFlags(rp.list);
            }
            EquipmentList = rp.list;
        }
        else {
            CompareNewFlags(rp.list);
            EquipmentList.AddRange(rp.list);
        }

        // Re-sorts the whole list with the saved order, or the default when none is saved. It then
        // marks both lazy maps dirty so the next getter rebuilds them from the new list.
        var sortingList = LoadSorting();
        SortEquipmentList(sortingList);

        isEquipmentGeneralWearDataDirty = true;
        isbestEquipmentNotWearDirty = true;
        // A full replacement posts a plain update, while an incremental batch posts only the added
        // records.
        if (!rp.IsNewAdd) {
            App.EventMgr.Post(EventId.EquipmentListUpdated, null);
        }
        else {
            App.EventMgr.Post(EventId.NewEquipments, rp.list);
        }
        App.ProxyMgr.GeneralProxy.RefreshGeneralUpgradeFlag();
    }

    #region fragments
    public List<EquipmentFragment> EquipmentFragmentList { get; private set; }

    /// <summary>
    /// Replaces the fragment list and sorts it by quality descending, then by position ascending.
    /// For example, quality 5 comes before quality 3, and at equal quality part 1 comes before part
    /// 2. Both keys are looked up through the fragment's corresponding equipment row.
    /// </summary>
    private void RpEquipmentFragmentList(object param) {
        var rp = param as RpEquipmentFragmentList;
        EquipmentFragmentList = rp.list;

        Utils.StableSort(EquipmentFragmentList, (x, y) => {
            int xQuality = GetFragmentQuality(x.name);
            int yQuality = GetFragmentQuality(y.name);
            if (xQuality != yQuality) {
                return yQuality - xQuality;
            }

            int xPos = GetFragmentPosition(x.name);
            int yPos = GetFragmentPosition(y.name);
            if (xPos != yPos) {
                return xPos - yPos;
            }

            return 0;
        });

        App.EventMgr.Post(EventId.EquipmentFragmentListUpdated, null);
    }

    /// <summary>
    /// Posts the event only when the server returned at least one entry; an empty list is dropped
    /// with no event.
    /// </summary>
    private void RpReturnLuckyStone(object param) {
        var rp = param as RpRetnLuckyStoneInfo;
        if (rp.list.Count > 0) {
            App.EventMgr.Post(EventId.EquipmentReturnLuckyStone, rp);
        }
    }

    /// <summary>
    /// Applies one changed record. An id not in EquipmentList is ignored with no event. Otherwise
    /// the record replaces the old one at the same index, without re-sorting. The wearer and
    /// best-unworn maps are then patched for one of four cases: worn to unworn, unworn to worn,
    /// still worn, or still unworn.
    /// </summary>
    private void RpEquipmentInfo(object param) {
        var rp = param as RpEquipmentInfo;
        int index = -1;
        for (int i = 0; i < EquipmentList.Count; i++) {
            if (EquipmentList[i].id == rp.info.id) {
                index = i;
                break;
            }
        }
        if (index < 0) {
            return;
        }

        // The old record is kept to read its previous position and wearer. The new record is
        // stored first, so GetBestEquipmentByPosition below already sees it as worn and skips it.
        Equipment oldEquipment = EquipmentList[index];
        Equipment newEquipment = rp.info;
        EquipmentList[index] = newEquipment;

        // The wearer's slot is cleared only when it exists and still holds an item on that same
        // wearer. The freed item then competes for best unworn by quality, then star, then level.
        if (oldEquipment.isEquiped && !newEquipment.isEquiped) {
            // put off
            Dictionary<EquipmentPostion, Equipment> oldBody;
            if (equipmentGeneralWear.TryGetValue(oldEquipment.equipedOn, out oldBody) &&
                oldBody.ContainsKey(oldEquipment.position) &&
                oldBody[oldEquipment.position].equipedOn == oldEquipment.equipedOn) {
                oldBody.Remove(oldEquipment.position);
            }

            // An empty slot takes the item directly; otherwise the item must beat the current
            // best. For example, at equal quality 4 and star 2, level 30 replaces level 25, while
            // an equal level keeps the current item.
            if (!bestEquipmentNotWear.ContainsKey(oldEquipment.position)) {
                bestEquipmentNotWear.Add(oldEquipment.position, newEquipment);
            }
            else {
                Equipment eqBest = bestEquipmentNotWear[oldEquipment.position];
                if (newEquipment.quality > eqBest.quality ||
                    (newEquipment.quality == eqBest.quality && newEquipment.star > eqBest.star) ||
                    (newEquipment.quality == eqBest.quality && newEquipment.star == eqBest.star && newEquipment.level > eqBest.level)) {
                    bestEquipmentNotWear[newEquipment.position] = newEquipment;
                }
            }
        }
        else if (!oldEquipment.isEquiped && newEquipment.isEquiped) {
            // put on
            string gid = newEquipment.equipedOn;
            // Creates the wearer's position map on first use and replaces any item that wearer had
            // in this position.
            if (!equipmentGeneralWear.ContainsKey(gid)) {
                Dictionary<EquipmentPostion, Equipment> body = new Dictionary<EquipmentPostion, Equipment>();
                equipmentGeneralWear.Add(gid, body);
            }
            if (equipmentGeneralWear[gid].ContainsKey(newEquipment.position)) {
                equipmentGeneralWear[gid].Remove(newEquipment.position);
            }
            equipmentGeneralWear[gid].Add(newEquipment.position, newEquipment);

            // If the item was the best unworn for its position, the next best is found by scanning
            // EquipmentList. With no other candidate, the position is removed from the map.
            if (bestEquipmentNotWear.ContainsKey(oldEquipment.position) && oldEquipment.id == bestEquipmentNotWear[oldEquipment.position].id) {
                Equipment nextBest = GetBestEquipmentByPosition(oldEquipment.position);
                if (nextBest != null) {
                    bestEquipmentNotWear[oldEquipment.position] = nextBest;
                }
                else {
                    bestEquipmentNotWear.Remove(oldEquipment.position);
                }
            }
        }
        else if (oldEquipment.isEquiped && newEquipment.isEquiped) {
            // The record is stored again under its current wearer, so the map holds the updated
            // object rather than the old one.
            string gid = newEquipment.equipedOn;
            if (!equipmentGeneralWear.ContainsKey(gid)) {
                Dictionary<EquipmentPostion, Equipment> body = new Dictionary<EquipmentPostion, Equipment>();
                equipmentGeneralWear.Add(gid, body);
            }
            if (equipmentGeneralWear[gid].ContainsKey(newEquipment.position)) {
                equipmentGeneralWear[gid].Remove(newEquipment.position);
            }
            equipmentGeneralWear[gid].Add(newEquipment.position, newEquipment);
        }
        else if (!oldEquipment.isEquiped && bestEquipmentNotWear.ContainsKey(oldEquipment.position) && oldEquipment.id == bestEquipmentNotWear[oldEquipment.position].id) {
            // An item that stays unworn changes this map only when it is the current best, and
            // then only by swapping in the updated record. Its new stats are not compared against
            // the other candidates.
            bestEquipmentNotWear[oldEquipment.position] = newEquipment;
        }

        // Listeners receive the new record after either branch, and the general upgrade flag is
        // refreshed last.
        App.EventMgr.Post(EventId.EquipmentInfoUpdated, newEquipment);
        App.ProxyMgr.GeneralProxy.RefreshGeneralUpgradeFlag();
    }

    /// <summary>
    /// Linear search by id that returns the first match, or null when there is none.
    /// </summary>
    public Equipment GetEquipment(string id) {
        for (int i = 0; i < EquipmentList.Count; i++) {
            var element = EquipmentList[i];
            if (element.id == id) {
                return element;
            }
        }
        return null;
    }

    /// <summary>
    /// Selects material candidates for target: quality no higher than the target's and listed in
    /// qualityList, not locked, not worn, and not the target itself. The result is a new list
    /// sorted ascending by level, then star, then quality, so the weakest items come first. An
    /// empty qualityList yields an empty list.
    /// </summary>
    public List<Equipment> GetMaterialList(Equipment target, List<int> qualityList) {
        var list = new List<Equipment>();
        for (int i = 0; i < EquipmentList.Count; i++) {
            var element = EquipmentList[i];
            if (element.quality <= target.quality && qualityList.Contains(element.quality) && !element.isLock && !element.isEquiped && element.id != target.id) {
                list.Add(element);
            }
        }

        Utils.StableSort(list, (x, y) => {
            if (x.level != y.level) {
                return x.level - y.level;
            }

            if (x.star != y.star) {
                return x.star - y.star;
            }

            if (x.quality != y.quality) {
                return x.quality - y.quality;
            }

            return 0;
        });

        return list;
    }

    /// <summary>
    /// Table exp for the given level and quality row; GetEquipmentExp(Equipment) adds the item's
    /// curExp on top of this same field.
    /// </summary>
    public int GetEquipmentExp(int quality, int level) {
        GDSKit.equipment_levelup equipment_levelup = GDSKit.equipment_levelup.GetInstance(level, quality);
        return equipment_levelup.equipment_exp;
    }

    /// <summary>
    /// Reads the officer quarter's current building level from CityProxy and returns the equipment
    /// level that the building row unlocks.
    /// </summary>
    public int GetLimitedLevel() {
        string officerName = BuildingTypeName.Get(BuildingType.OfficerQuarter);
        int buildingLevel = (int)App.ProxyMgr.CityProxy.GetBuilding(officerName).level;
        GDSKit.building_officerquarter building_officerquarter = GDSKit.building_officerquarter.GetInstance(buildingLevel);
        return building_officerquarter.unlock_equipment_level;
    }

    /// <summary>
    /// Smelt count required by the evolve row for the given star, quality and position; IsFullSmelt
    /// compares against the same field.
    /// </summary>
    public int GetMaxSmelt(int nextStar, int quality, int position) {
        GDSKit.equipment_evlove evolve = GDSKit.equipment_evlove.GetInstance(nextStar, quality, position);
        return evolve.smelt_times;
    }

    /// <summary>
    /// Reads the unlock level from the officer quarter row for level 25 and uses it as the absolute
    /// level cap.
    /// </summary>
    public int GetMaxLevel() {
        GDSKit.building_officerquarter building_officerquarter = GDSKit.building_officerquarter.GetInstance(25);
        return building_officerquarter.unlock_equipment_level;
    }

    /// <summary>
    /// The next level is the current level plus one, capped by the absolute cap and by the building
    /// limit. With current 9, cap 40 and limit 8, the steps are min(40,10)=10 and then min(8,10)=8.
    /// </summary>
    public int GetNextLevel(int currentLevel) {
        int maxLevel = GetMaxLevel();
        int maxCeilLevel = Math.Min(maxLevel, currentLevel + 1);
        int limitedLevel = GetLimitedLevel();
        maxCeilLevel = Math.Min(limitedLevel, maxCeilLevel);
        return maxCeilLevel;
    }

    /// <summary>
    /// Caps at 10, so a 10-star item gets 10 back.
    /// </summary>
    public int GetNextStar(int currentStar) {
        int maxCeilStar = Math.Min(10, currentStar + 1);
        return maxCeilStar;
    }

    /// <summary>
    /// Collects equipment_exp from each levelup row of the given quality up to maxLevel. The
    /// predicate returns false after each check and fills expList as a side effect, so the list
    /// follows the order in which the table visits its rows.
    /// </summary>
    public List<int> GetAccExpList(int quality, int maxLevel) {
        List<int> expList = new List<int>();
        GDSKit.equipment_levelup.Find(delegate(GDSKit.equipment_levelup obj) {
            if (obj.equipment_quality == quality && obj.equipment_lv <= maxLevel) {
                expList.Add(obj.equipment_exp);
            }
            return false;
        });
        return expList;
    }

    /// <summary>
    /// revolution_need is counted in parts of REVOLUTION_BASE, so 2500 gives 0.25, returned as 25.
    /// </summary>
    public float GetEquipmentPercent(int nextStar, int quality, EquipmentPostion position) {
        GDSKit.equipment_evlove evolve = GDSKit.equipment_evlove.GetInstance(nextStar, quality, (int)position);
        float ratio = evolve.revolution_need * 1f / REVOLUTION_BASE;
        return ratio * 100f;
    }

    /// <summary>
    /// Takes the same ratio and divides it again by LUCKY_STONE_MULTIPLIER, so 2500 gives 0.025,
    /// returned as 2.5.
    /// </summary>
    public float GetStonePercent(int nextStar, int quality, EquipmentPostion position) {
        GDSKit.equipment_evlove evolve = GDSKit.equipment_evlove.GetInstance(nextStar, quality, (int)position);
        float ratio = (evolve.revolution_need * 1f / REVOLUTION_BASE) / (LUCKY_STONE_MULTIPLIER * 1f);
        return ratio * 100f;
    }

    /// <summary>
    /// Adds the item's curExp to the table exp for its current level and quality.
    /// </summary>
    public int GetEquipmentExp(Equipment equipment) {
        GDSKit.equipment_levelup equipment_levelup = GDSKit.equipment_levelup.GetInstance(equipment.level, equipment.quality);
        return equipment.curExp + equipment_levelup.equipment_exp;
    }

    /// <summary>
    /// Reads the evolve row for the next star and returns true when smelt has reached that row's
    /// smelt_times. A 10-star item returns false, because GetNextStar keeps it at 10 and the star
    /// check rejects it.
    /// </summary>
    public bool IsFullSmelt(Equipment equipment) {
        GDSKit.equipment_evlove nextEvolve = GDSKit.equipment_evlove.GetInstance(GetNextStar(equipment.star), equipment.quality, (int)equipment.position);
        return equipment.smelt >= nextEvolve.smelt_times && equipment.star != 10;
    }

    /// <summary>
    /// A null or empty order falls back to DEFAULT_SORTING.
    /// </summary>
    public void SortEquipmentList(List<EquipmentSorting> sortingList) {
        if (sortingList == null || sortingList.Count == 0) {
            sortingList = DEFAULT_SORTING;
        }

        // 非自定义排序情况下，先弄个默认的，以免comparer出现传递性错误
        if (sortingList != DEFAULT_SORTING) {
            // A custom order runs after a default pass. Because StableSort keeps equal items in
            // place, ties under the custom keys stay in default order. The check compares
            // references, so a list equal in content but not the same object still takes both
            // passes.
            DoSortList(DEFAULT_SORTING);
        }
        // 排序
        DoSortList(sortingList);
    }

    /// <summary>
    /// The comparer walks the keys in order and returns the first nonzero result, or 0 when every
    /// key ties. Quality, star and level subtract x from y, so higher values sort first: x at
    /// quality 5 against y at 3 gives -2, which puts x ahead.
    /// </summary>
    private void DoSortList(List<EquipmentSorting> sortingList) {
        Utils.StableSort(EquipmentList, (x, y) => {
            int flag = 0;
            for (int i = 0; i < sortingList.Count; i++) {
                var sortElement = sortingList[i];
                switch (sortElement) {

                    // The new-flag and worn keys pass the two booleans to
                    // BuildingListUtil.CompareBool. Worn here means equipedOn is non-empty, not
                    // the isEquiped field.
                    case EquipmentSorting.NewOld:
                        bool xIsNew = IsNewEquipment(x.id);
                        bool yIsNew = IsNewEquipment(y.id);
                        flag = BuildingListUtil.CompareBool(xIsNew, yIsNew);
                        if (flag != 0) {
                            return flag;
                        }
                        break;

                    case EquipmentSorting.Equiped:
                        bool xIsEquiped = !string.IsNullOrEmpty(x.equipedOn);
                        bool yIsEquiped = !string.IsNullOrEmpty(y.equipedOn);
                        flag = BuildingListUtil.CompareBool(xIsEquiped, yIsEquiped);
                        if (flag != 0) {
                            return flag;
                        }
                        break;

                    case EquipmentSorting.Quality:
                        flag = y.quality - x.quality;
                        if (flag != 0) {
                            return flag;
                        }
                        break;

                    case EquipmentSorting.Star:
                        flag = y.star - x.star;
                        if (flag != 0) {
                            return flag;
                        }
                        break;

                    case EquipmentSorting.Level:
                        flag = y.level - x.level;
                        if (flag != 0) {
                            return flag;
                        }
                        break;
                    case EquipmentSorting.CreatTime:
                        // A newer createdAt sorts first; the difference is cast to int before its
                        // sign is used.
                        flag = (int)(y.createdAt - x.createdAt);
                        if (flag != 0) {
                            return flag;
                        }
                        break;
                }
            }
            return flag;
        });
    }

    /// <summary>
    /// Joins the enum values as integers with commas, so values 2, 0 and 5 become 2,0,5. A null
    /// list writes nothing and keeps the previous saved order, while an empty list writes an empty
    /// string.
    /// </summary>
    public void SaveSorting(List<EquipmentSorting> sortingList) {
        if (sortingList != null) {
            string sortingStr = string.Empty;
            for (int i = 0; i < sortingList.Count; i++) {
                int sortElement = (int)sortingList[i];
                sortingStr += sortElement.ToString();
                if (i != sortingList.Count - 1) {
                    sortingStr += ",";
                }
            }
            Utils.WritePlayerConfig(DB_NAME, SORTING_TAG, sortingStr);
        }
    }

    /// <summary>
    /// Parses the saved string back into keys. With nothing saved it returns an empty list, which
    /// SortEquipmentList treats as the default order.
    /// </summary>
    public List<EquipmentSorting> LoadSorting() {
        string sortingStr = Utils.GetPlayerConfig(DB_NAME, SORTING_TAG, string.Empty);
        var list = new List<EquipmentSorting>();
        if (!string.IsNullOrEmpty(sortingStr)) {
            string[] sortingArr = sortingStr.Split(',');
            for (int i = 0; i < sortingArr.Length; i++) {
                int sortingId = int.Parse(sortingArr[i]);
                EquipmentSorting sorting = (EquipmentSorting)sortingId;
                list.Add(sorting);
            }
        }

        return list;
    }

    /// <summary>
    /// Wraps a single position in a list. A position of 0 or less leaves the list empty, so the
    /// overload returns no items.
    /// </summary>
    public List<Equipment> FilterByPosition(int position) {
        var postionList = new List<EquipmentPostion>();
        if (position > 0) {
            postionList.Add((EquipmentPostion)position);
        }
        return FilterByPosition(postionList);
    }

    /// <summary>
    /// Returns a new list of the records whose position is in positionList, in EquipmentList order.
    /// </summary>
    public List<Equipment> FilterByPosition(List<EquipmentPostion> positionList) {
        var resultList = new List<Equipment>();
        for (int i = 0; i < EquipmentList.Count; i++) {
            var element = EquipmentList[i];
            if (positionList.Contains(element.position)) {
                resultList.Add(element);
            }
        }
        return resultList;
    }

    /// <summary>
    /// Linear search of the fragment list by name, returning null when absent.
    /// </summary>
    public EquipmentFragment GetFragment(string name) {
        for (int i = 0; i < EquipmentFragmentList.Count; i++) {
            var element = EquipmentFragmentList[i];
            if (element.name == name) {
                return element;
            }
        }
        return null;
    }

    /// <summary>
    /// Owned quantity for a fragment name, or 0 when the player holds none of it.
    /// </summary>
    public int GetOwnEquipmentFragmentNumber(string name) {
        EquipmentFragment fragment = GetFragment(name);
        if (fragment != null) {
            return fragment.quantity;
        }
        return 0;
    }

    /// <summary>
    /// Number of fragments one compose needs, read from the stats row for the fragment's equipment
    /// quality.
    /// </summary>
    public int GetFragmentComposeCount(string fragmentName) {
        int quality = GetFragmentQuality(fragmentName);
        GDSKit.equipment_stats stats = GDSKit.equipment_stats.GetInstance(quality);
        return stats.equipment_exchange_fragment;
    }

    /// <summary>
    /// Resolves the fragment to its corresponding equipment row and returns that row's quality;
    /// GetFragmentPosition follows the same two lookups to return the part.
    /// </summary>
    public int GetFragmentQuality(string fragmentName) {
        GDSKit.equipment_list_fragment fragment = GDSKit.equipment_list_fragment.GetInstance(fragmentName);
        GDSKit.equipment_list equipment = GDSKit.equipment_list.GetInstance(fragment.equipment_fragment_corresponding_equipment_name);
        return equipment.equipment_quality;
    }

    public int GetFragmentPosition(string fragmentName) {
        GDSKit.equipment_list_fragment fragment = GDSKit.equipment_list_fragment.GetInstance(fragmentName);
        GDSKit.equipment_list equipment = GDSKit.equipment_list.GetInstance(fragment.equipment_fragment_corresponding_equipment_name);
        return equipment.equipment_part;
    }

    /// <summary>
    /// Returns true as soon as any fragment's quantity reaches its compose count, for example 30
    /// owned against a count of 30. Returns false when no fragment qualifies or the list is empty.
    /// </summary>
    public bool HasFragmentNotify() {
        for (int i = 0; i < EquipmentFragmentList.Count; i++) {
            var element = EquipmentFragmentList[i];
            int composeCount = GetFragmentComposeCount(element.name);
            if (element.quantity >= composeCount) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Scans equipment_list rows and overwrites result on each match, so the last matching row
    /// visited wins. Returns null when no row matches.
    /// </summary>
    public string GetEquipmentName(int quality, int position) {
        string result = null;
        GDSKit.equipment_list.Find(delegate(GDSKit.equipment_list obj) {
            if (obj.equipment_quality == quality && obj.equipment_part == position) {
                result = obj.equipment_name;
            }
            return false;
        });
        return result;
    }

    /// <summary>
    /// Per-quality cache of star lists, filled on first request and never cleared.
    /// </summary>
    private Dictionary<int, List<int>> specialBuffNumberCache = new Dictionary<int, List<int>>();
    /// <summary>
    /// Lists the stars from 1 to MAX_STAR whose evolve row, for the given quality and position 2,
    /// has evolve_random_provider above 0.
    /// </summary>
    public List<int> GetSpecialBuffNumber(int quality) {
        if (!specialBuffNumberCache.ContainsKey(quality)) {
            List<int> list = new List<int>();
            for (int i = 1; i <= EquipmentProxy.MAX_STAR; i++) {
                GDSKit.equipment_evlove evolve = GDSKit.equipment_evlove.GetInstance(i, quality, 2);
                if (evolve.evolve_random_provider > 0) {
                    list.Add(i);
                }
            }
            specialBuffNumberCache.Add(quality, list);
        }
        return specialBuffNumberCache[quality];
    }

    #endregion fragments
    #endregion

    #region Utils
    /// <summary>
    /// Reads newFlagSet, which is created only when the first full list arrives; until then it is
    /// null.
    /// </summary>
    public bool IsNewEquipment(string equipmentID) {
        return newFlagSet.Contains(equipmentID);
    }

    /// <summary>
    /// Removes the flag in memory only; the change persists only after SaveNewFlags runs.
    /// </summary>
    public void UncheckNewFlag(string equipmentID) {
        if (newFlagSet.Contains(equipmentID)) {
            newFlagSet.Remove(equipmentID);
        }
    }

    /// <summary>
    /// Splits the saved string on commas. An empty string or a trailing comma yields an empty
    /// entry, which is added to the set and skipped again by SaveNewFlags.
    /// </summary>
    private void LoadNewFlagSet() {
        string newFlags = Utils.GetPlayerConfig(DB_NAME, NEWS_TAG, string.Empty);
        var flags = newFlags.Split(',');
        if (flags != null) {
            for (int i = 0; i < flags.Length; i++) {
                newFlagSet.Add(flags[i]);
            }
        }
    }

    private HashSet<string> newFlagSet;
    /// <summary>
    /// Flags each incoming id that is absent from the current EquipmentList. Flags already in the
    /// set are never removed here, and each check is a linear scan of EquipmentList.
    /// </summary>
    private void CompareNewFlags(List<Equipment> list) {
        for (int i = 0; i < list.Count; i++) {
            bool compareResult = false;
            var equipment = list[i];
            // 如果已经载入的装备列表含有该id, 说明该装备并不是新的
            for (int j = 0; j < EquipmentList.Count; j++) {
                if (EquipmentList[j].id == equipment.id) {
                    compareResult = true;
                    break;
                }
            }

            if (!compareResult) {
                newFlagSet.Add(equipment.id);
            }
        }
    }

    /// <summary>
    /// Writes each non-empty flag followed by a comma, so ids a1 and b2 give a1,b2, in the set's
    /// enumeration order.
    /// </summary>
    public void SaveNewFlags() {
        var builder = new StringBuilder();
        foreach (var element in newFlagSet) {
            if (!string.IsNullOrEmpty(element)) {
                builder.Append(element);
                builder.Append(',');
            }
        }
        Utils.WritePlayerConfig(DB_NAME, NEWS_TAG, builder.ToString());
    }
    #endregion

    #region Equipment Ref Data Cache
    // general equipmentwear cache
    private Dictionary<string, Dictionary<EquipmentPostion, Equipment>> equipmentGeneralWear = new Dictionary<string, Dictionary<EquipmentPostion, Equipment>>();
    /// <summary>
    /// The list handler sets this flag; GetEquipmentGeneralWearDic rebuilds the wearer map while it
    /// is true.
    /// </summary>
    private bool isEquipmentGeneralWearDataDirty = true;

    // equipment attribute cache
    private Dictionary<string, EquipmentCacheData> equipmentCacheData = new Dictionary<string, EquipmentCacheData>();
    /// <summary>
    /// Coefficient per position, read once from the parameter table and then reused.
    /// </summary>
    private Dictionary<EquipmentPostion, float> equipmentPartCoefficient = new Dictionary<EquipmentPostion, float>();

    // best equipment not wear
    private Dictionary<EquipmentPostion, Equipment> bestEquipmentNotWear = new Dictionary<EquipmentPostion, Equipment>();
    /// <summary>
    /// The list handler sets this flag; GetBestEquipmentNotWear rebuilds the map while it is true.
    /// </summary>
    private bool isbestEquipmentNotWearDirty = true;

    /// <summary>
    /// While dirty, rebuilds a map from wearer id to position to record using every isEquiped
    /// record, then clears the flag. A later record in the list replaces an earlier one in the same
    /// slot. While clean, it returns the map that RpEquipmentInfo keeps current. The live
    /// dictionary is returned, not a copy.
    /// </summary>
    public Dictionary<string, Dictionary<EquipmentPostion, Equipment>> GetEquipmentGeneralWearDic() {
        if (isEquipmentGeneralWearDataDirty) {
            equipmentGeneralWear.Clear();

            for (int i = 0; i < EquipmentList.Count; i++) {
                if (EquipmentList[i].isEquiped) {
                    string gid = EquipmentList[i].equipedOn;
                    if (!equipmentGeneralWear.ContainsKey(gid)) {
                        Dictionary<EquipmentPostion, Equipment> body = new Dictionary<EquipmentPostion, Equipment>();
                        equipmentGeneralWear.Add(gid, body);
                    }
                    if (equipmentGeneralWear[gid].ContainsKey(EquipmentList[i].position)) {
                        equipmentGeneralWear[gid][EquipmentList[i].position] = EquipmentList[i];
                    }
                    else {
                        equipmentGeneralWear[gid].Add(EquipmentList[i].position, EquipmentList[i]);
                    }
                }
            }

            isEquipmentGeneralWearDataDirty = false;
        }

        return equipmentGeneralWear;
    }

    /// <summary>
    /// Refreshes the map first; returns null for a wearer with nothing worn.
    /// </summary>
    public Dictionary<EquipmentPostion, Equipment> GetEquipmentGeneralWear(string gid) {
        GetEquipmentGeneralWearDic();

        if (equipmentGeneralWear.ContainsKey(gid)) {
            return equipmentGeneralWear[gid];
        }

        return null;
    }

    /// <summary>
    /// Reuses the cached entry while its level and star match the record. When either differs, the
    /// old entry is removed and recomputed in place by UpdateEquipmentCacheData, which keeps its
    /// random property list and prefix key. An id seen for the first time gets a fresh entry from
    /// GenEquipmentCacheData.
    /// </summary>
    public EquipmentCacheData GetEquipmentCacheData(proto_structs.Equipment eq) {
        EquipmentCacheData cacheData = null;
        if (equipmentCacheData.ContainsKey(eq.id)) {
            if (equipmentCacheData[eq.id].level == eq.level && equipmentCacheData[eq.id].star == eq.star) {
                return equipmentCacheData[eq.id];
            }

            cacheData = equipmentCacheData[eq.id];
            equipmentCacheData.Remove(eq.id);
        }

        EquipmentCacheData newData = null;
        if (cacheData == null) {
            newData = GenEquipmentCacheData(eq);
        } else {
            newData = UpdateEquipmentCacheData(eq, cacheData);
        }
        equipmentCacheData.Add(eq.id, newData);

        return newData;
    }

    /// <summary>
    /// Builds display data: the base property value comes from GameFormula with the position
    /// coefficient and false, and each random property uses true instead.
    /// </summary>
    public EquipmentCacheData GenEquipmentCacheData(proto_structs.Equipment eq) {
        EquipmentCacheData cacheData = new EquipmentCacheData();
        cacheData.level = eq.level;
        cacheData.star = eq.star;

        List<int> prefixs = null;

        // For example, quality 3 and position WEAPON give general.equipment.3_WEAPON.suffix.
        cacheData.nameKey = "general.equipment." + eq.quality + "_" + eq.position + ".suffix";

        // base property
        equipment_attribute_table eat = equipment_attribute_table.GetInstance(eq.baseProperties.id);
        EquipmentCacheData.EquipmentBasePropertyCache baseProptery = new EquipmentCacheData.EquipmentBasePropertyCache();
        baseProptery.type = (proto_structs.EquipmentPropertyType)eat.equipment_attribute_tpye;
        baseProptery.value = App.GameFormula.CalculateEquipmentProperty(
                                    eq.level, eq.quality, eq.star, (int)eq.position, eat.equipment_attribute_tpye, eat.equipment_attribute_value,
                                    GetEquipmentPartCoefficient(eq.position), false);
        cacheData.basePropertie = baseProptery;

        // rand property
        if (eq.randomProperties != null && eq.randomProperties.Count > 0) {
            List<EquipmentCacheData.EquipmentBasePropertyCache> randPropertyies =
                    new List<EquipmentCacheData.EquipmentBasePropertyCache>(eq.randomProperties.Count);
            prefixs = new List<int>();
            for (int i = 0; i < eq.randomProperties.Count; i++) {
                eat = equipment_attribute_table.GetInstance(eq.randomProperties[i].id);
                baseProptery = new EquipmentCacheData.EquipmentBasePropertyCache();
                baseProptery.type = (proto_structs.EquipmentPropertyType)eat.equipment_attribute_tpye;
                baseProptery.value = App.GameFormula.CalculateEquipmentProperty(
                                            eq.level, eq.quality, eq.star, (int)eq.position, eat.equipment_attribute_tpye, eat.equipment_attribute_value,
                                            GetEquipmentPartCoefficient(eq.position), true);
                randPropertyies.Add(baseProptery);
                prefixs.Add(eat.equipment_attribute_tpye);
            }
            cacheData.randomProperties = randPropertyies;
        }

        // With no random properties the prefix key is empty. Otherwise the attribute types are
        // sorted ascending and their enum names joined by underscores and lowercased, so the same
        // set of types gives the same key whatever their order on the item.
        if (prefixs == null) {
            cacheData.prefixKey = string.Empty;
        } else {
            string prefix_key = string.Empty;
            prefixs.Sort(delegate(int x, int y) {
                return x - y;
            });

            for (int i = 0; i < prefixs.Count; i++) {
                if (i > 0) {
                    prefix_key += "_";
                }
                prefix_key += ((EquipmentPropertyType)prefixs[i]).ToString();
            }
            cacheData.prefixKey = "general.equipment."+prefix_key.ToLower()+".prefix";
        }

        // special buffs
        if (eq.specialBuffs != null && eq.specialBuffs.Count > 0) {
            // Type 1 entries take value type, value and description from general_skill_effect.
            // Type 2 entries take value and buff type from buff_table, with value type 0. Entries
            // of any other type add nothing.
            List<EquipmentCacheData.EquipmentSpecialBuffCache> specialBuffs = new List<EquipmentCacheData.EquipmentSpecialBuffCache>();
            for (int i = 0; i < eq.specialBuffs.Count; i++) {
                EquipmentProperty prop = eq.specialBuffs[i];
                if (prop.type == 1) {
                    general_skill_effect gse = general_skill_effect.GetInstance(prop.id);
                    EquipmentCacheData.EquipmentSpecialBuffCache sbc = new EquipmentCacheData.EquipmentSpecialBuffCache();
                    sbc.valueType = gse.value_type;
                    sbc.value = gse.value;
                    sbc.desc = gse.skill_effect_desc;
                    specialBuffs.Add(sbc);
                } else if (prop.type == 2) {
                    buff_table bf = buff_table.GetInstance(prop.id);
                    EquipmentCacheData.EquipmentSpecialBuffCache sbc = new EquipmentCacheData.EquipmentSpecialBuffCache();
                    sbc.valueType = 0;
                    sbc.value = bf.buff_value;
                    sbc.desc = bf.buff_type;
                    specialBuffs.Add(sbc);
                }
            }
            cacheData.specialBuffs = specialBuffs;
        }

        return cacheData;
    }

    /// <summary>
    /// Recomputes the base and random values in place for the new level and star, leaving property
    /// types and the prefix key as built. Cached random entries are matched to eq.randomProperties
    /// by index.
    /// </summary>
    public EquipmentCacheData UpdateEquipmentCacheData(proto_structs.Equipment eq, EquipmentCacheData cacheData) {
        cacheData.level = eq.level;
        cacheData.star = eq.star;
        equipment_attribute_table eat;

        // base property
        eat = equipment_attribute_table.GetInstance(eq.baseProperties.id);
        cacheData.basePropertie.value = App.GameFormula.CalculateEquipmentProperty(
                            eq.level, eq.quality, eq.star, (int)eq.position, eat.equipment_attribute_tpye, eat.equipment_attribute_value,
                            GetEquipmentPartCoefficient(eq.position), false);

        // rand property
        if (cacheData.randomProperties != null) {
            for (int i = 0; i < cacheData.randomProperties.Count; i++) {
                eat = equipment_attribute_table.GetInstance(eq.randomProperties[i].id);
                cacheData.randomProperties[i].value = App.GameFormula.CalculateEquipmentProperty(
                                    eq.level, eq.quality, eq.star, (int)eq.position, eat.equipment_attribute_tpye, eat.equipment_attribute_value,
                                    GetEquipmentPartCoefficient(eq.position), true);
            }
        }

        // special buffs
        if (eq.specialBuffs != null && eq.specialBuffs.Count > 0) {
            if (cacheData.specialBuffs == null) {
                cacheData.specialBuffs = new List<EquipmentCacheData.EquipmentSpecialBuffCache>();
            }
            // Builds only the entries past those already cached, so earlier buffs keep their first
            // values. With 2 cached and 3 on the record, only the third is added.
            for (int i = cacheData.specialBuffs.Count; i < eq.specialBuffs.Count; i++) {
                EquipmentProperty prop = eq.specialBuffs[i];
                if (prop.type == 1) {
                    general_skill_effect gse = general_skill_effect.GetInstance(prop.id);
                    EquipmentCacheData.EquipmentSpecialBuffCache sbc = new EquipmentCacheData.EquipmentSpecialBuffCache();
                    sbc.valueType = gse.value_type;
                    sbc.value = gse.value;
                    sbc.desc = gse.skill_effect_desc;
                    cacheData.specialBuffs.Add(sbc);
                } else if (prop.type == 2) {
                    buff_table bf = buff_table.GetInstance(prop.id);
                    EquipmentCacheData.EquipmentSpecialBuffCache sbc = new EquipmentCacheData.EquipmentSpecialBuffCache();
                    sbc.valueType = 0;
                    sbc.value = bf.buff_value;
                    sbc.desc = bf.buff_type;
                    cacheData.specialBuffs.Add(sbc);
                }
            }
        }

        return cacheData;
    }

    /// <summary>
    /// On first use, reads the coefficient for each of the four positions from the parameter table
    /// and caches it as a float. Any other position gives 0.
    /// </summary>
    private float GetEquipmentPartCoefficient(proto_structs.EquipmentPostion position) {
        switch (position) {
            case proto_structs.EquipmentPostion.ARMOR:
                if (!equipmentPartCoefficient.ContainsKey(proto_structs.EquipmentPostion.ARMOR)) {
                    equipmentPartCoefficient.Add(proto_structs.EquipmentPostion.ARMOR,
                            System.Convert.ToSingle((parameter.GetInstance("armor_coefficient").parameter_value)));
                }
                return equipmentPartCoefficient[proto_structs.EquipmentPostion.ARMOR];
            case proto_structs.EquipmentPostion.HELMET:
                if (!equipmentPartCoefficient.ContainsKey(proto_structs.EquipmentPostion.HELMET)) {
                    equipmentPartCoefficient.Add(proto_structs.EquipmentPostion.HELMET,
                            System.Convert.ToSingle((parameter.GetInstance("helmet_coefficient").parameter_value)));
                }
                return equipmentPartCoefficient[proto_structs.EquipmentPostion.HELMET];
            case proto_structs.EquipmentPostion.SHOE:
                if (!equipmentPartCoefficient.ContainsKey(proto_structs.EquipmentPostion.SHOE)) {
                    equipmentPartCoefficient.Add(proto_structs.EquipmentPostion.SHOE,
                            System.Convert.ToSingle((parameter.GetInstance("shoe_coefficient").parameter_value)));
                }
                return equipmentPartCoefficient[proto_structs.EquipmentPostion.SHOE];
            case proto_structs.EquipmentPostion.WEAPON:
                if (!equipmentPartCoefficient.ContainsKey(proto_structs.EquipmentPostion.WEAPON)) {
                    equipmentPartCoefficient.Add(proto_structs.EquipmentPostion.WEAPON,
                            System.Convert.ToSingle((parameter.GetInstance("weapon_coefficient").parameter_value)));
                }
                return equipmentPartCoefficient[proto_structs.EquipmentPostion.WEAPON];
        }
        return 0f;
    }


    /// <summary>
    /// While dirty, rebuilds the best unworn item for each position, ranked by quality, then star,
    /// then level, then createdAt, with the later creation winning the last tie. When all four tie,
    /// the earlier item in the list stays.
    /// </summary>
    public Dictionary<EquipmentPostion, Equipment> GetBestEquipmentNotWear() {
        if (isbestEquipmentNotWearDirty) {
            bestEquipmentNotWear.Clear();

            for (int i = 0; i < EquipmentList.Count; i++) {
                Equipment eq = EquipmentList[i];
                if (eq.isEquiped == false) {
                    EquipmentPostion pos = eq.position;
                    if (!bestEquipmentNotWear.ContainsKey(pos)) {
                        bestEquipmentNotWear.Add(pos, eq);
                    } else {
                        // 查找最好的装备
                        Equipment eqBest = bestEquipmentNotWear[pos];
                        // 按照 品阶 > 精炼 > 等级 > 创建时间
                        if (eq.quality > eqBest.quality ||
                            (eq.quality == eqBest.quality && eq.star > eqBest.star) ||
                            (eq.quality == eqBest.quality && eq.star == eqBest.star && eq.level > eqBest.level) ||
                            (eq.quality == eqBest.quality && eq.star == eqBest.star && eq.level == eqBest.level && eq.createdAt > eqBest.createdAt)) {
                            bestEquipmentNotWear[pos] = eq;
                        }
                    }
                }
            }

            isbestEquipmentNotWearDirty = false;
        }
        return bestEquipmentNotWear;
    }

    /// <summary>
    /// Scans the unworn records of one position with the same ranking minus createdAt, so ties keep
    /// the first item in list order. Returns null when the position has no unworn item.
    /// </summary>
    public Equipment GetBestEquipmentByPosition(EquipmentPostion position) {
        Equipment bestET = null;
        for (int i = 0; i < EquipmentList.Count; i++) {
            Equipment et = EquipmentList[i];
            if (et.isEquiped == false && et.position == position) {
                if (bestET == null) {
                    bestET = et;
                    continue;
                }
                // 查找最好的装备
                // 按照 品阶 > 精炼 > 等级
                if (et.quality > bestET.quality ||
                    (et.quality == bestET.quality && et.star > bestET.star) ||
                    (et.quality == bestET.quality && et.star == bestET.star && et.level > bestET.level)) {
                    bestET = et;
                }
            }
        }
        return bestET;
    }
    #endregion

    /// <summary>
    /// Builds the sprite name from the quality and the position's enum name, for example
    /// Equipment_3_WEAPON.
    /// </summary>
    public static string GetEquipmentIconName(int quality, EquipmentPostion position) {
        return "Equipment_" + quality + "_" + position;
    }

    public static string GetEquipmentFragmentIconName(EquipmentPostion position) {
        return "EquipmentFragment_" + position;
    } 

    #region item stone
    /// <summary>
    /// Looks up the item row for lucky_stone_ plus quality and the player's count of it; shop is
    /// left null.
    /// </summary>
    public ItemVO GetStoneItemVO(int quality) {
        ItemVO vo = new ItemVO();

        string itemName = STONE_NAME + quality;
        vo.item = item.GetInstance(itemName);
        vo.shop = null;
        vo.ownCnt = App.ProxyMgr.PlayerItemProxy.GetItemCount(itemName);

        return vo;
    }
    #endregion

    #region equipment Desc
    /// <summary>
    /// Localizes the same suffix key that GenEquipmentCacheData stores as nameKey.
    /// </summary>
    public static string GetEquipmentName(int quality, EquipmentPostion position) {
        return DI18n.T("general.equipment." + quality + "_" + position + ".suffix");
    }

    public static string GetEquipmentFragmentName(int quality, EquipmentPostion position) {
        return DI18n.T("general.equipment_fragment." + quality + "_" + position + ".suffix");
    }

    public static string GetEquipmentDesc(int quality, EquipmentPostion position) {
        return DI18n.T("general.equipment." + quality + "_" + position + ".desc");
    }

    /// <summary>
    /// Passes the number of fragments per compose for this quality into the translation as
    /// piece_number.
    /// </summary>
    public static string GetEquipmentFragmentDesc(int quality, EquipmentPostion position) {
        var dict = new Dictionary<string, object>();
        dict.Add("piece_number", equipment_stats.GetInstance(quality).equipment_exchange_fragment);
        return DI18n.T("general.equipment_fragment." + quality + "_" + position + ".desc", dict);
    }
    #endregion
}
