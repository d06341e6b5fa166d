/*
 * Sends troops from the player's city to the alliance stronghold at the Coord passed to OnOpen. On
 * open it starts a path calculation, and getSoldierTransportTimeDone turns the path into a travel
 * time and posts AllianceTransportSoldierTimeEnd, which onTransportTimeEnd writes to the time
 * label. RefreshTroopStats rebuilds the list of troops with units to spare, both on open and on
 * every UnitListReceived. The transport button checks for an existing troop transport march and
 * for stronghold garrison room before sending View.soldierList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class AllianceTransportSoldierMediator : Mediator<AllianceTransporSoldierDialog>
{
    /// <summary>
    /// Both are set in OnOpen: aim is the target and playerCity is the path start used for the
    /// request.
    /// </summary>
    Coord playerCity;
    Coord aim;

    public AllianceTransportSoldierMediator() { }

    public override void OnRegister()
    {
        base.OnRegister();

        // The selection containers are replaced with empty ones each time the mediator registers.
        View.soldierList = new Dictionary<string, proto_structs.Unit>();
        View.infantryList = new Unit();
        View.pikemanList = new Unit();
        View.cavalryList = new Unit();
        View.archerList = new Unit();
        UIEventListener.Get(View.btnTransport.gameObject).onClick =
            new UIEventListener.VoidDelegate(OnClickTransport);
        UIEventListener.Get(View.btnTrainSoldier.gameObject).onClick =
            new UIEventListener.VoidDelegate(OnClickTrainSoldier);
        AddListener(EventId.AllianceTransportSoldierTimeEnd, onTransportTimeEnd);
        AddListener(EventId.UnitListReceived, OnUnitListReceived);
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        this.aim = (Coord)param;
        playerCity = App.ProxyMgr.CityProxy.city.Coord();

        View.Init();
        View.ChangeBtnAction(0);

        // The path result comes back later through getSoldierTransportTimeDone.
        App.ProxyMgr.MapProxy.StartCalcNewPath(playerCity, aim, getSoldierTransportTimeDone, null);

        RefreshTroopStats();
    }

    void OnUnitListReceived(object param)
    {
        RefreshTroopStats();
    }

    public void RefreshTroopStats()
    {
        List<TroopVO> currentSoldierList = new List<TroopVO>();
        Dictionary<string, Dictionary<int, TroopVO>> curSoldierList_Type_Level = new Dictionary<string, Dictionary<int, TroopVO>>();

        // AvailableTroops maps troop type to level to count, and each level entry becomes one
        // TroopVO.
        foreach (var item in App.ProxyMgr.TroopProxy.AvailableTroops)
        {
            foreach (var t in item.Value)
            {
                TroopVO data = new TroopVO();
                data.troopType = item.Key;
                data.troopName = item.Key.ToString().ToLower();
                data.troopLevel = t.Key;
                data.ownCount = t.Value;
                currentSoldierList.Add(data);

                if (!curSoldierList_Type_Level.ContainsKey(data.troopName))
                {
                    curSoldierList_Type_Level.Add(data.troopName, new Dictionary<int, TroopVO>());
                }

                curSoldierList_Type_Level[data.troopName].Add(data.troopLevel, data);
            }
        }

        // Drops entries whose ownCount equals inTeamCount, leaving only troops with units to
        // spare.
        currentSoldierList.RemoveAll(tvo =>
        {
            return tvo.ownCount - tvo.inTeamCount == 0 ? true : false;
        });

        // With nothing to send, the list is hidden and a message and a train button are shown
        // instead.
        if (currentSoldierList.Count == 0)
        {
            Utils.SetActive(View.btnTrainSoldier.gameObject, true);
            Utils.SetActive(View.lblNoSoldier.gameObject, true);
            Utils.SetActive(View.SoldierList.gameObject, false);
            View.lblNoSoldier.text = DI18n.T("dialog.send_troop.no_troop");
        }
        else
        {
            Utils.SetActive(View.btnTrainSoldier.gameObject, false);
            Utils.SetActive(View.lblNoSoldier.gameObject, false);
            Utils.SetActive(View.SoldierList.gameObject, true);
        }

        currentSoldierList.Sort(TroopVO.CompareTroopByLevel);

        View.SetStatsData(currentSoldierList);
    }

    void onTransportTimeEnd(object obj)
    {
        string time = obj as string;
        View.lblTransportTime.text = time;
    }

    public void getSoldierTransportTimeDone(List<Coord> coords, string key)
    {
        // Distance is the number of coordinates on the path.
        View.distance = coords.Count;
        string time;
        if (View.ifSelectSoldier == false)   //没有派遣士兵的计时
        {
            // A fixed speed is used before any soldier is picked: a 100-coordinate path gives
            // ceil(3600*100/200 + 2) = 1802 seconds.
            int speed = 200;
            time = (TimeFormatter.FormatH2M2S2Trim(
                Mathf.CeilToInt((float)3600 * View.distance / speed + 2), -1));
        }
        else             // 计算派兵的计时
        {
            // With soldiers picked, the march proxy works out the time from the distance and the
            // selection.
            time = App.ProxyMgr.MarchTeamProxy.GetMarchTime(View.distance, View.soldierList, true);
        }
        // The time is posted rather than set directly, so the label is updated by
        // onTransportTimeEnd.
        App.EventMgr.Post(EventId.AllianceTransportSoldierTimeEnd, time);
    }

    #region onClick
    private void OnClickTransport(GameObject Obj)
    {
        // Check if player has march in progress for the destination
        bool canTransport = true;
        string errMessage = string.Empty;
        var marches = App.ProxyMgr.MarchProxy.AllMarches;
        // Any troop transport march already owned by this player blocks a new one.
        foreach (var march in marches.Values)
        {
            if (march.MarchInfo.marchType == proto_structs.MarchType.ALLIANCE_TERRITORY_TRANS_TROOP_MARCH
                 && march.MarchInfo.playerInfo.rpPlayerInfo.playerId.Equals(App.ProxyMgr.PlayerProxy.playerId))
            {
                canTransport = false;
                errMessage = DI18n.T("popup.send_troop.march_limit");
                break;
            }
        }

        if (canTransport)
        {
            var allianceBuildings = App.ProxyMgr.AllianceTerritoryProxy.allianceTerritoryList.list;
            for (int i = 0; i < allianceBuildings.Count; i++)
            {
                // Finds the alliance building at the target. If it has no stronghold, the click
                // only logs and returns, leaving the dialog open.
                if((long)allianceBuildings[i].x == aim.x && (long)allianceBuildings[i].y == aim.y)
                {
                    if(allianceBuildings[i].stronghold == null)
                    {
                        Debug.Log(" DESTINATION IS NOT STRONGHOLD !!! ");
                        return;
                    }

                    // The existing garrison plus the sum of slider values must stay within the
                    // garrison limit; for example, 900 stationed and 200 picked against a limit of
                    // 1000 blocks the send.
                    int totalArmyNum = App.ProxyMgr.AllianceTerritoryProxy.CountTotalStrongHoldArmyNum(allianceBuildings[i].stronghold);
                    int curArmyNum = 0;
                    for(int j = 0 ; j < View._sliderValues.Count ; j++)
                    {
                        curArmyNum += (int)View._sliderValues[j];
                    }

                    if((totalArmyNum + curArmyNum) > App.ProxyMgr.AllianceTerritoryProxy.GetStrongHoldGarrisonArmLimit())
                    {
                        canTransport = false;
                        // A message already chosen is kept rather than overwritten.
                        errMessage = string.IsNullOrEmpty(errMessage)
                                    ? DI18n.T("popup.send_troop.troop_pond_limit")
                                    : errMessage;
                    }
                }
            }
        }

        // On any failure the dialog closes first and the error popup opens after it.
        if(canTransport == false)
        {
            var request = new GUIMgr.GUIDialogCloseRequest();
            request.dialogId = GUIDialogId.AllianceTransportSoldier;
            request.afterClosed = () =>
            {
                App.GUIMgr.OpenConfirmation(errMessage, null);
            };
            App.GUIMgr.CloseDialog(request);
            return;
        }

        // The view refreshes its transport list before soldierList is sent.
        View.UpdateTransList();

        App.ProxyMgr.AllianceProxy.RequestSoldierTransport(
            playerCity, aim, View.soldierList, () =>
            {
            });


        View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore, null);
    }

    private void OnClickTrainSoldier(GameObject obj)
    {
        // Closes this dialog and opens troop training for the infantry camp.
        View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore, null);

        BuildingInfoDisplayVO vo = new BuildingInfoDisplayVO();
        vo.name = BuildingType.InfantryCamp.ToString().ToLower();
        App.GUIMgr.MainChrome.OpenEventMenu(
            new object[] { GUIViewId.TroopTrainingView, vo, false });
    }
    #endregion
}
