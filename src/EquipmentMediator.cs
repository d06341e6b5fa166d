/*
 * Connects the equipment dialog to application events. OnRegister subscribes handlers that pass
 * each event's data to the view, OnOpen sets up the view from a three-part parameter, and OnRemove
 * disposes the view. The lucky-stone return and new-equipment handlers do not show their toasters
 * at once. They store a callback in CallbackAnimEnds for the view to run later.
 */
using UnityEngine;
using proto_structs;
using System;
using System.Collections.Generic;

public class EquipmentMediator : Mediator<EquipmentDialog>
{
    private EquipmentProxy proxy;
    public override void OnRegister()
    {
        base.OnRegister();

        proxy = App.ProxyMgr.EquipmentProxy;

        AddListener(EventId.EquipmentListUpdated, OnEquipmentListUpdated);
        AddListener(EventId.EquipmentFragmentListUpdated, OnFragmentListUpdated);
        AddListener(EventId.EquipmentInfoUpdated, OnInfoUpdated);
        AddListener(EventId.EquipmentLuckyStoneCountUpdated, OnLuckyStoneCountUpdated);
        AddListener(EventId.EquipmentReturnLuckyStone, OnReturnLuckyStone);
        AddListener(EventId.NewEquipments, OnNewEquipments);
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        // Item1 is the source type, Item2 the equipment list argument and Item3 the general id;
        // Init runs before any of these setters.
        var sourceTuple = param as Tupple<EquipmentDialog.SourceType, string, string>;

        View.Init();
        View.SetSource(sourceTuple.Item1);
        View.SetEquipmentListData(sourceTuple.Item2);
        View.SetSourceGeneralId(sourceTuple.Item3);
    }

    public override void OnRemove()
    {
        base.OnRemove();
        View.Dispose();
    }

    private void OnEquipmentListUpdated(object param)
    {
        View.SetEquipmentListData(null);
    }

    private void OnInfoUpdated(object param)
    {
        var equipment = param as Equipment;
        View.SetInfoData(equipment);
    }

    private void OnFragmentListUpdated(object param)
    {
        View.SetFragmentListData();
    }

    private void OnLuckyStoneCountUpdated(object param)
    {
        // The event parameter must be a boxed int, or the cast throws.
        var count = (int)param;
        View.SetLuckyStoneCount(count);
    }

    private void OnReturnLuckyStone(object param)
    {
        // The parameter is captured and read only when the callback runs. Each entry of rp.list
        // becomes one normal-item drop with that entry's type and count.
        Action callback = () =>
        {
            var rp = param as RpRetnLuckyStoneInfo;
            var info = new MailRewardToaster.MailAttachmentToasterInfo();

            info.title = DI18n.T("popup.melting.get_stone");
            var vos = new List<DropItemVO>();

            for (int i = 0; i < rp.list.Count; i++)
            {
                var lsInfo = rp.list[i];
                var vo = DropItemVO.CreatDropItemVO(ItemType.ITEM_NORMAL, lsInfo.type, lsInfo.count, 
                    DropItemVO.DropStyle.CountBelowIcon, true, false);
                vos.Add(vo);
            }

            info.dropVOs = vos;

            App.GUIMgr.ShowToaster(info, false);
        };

        // Assigning replaces any callback still waiting, including one set by OnNewEquipments.
        View.CallbackAnimEnds = callback;
    }

    private void OnNewEquipments(object param)
    {
        Action callback = () =>
        {
            var newList = param as List<Equipment>;
            var info = new MailRewardToaster.MailAttachmentToasterInfo();
            info.title = DI18n.T("toaster.general_equipment.composite.get");
            var vos = new List<DropItemVO>();

            for (int i = 0; i < newList.Count; ++i)
            {
                var newEquip = newList[i];
                // The name comes from the equipment's quality and position, and each new piece
                // counts as one drop.
                string equipName = proxy.GetEquipmentName((int)newEquip.quality, (int)newEquip.position);
                var vo = DropItemVO.CreatDropItemVO(ItemType.ITEM_EQUIPMENT, equipName, 1,
                    DropItemVO.DropStyle.CountBelowIcon, true, false);
                vos.Add(vo);
            }

            info.dropVOs = vos;

            App.GUIMgr.ShowToaster(info, false);
        };

        View.CallbackAnimEnds = callback;
    }
}
