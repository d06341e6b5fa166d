/*
 * Lists the player's items of one type, optionally narrowed to one subtype and sorted by
 * item_order, and lets the player use them. OnOpen reads the type and subtype from a Tupple param.
 * The list is rebuilt from PlayerItemProxy on open, on item updates and after a direct use
 * succeeds. An item owned only once is used straight away with a single request, while larger
 * stacks open the item operation dialog.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SLua;
using UnityEngine;
using ProtoBuf;
using proto_structs;
using GDSKit;

public class ResourceUseMediator : Mediator<ResourceUseDialog>
{
   /// <summary>
   /// -1 means no subtype filter; OnOpen overwrites it from the param.
   /// </summary>
   int subType = -1;
   PlayerItemType itemType;

   public override void OnRegister()
   {
      base.OnRegister();
      UIEventListener.Get(View.btnComfirm).onClick = OnComfirmNoItem;
      AddListener(EventId.PlayerItemsUpdated, HandleItemUpdated);
   }

   public override void OnOpen(object param)
   {
      base.OnOpen(param);
      // The param must be a Tupple of type and subtype. Any other object makes typeInfo null, and
      // the next line throws.
      Tupple<PlayerItemType, int> typeInfo = param as Tupple<PlayerItemType, int>;
      itemType = typeInfo.Item1;
      subType = typeInfo.Item2;

      List < ItemVO > items = GetItemList();

      View.CallbackUse = OnUse;

      View.Init();
      View.SetData(items);
   }

   public override void OnRemove()
   {
      UIEventListener.Get(View.btnComfirm).onClick = null;
      View.Dispose();

      base.OnRemove();
   }

   /// <summary>
   /// Closes the dialog once no matching packs remain, otherwise refreshes the list; either way it
   /// tells the stat screen to recompute.
   /// </summary>
   void HandleItemUpdated(object param)
   {
      List<ItemVO> items = GetItemList();
      if (items.Count == 0)
      {
         App.EventMgr.Post(EventId.ResourceStatUpdate, null);
         View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore);
      }
      else
      {
         View.SetData(items);
         App.EventMgr.Post(EventId.ResourceStatUpdate, null);
      }
   }

   void OnUse(ItemVO itemVO)
   {
      // With one item or fewer, one unit is used directly; stacks go to the operation dialog
      // instead.
      if (itemVO.ownCnt <= 1)
      {
         SocketMgr.SuccessCallback successHandler = () =>
         {
            List<ItemVO> items = GetItemList();
            View.SetData(items);
            App.EventMgr.Post(EventId.ResourceStatUpdate, null);
         };
         SocketMgr.FailCallbak failHandler = () =>
         {
            //use item failed, nothing to do here
         };

         // The use arguments carry the current city id, serialized with protobuf-net into a byte
         // array.
         var argsObj = new proto_structs.ResourceItemArgs();
         argsObj.cityId = App.ProxyMgr.CityProxy.city.id;
         using (var memStream = new MemoryStream())
         {
            Serializer.Serialize<proto_structs.ResourceItemArgs>(memStream, argsObj);
            App.ProxyMgr.PlayerItemProxy.UseItem(itemVO.item.item_name, 1, memStream.ToArray(), successHandler, failHandler);
         }
      }
      else
      {
         ItemOperationVO itemOpDetail = new ItemOperationVO();
         itemOpDetail.opType = ItemOperationType.Use;
         itemOpDetail.Item = itemVO;
         itemOpDetail.ItemType = 1; //OpUI_Use
         App.GUIMgr.OpenDialog(
            GUIDialogId.ItemOperation,
            itemOpDetail,
            null,
            null,
            GUIMgr.GUIDialogWaitOption.Inherited
         );
      }
   }

   List<ItemVO> GetItemList()
   {
      List<ItemVO> itemList = new List<ItemVO>();

      foreach (var kv in App.ProxyMgr.PlayerItemProxy.itemsDict)
      {
         item itemEntry = item.GetInstance(kv.Key);
         // Skips entries of another type, entries of another subtype when a filter is set, and
         // entries with no owned count.
         if (itemEntry.item_type != (int)itemType || (subType != -1 && itemEntry.parameter_1 != subType) || kv.Value <= 0)
         {
            continue;
         }

         ItemVO itemVO = new ItemVO();
         itemVO.item = itemEntry;
         itemVO.ownCnt = kv.Value;
         itemList.Add(itemVO);
      }

      itemList.Sort(CompareFunc);

      return itemList;
   }

   int CompareFunc(ItemVO voA, ItemVO voB)
   {
      // Sorts ascending by item_order: orders 3 and 7 give -4, so the order-3 item comes first.
      return voA.item.item_order - voB.item.item_order;
   }

   void OnComfirmNoItem(GameObject go)
   {
      View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore);
   }
}
