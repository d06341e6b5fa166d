/*
 * Connects the resource statistics dialog to the rest of the game. On open it assigns the add
 * callback and runs Init then SetData, and on each ResourceStatUpdate event it recomputes the
 * rows. An add request opens the ResourceUse dialog with resource bundle items, filtered by a
 * subtype that depends on the resource.
 */
using SLua;
using UnityEngine;
using ProtoBuf;
using proto_structs;
using GDSKit;

public class ResourceStatMediator : Mediator<ResourceStatDialog>
{
   public override void OnRegister()
   {
      base.OnRegister();

      AddListener(EventId.ResourceStatUpdate, HandleUpdate);
   }

   public override void OnOpen(object param)
   {
      base.OnOpen(param);

      View.CallbackAddRes = OnAddRes;

      View.Init();
      View.SetData();
   }

   public override void OnRemove()
   {
      base.OnRemove();

      View.CallbackAddRes = null;
      View.Dispose();
   }

   void HandleUpdate(object param)
   {
      View.SetData();
   }

   void OnAddRes(CityProxy.ResType resType)
   {
      Tupple<PlayerItemType, int> param = new Tupple<PlayerItemType, int>();
      param.Item1 = PlayerItemType.ITEM_TYPE_RESOURCE_BUNDLE;
      param.Item2 = GetItemSubType(resType);
      App.GUIMgr.OpenDialog(
         GUIDialogId.ResourceUse,
         param,
         null,
         null,
         GUIMgr.GUIDialogWaitOption.Inherited
      );
   }

   /// <summary>
   /// ResourceUseMediator matches the returned value against parameter_1 of each item entry. Types
   /// not listed here give 0.
   /// </summary>
   int GetItemSubType(CityProxy.ResType resType)
   {
      switch (resType)
      {
         case CityProxy.ResType.SILVER:
            return 3;
         case CityProxy.ResType.FOOD:
            return 1;
         case CityProxy.ResType.WOOD:
            return 2;
      }
      return 0;
   }
}
