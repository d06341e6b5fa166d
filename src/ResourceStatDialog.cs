/*
 * Builds a ten-row resource statistics table for silver, food and wood and shows it in a recycling
 * ListView. Init wires the proxies, the buttons and the ListView callbacks. SetData then
 * recomputes every row from the city, VIP, research and buff proxies and reloads the list, and the
 * mediator calls the two in that order. Rows are taken from a pool of deactivated items or cloned
 * from the hidden template, and rows the list returns go back into the pool. The add buttons only
 * forward the resource type through CallbackAddRes, and Dispose detaches the button handlers and
 * empties the pool and the rows.
 */
using System;
using System.Collections.Generic;
using SLua;
using UnityEngine;
using ProtoBuf;
using proto_structs;
using GDSKit;

public class ResourceStatDialog : GUIDialog
{
   /// <summary>
   /// Scale for fractional bonus rates, which are multiplied by it and truncated to ulong: a 0.25
   /// bonus becomes 250, and 0.0004 becomes 0.
   /// </summary>
   public const ulong MULTIPLIER = 1000;
   /// <summary>
   /// The three add buttons invoke this with the clicked resource type. It is called without a null
   /// check, so it must be assigned before any of them is clicked.
   /// </summary>
   public Action<CityProxy.ResType> CallbackAddRes;

   public UILabel labelTitle;
   public UILabel labelDesc;
   public UIButton buttonTooltip;
   public ResourceStatItem itemTemplate;

   public float ITEM_HEIGHT = 100;

   public ListView listView;
   public UIButton buttonAddSilver;
   public UIButton buttonAddFood;
   public UIButton buttonAddWood;

   /// <summary>
   /// Inactive row objects kept for reuse. The ListView pulls a row from here when it needs one and
   /// pushes it back when the row leaves view.
   /// </summary>
   Queue<ResourceStatItem> itemPool = new Queue<ResourceStatItem>();

   /// <summary>
   /// Rows backing the ListView, where index i maps to row i on screen. SetData rebuilds the whole
   /// list.
   /// </summary>
   List<ResourceStat> statList = new List<ResourceStat>();

   CityProxy cityProxy;
   VIPProxy vipProxy;
   ResearchProxy researchProxy;
   BuffDataProxy buffDataProxy;

   public void Init()
   {
      cityProxy = App.ProxyMgr.CityProxy;
      vipProxy = App.ProxyMgr.VIPProxy;
      researchProxy = App.ProxyMgr.ResearchProxy;
      buffDataProxy = App.ProxyMgr.BuffDataProxy;

      labelTitle.text = DI18n.T("dialog.resource_statistics.title");
      labelDesc.text = DI18n.T("dialog.resource_statistics.desc");

      UIEventListener.Get(buttonTooltip.gameObject).onClick = OnTooltipClick;
      UIEventListener.Get(buttonAddSilver.gameObject).onClick = OnAddSilver;
      UIEventListener.Get(buttonAddFood.gameObject).onClick = OnAddFood;
      UIEventListener.Get(buttonAddWood.gameObject).onClick = OnAddWood;

      // The template only serves as the clone source, so it stays hidden; clones are activated
      // when they are handed to the list.
      itemTemplate.gameObject.SetActive(false);

      listView.getItemCountHandler = () =>
      {
         return statList.Count;
      };
      listView.getItemHandler = (index) =>
      {
         ResourceStatItem item = null;
         // Init on a row runs only when the row is first cloned, not when a pooled row is reused.
         if (itemPool.Count > 0) item = itemPool.Dequeue();
         else
         {
            GameObject go = Instantiate(itemTemplate.gameObject);
            item = go.GetComponent<ResourceStatItem>();
            item.Init();
         }
         item.gameObject.SetActive(true);
         return item.gameObject;
      };
      listView.getItemHeightHandler = (index) =>
      {
         return ITEM_HEIGHT;
      };
      listView.returnItemHandler = (go, index) =>
      {
         go.SetActive(false);
         ResourceStatItem item = go.GetComponent<ResourceStatItem>();
         itemPool.Enqueue(item);
      };
      // The index comes from the ListView and is assumed to be within statList, whose count the
      // ListView reads through the count handler.
      listView.updateItemDataHandler = (go, index) =>
      {
         ResourceStatItem item = go.GetComponent<ResourceStatItem>();
         ResourceStat stat = statList[index];
         item.SetData(stat);
      };
   }

   public void SetData()
   {
      // Rows are rebuilt from scratch in a fixed order: stock totals, unprotected and robbable
      // amounts, three hourly production rows, then four bonus rows scaled by MULTIPLIER. The
      // bonus rows set the fourth flag to true and the production rows set the fifth.
      statList.Clear();
      statList.Add(new ResourceStat("dialog.resource_statistics.sum_all",
         GetTotalResource(CityProxy.ResType.SILVER),
         GetTotalResource(CityProxy.ResType.FOOD),
         GetTotalResource(CityProxy.ResType.WOOD),
         false,
         false)
      );

      statList.Add(new ResourceStat("dialog.resource_statistics.unprotected",
         GetUnprotectedResource(CityProxy.ResType.SILVER),
         GetUnprotectedResource(CityProxy.ResType.FOOD),
         GetUnprotectedResource(CityProxy.ResType.WOOD),
         false,
         false)
      );

      statList.Add(new ResourceStat("dialog.resource_statistics.can_rob",
         GetHijackResource(CityProxy.ResType.SILVER),
         GetHijackResource(CityProxy.ResType.FOOD),
         GetHijackResource(CityProxy.ResType.WOOD),
         false,
         false)
      );

      statList.Add(new ResourceStat("dialog.resource_statistics.sum_produce",
         GetTotalProduceRate(CityProxy.ResType.SILVER),
         GetTotalProduceRate(CityProxy.ResType.FOOD),
         GetTotalProduceRate(CityProxy.ResType.WOOD),
         false,
         true)
      );

      statList.Add(new ResourceStat("dialog.resource_statistics.base_city_produce",
         GetMainProduceRate(CityProxy.ResType.SILVER),
         GetMainProduceRate(CityProxy.ResType.FOOD),
         GetMainProduceRate(CityProxy.ResType.WOOD),
         false,
         true)
      );

      statList.Add(new ResourceStat("dialog.resource_statistics.base_outpost_produce",
         GetOuterProduceRate(CityProxy.ResType.SILVER),
         GetOuterProduceRate(CityProxy.ResType.FOOD),
         GetOuterProduceRate(CityProxy.ResType.WOOD),
         false,
         true)
      );

      statList.Add(new ResourceStat("dialog.resource_statistics.buff_outpost",
         GetOuterAdditive(CityProxy.ResType.SILVER),
         GetOuterAdditive(CityProxy.ResType.FOOD),
         GetOuterAdditive(CityProxy.ResType.WOOD),
         true,
         false)
      );

      statList.Add(new ResourceStat("dialog.resource_statistics.buff_vip",
         GetVIPAdditive(CityProxy.ResType.SILVER),
         GetVIPAdditive(CityProxy.ResType.FOOD),
         GetVIPAdditive(CityProxy.ResType.WOOD),
         true,
         false)
      );

      statList.Add(new ResourceStat("dialog.resource_statistics.buff_research",
         GetResearchAdditive(CityProxy.ResType.SILVER),
         GetResearchAdditive(CityProxy.ResType.FOOD),
         GetResearchAdditive(CityProxy.ResType.WOOD),
         true,
         false)
      );

      ulong silver = GetOtherAdditive(CityProxy.ResType.SILVER);
      ulong food = GetOtherAdditive(CityProxy.ResType.FOOD);
      ulong wood = GetOtherAdditive(CityProxy.ResType.WOOD);
      statList.Add(new ResourceStat("dialog.resource_statistics.buff_others",
         silver,
         food,
         wood,
         true,
         false)
      );

      // Reload after the list is filled, so the ListView re-reads the count and rebinds the
      // visible rows to the new entries.
      listView.ReloadData();
   }

   public void Dispose()
   {
      // Pooled rows are only dereferenced here. Init must set the handlers cleared below again
      // before the dialog is used.
      itemPool.Clear();
      statList.Clear();

      UIEventListener.Get(buttonTooltip.gameObject).onClick = null;
      UIEventListener.Get(buttonAddSilver.gameObject).onClick = null;
      UIEventListener.Get(buttonAddFood.gameObject).onClick = null;
      UIEventListener.Get(buttonAddWood.gameObject).onClick = null;
   }

   void OnTooltipClick(GameObject go)
   {
      App.GUIMgr.OpenDialog(
         GUIDialogId.CommonInfoTip,
         DI18n.T("hints.resource_statistics"),
         null,
         null,
         GUIMgr.GUIDialogWaitOption.Inherited
      );
   }

   void OnAddSilver(GameObject go)
   {
      CallbackAddRes(CityProxy.ResType.SILVER);
   }

   void OnAddFood(GameObject go)
   {
      CallbackAddRes(CityProxy.ResType.FOOD);
   }

   void OnAddWood(GameObject go)
   {
      CallbackAddRes(CityProxy.ResType.WOOD);
   }

   ulong GetTotalResource(CityProxy.ResType resType)
   {
      ulong quantity = cityProxy.GetResource(resType);
      return quantity;
   }

   ulong GetUnprotectedResource(CityProxy.ResType resType)
   {
      ulong total = cityProxy.GetResource(resType);
      ulong protect = cityProxy.GetResourceProtectLimit(resType);

      // Clamped because ulong subtraction would wrap: 1200 stored with 800 protected gives 400,
      // while 500 stored gives 0.
      return total > protect ? (total - protect) : 0;
   }

   ulong GetHijackResource(CityProxy.ResType resType)
   {
      ulong unprotectQuantity = GetUnprotectedResource(resType);
      int hijackRatio = cityProxy.GetResCollectableOfType(resType);

      // The robbable amount comes from the Lua function CalculateHijackRescource, given the
      // unprotected amount and the collectable ratio. Its double result is truncated, so 412.9
      // shows as 412.
      LuaTable hijackFormula = LuaGameManager.instance().GetState().getTable("hijackFormula");
      double hijackQuantity = (double)hijackFormula.invoke("CalculateHijackRescource", new object[] { unprotectQuantity, hijackRatio });
      return (ulong)hijackQuantity;
   }

   ulong GetTotalProduceRate(CityProxy.ResType resType)
   {
      // Turns the per-second rate into a per-hour rate and rounds it: 0.5 per second gives 1800.
      // Unlike the main and outer rows, this call passes true as its third argument.
      return (ulong)Math.Round(cityProxy.GetProductRateOfType(resType, CityProxy.CityFilterType.All, true) * 3600d);
   }

   ulong GetMainProduceRate(CityProxy.ResType resType)
   {
      return (ulong)Math.Round(cityProxy.GetProductRateOfType(resType, CityProxy.CityFilterType.Main, false) * 3600d);
   }

   ulong GetOuterProduceRate(CityProxy.ResType resType)
   {
      return (ulong)Math.Round(cityProxy.GetProductRateOfType(resType, CityProxy.CityFilterType.Outer, false) * 3600d);
   }

   ulong GetOuterAdditive(CityProxy.ResType resType)
   {
      return (ulong)(cityProxy.GetOuterCityResAdditive(resType) * MULTIPLIER);
   }

   ulong GetVIPAdditive(CityProxy.ResType resType)
   {
      int vipLevel = vipProxy.VIPLevel();
      // VIP level 0 gives no bonus, and a level with no table entry also yields 0.
      vip vipEntry = vipLevel > 0 ? vip.GetInstance(vipLevel) : null;
      if (null != vipEntry)
      {
         float additive = 0f;
         // Resource types other than the three listed leave additive at 0.
         switch (resType)
         {
            case CityProxy.ResType.SILVER:
               additive = vipEntry.silver_production_speed;
               break;
            case CityProxy.ResType.FOOD:
               additive = vipEntry.food_production_speed;
               break;
            case CityProxy.ResType.WOOD:
               additive = vipEntry.wood_production_speed;
               break;
         }

         return (ulong)(additive * MULTIPLIER);
      }

      return 0;
   }

   ulong GetResearchAdditive(CityProxy.ResType resType)
   {
      return (ulong)(researchProxy.GetProduceBuff(resType) * MULTIPLIER);
   }

   ulong GetOtherAdditive(CityProxy.ResType resType)
   {
      // Sum of the three separately shown bonuses, each already scaled and truncated.
      ulong additive = GetOuterAdditive(resType) + GetVIPAdditive(resType) + GetResearchAdditive(resType);

      ulong buffs = (ulong)(buffDataProxy.GetResourceProduceBuff(resType) * MULTIPLIER);

      // The remainder of the total buff over the shown bonuses, floored at 0 to avoid ulong wrap:
      // a total of 350 against 100+150+50 gives 50, while a total of 250 gives 0.
      if (buffs <= additive)
      {
         return 0;
      }

      return buffs - additive;
   }
}
