/*
 * Shows the dialog for founding a secondary city at a given index: the player picks economy or
 * military and sees the silver, food, wood and item costs. Each resource cost is coloured by
 * whether the city's current stock covers it. OuterCityCreateMediator.OnOpen calls Init with the
 * index, registers tutorial triggers on the two type frames and selects economy by default.
 * Clicking a frame sets outerCityType and dims the other card. The build button asks for
 * confirmation naming the chosen type, closes the dialog, requests creation, and on success
 * switches to the new city.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class OuterCityCreateDialog : GUIDialog
{
	/// <summary>
	/// Init sets the index; OnSelectFrame sets the type, and the build handler reads both.
	/// </summary>
	public int outerCityIndex { get; set; }
	public proto_structs.SatelliteCityType outerCityType { get; set; }

	private static readonly Color enoughColor = new Color(48f/255f, 1, 0f);
	private static readonly Color notEnoughColor = new Color(250.0f/255.0f, 120.0f/255.0f, 0f);

	public UILabel lblTitle;
	public UILabel lblTips;
	public UILabel lblRecommend;
	public GameObject goRecommendRoot; 

	public UILabel lblResCityTitle;
	public UISprite sprResDisplayImage;
	public UILabel lblResDescription;
	public UISprite sprbackimage1;

	public UILabel lblMilitaryCityTitle;
	public UISprite sprMilitaryDisplayImage;
	public UILabel lblMilitaryDescription;
	public UISprite sprbackimage2;
	
	public UILabel lblSilverCost;
	public UILabel lblFoodCost;
	public UILabel lblWoodCost;

	public GameObject goItemRoot;
    private DropItem dropItem;
	
	public UILabel lblCreateText;
	public UIButton btnCreate;

	public GameObject frame1;
	public GameObject frame2;
	public GameObject root1;
	public GameObject root2;

	public void Init(int index)
	{
		outerCityIndex = index;
		
		lblTitle.text = DI18n.T("dialog.secondary_city.title");
		lblTips.text = DI18n.T("dialog.secondary_city.guide");
		lblResCityTitle.text = DI18n.T("building.economy_secondary_city.name");
		lblMilitaryCityTitle.text = DI18n.T("building.military_secondary_city.name");
		lblRecommend.text = DI18n.T("common.recommend");
		lblResDescription.text = DI18n.T("building.economy_secondary_city.desc");
		lblMilitaryDescription.text = DI18n.T("building.military_secondary_city.desc");
		lblCreateText.text = DI18n.T("button.build");

		// The recommended badge appears only for index 1, the same index that triggers the
		// first-creation prompt in the mediator.
		goRecommendRoot.SetActive(outerCityIndex == 1);

		// The button state comes from the proxy's own check, separate from the per-resource
		// colours worked out below.
		btnCreate.isEnabled = App.ProxyMgr.OuterCityProxy.IsHaveEnoughToCreateOuterCity(outerCityIndex);

		var outerCityInfo = GDSKit.secondary_city.GetInstance(outerCityIndex);

		lblSilverCost.text = outerCityInfo.need_silver.ToString();
		lblFoodCost.text = outerCityInfo.need_food.ToString();
		lblWoodCost.text = outerCityInfo.need_wood.ToString();

		// Green when the stock covers the need, orange when it does not; food and wood follow the
		// same rule.
		if (App.ProxyMgr.CityProxy.city.silver >= (ulong)outerCityInfo.need_silver)
		{
			lblSilverCost.color = enoughColor;
		}
		else
		{
			lblSilverCost.color = notEnoughColor;
		}

		if (App.ProxyMgr.CityProxy.city.food >= (ulong)outerCityInfo.need_food)
		{
			lblFoodCost.color = enoughColor;
		}
		else
		{
			lblFoodCost.color = notEnoughColor;
		}

		if (App.ProxyMgr.CityProxy.city.wood >= (ulong)outerCityInfo.need_wood)
		{
			lblWoodCost.color = enoughColor;
		}
		else
		{
			lblWoodCost.color = notEnoughColor;
		}

		// Only the first entry of need_item is displayed; with no required items, the slot is
		// hidden.
		goItemRoot.SetActive(outerCityInfo.need_item.Length > 0);
		if (outerCityInfo.need_item.Length > 0)
		{
			var dropVo = DropItemVO.CreatDropItemVO(proto_structs.ItemType.ITEM_NORMAL, outerCityInfo.need_item[0].name, outerCityInfo.need_item[0].num, DropItemVO.DropStyle.Cost);
            // The DropItem prefab is loaded asynchronously on first use and cached in dropItem;
            // later Init calls only update it. Load errors are ignored, so the slot stays empty on
            // failure.
            if (dropItem == null)
            {
                App.ResMgr.LoadAsync<GameObject>(this, "DropItem", delegate(GameObject obj)
                {
					GameObject tempGo = UnityEngine.GameObject.Instantiate(obj) as GameObject;
					dropItem = tempGo.GetComponent<DropItem>();
					Utils.AddChildAndReset(goItemRoot, tempGo);
					// Enlarges the cost count text on this instance before filling it.
					dropItem.lblCount_cost.fontSize = 50;
					dropItem.SetData(dropVo);
                }, delegate(string error) { });
            }
            else
            {
                dropItem.SetData(dropVo);
            }
		}
	}


}

public class OuterCityCreateMediator : Mediator<OuterCityCreateDialog>
{
	public override void OnRegister()
	{

		base.OnRegister();
		UIEventListener.Get(View.btnCreate.gameObject).onClick = delegate(GameObject go) 
		{

			var tokens = new Dictionary<string, object>();
			// Any selection other than economy is named as military in the confirmation text.
			if(View.outerCityType == proto_structs.SatelliteCityType.CITY_TYPE_ECONOMY)
			{
				tokens.Add("secondary_city_name", DI18n.T("building.economy_secondary_city.name"));
			}
			else
			{
				tokens.Add("secondary_city_name", DI18n.T("building.military_secondary_city.name"));
			}
			
			App.GUIMgr.OpenDialog(
            GUIDialogId.DoubleConfirm,
            new Tupple<string, Action>(DI18n.T("popup.secondary_city.build_confirm", tokens),
                () =>
                {
                    // The dialog closes before the creation request is sent; the callback below
                    // reads View properties set before closing.
                    View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore);
					App.ProxyMgr.OuterCityProxy.RequestCreateOuterCity(View.outerCityIndex, View.outerCityType,
						() => 
						{
							// Runs when the creation request reports success; once the switch to
							// the new city completes, the GUI wait flag is cleared.
							GameUtils.SwitchToOuterCity(View.outerCityIndex, null, () =>
							{
								App.GUIMgr.SetNeedWaitSomething(false);
							}, null);
							// 如果是推荐的卫星城，且还没有第一次创建，show吐槽
							if (View.outerCityIndex == 1 && !PlayerPrefs.HasKey("FirstOutCityCreated"))
							{
								// The PlayerPrefs key makes the comment prompt appear only on the
								// first creation of the recommended city on this device.
								PlayerPrefs.SetInt("FirstOutCityCreated", 1);
								// Set after starting the switch; the switch's completion callback
								// above clears it again.
								App.GUIMgr.SetNeedWaitSomething(true);
								App.GUIMgr.IsShouldPopComment();
							}
						});
                }
            ), null, null, GUIMgr.GUIDialogWaitOption.WaitForEndOfQueue);
		};

		UIEventListener.Get(View.frame1).onClick = delegate(GameObject go) 
		{
			OnSelectFrame(proto_structs.SatelliteCityType.CITY_TYPE_ECONOMY);
		};

		UIEventListener.Get(View.frame2).onClick = delegate(GameObject go) 
		{
			OnSelectFrame(proto_structs.SatelliteCityType.CITY_TYPE_MILITARY);
		};
	}

	public override void OnOpen(object param)
	{
		base.OnOpen(param);
		View.Init((int)param);

		// Tutorial hooks on the two type frames, so a guide step can point at either choice.
		FTEMask.AddTrigger("OuterCityCreateSelectEconomy", View.frame1, -1);
        FTEMask.AddTrigger("OuterCityCreateSelectMilitary", View.frame2, -1);

		// Selecting economy here makes outerCityType valid before any build click.
		OnSelectFrame(proto_structs.SatelliteCityType.CITY_TYPE_ECONOMY);
	}

	public void OnSelectFrame(proto_structs.SatelliteCityType cityType)
	{
		// selectColor and selectScale always go to the economy card and the normal pair to the
		// military card. Whichever type is not chosen gets grey (159/255) at 0.85 scale: choosing
		// military leaves economy grey at 0.85 and military white at 1.
		Color selectColor = Color.white;
		Color normalColor = Color.white;

		float selectScale = 1f;
		float normalScale = 1f;

		if(cityType == proto_structs.SatelliteCityType.CITY_TYPE_ECONOMY)
		{
			normalColor = new Color(159f/255f,159f/255f,159f/255f);
			normalScale = 0.85f;
		}
		else
		{
			selectColor = new Color(159f/255f,159f/255f,159f/255f);
			selectScale = 0.85f;
		}

		View.sprResDisplayImage.color = selectColor;
		View.lblResDescription.color = selectColor;
		View.sprbackimage1.color = selectColor;
		View.lblResCityTitle.color = selectColor;
		View.root1.gameObject.transform.localScale = new Vector3(selectScale,selectScale,selectScale);

		View.sprMilitaryDisplayImage.color = normalColor;
		View.lblMilitaryDescription.color = normalColor;
		View.sprbackimage2.color = normalColor;
		View.lblMilitaryCityTitle.color = normalColor;
		View.root2.gameObject.transform.localScale = new Vector3(normalScale,normalScale,normalScale);

		View.outerCityType = cityType;
	}
}
