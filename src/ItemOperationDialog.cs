/*
 * Runs a buy or use dialog for one item with a count chooser, where the slider, plus and minus
 * buttons and typed input all set one chosen count. SetData copies the request into fields and
 * fills any field left at its sentinel (0, null or -1) from request.Item. RefreshItemDesc then
 * sets the count range and starting value, and RefreshItemPrice shows the currency icon and the
 * total. Each count change passes through RefreshItemCount or UpdateItemCount into
 * RefreshUIDependOnItemCount, which redraws the count, the optional tip and the price. The
 * function button returns the chosen count through CallbackOperation, which the owner must set.
 */
using GDSKit;
using System;
using System.Text;
using UnityEngine;

public class ItemOperationDialog : GUIDialog
{
	private DropItem mDropItem;
	public GameObject countSelector;
	public GameObject itemDesc;
	public GameObject btnFunction;
	public GameObject btnAdd;
	public GameObject btnSubstract;
	public GameObject itemTarget;
	public UILabel lblItemName;
	public UILabel lblItemDesc;
	public UILabel lblCount;
	public UILabel lblOwned;
	public UILabel lblBtnFunction;
	public UILabel lblPrice;
	public UISlider sldItemCount;
	public UIInput inputItemCount;
	public UISprite sprGold;
	public UISprite sprContribution;
	public UISprite sprGrowthPoint;
	public UISprite sprIntegral;
	public UILabel lblTip;
	public DropItem itemTemplate;
	private ItemOperationType opType;
	private int itemType;
	private string itemName;
	private ItemPriceType priceType;
	private int price;
	private int discountPrice;
	private int ownCount;
	private int maxCount;
	private int needCount;
	private string displayName;
	private string desc;
	private string operationBtnName;
	/// <summary>
	/// Optional; when it is set, each count change rewrites lblTip with the text it returns.
	/// </summary>
	private ItemOperationDialog.ItemUseTipHandler useTipHandler;
	public ItemOperationDialog.ItemOperationHandler CallbackOperation;
	/// <summary>
	/// True only while code writes the slider value, so the slider's change event does not rederive
	/// the count from that value.
	/// </summary>
	private bool _valueChangedInCode;
	/// <summary>
	/// The chosen count and its upper bound; the price totals and the callback both use
	/// sliderCount.
	/// </summary>
	private int sliderCount;
	private int sliderMaxCount;
	private item item;

	public ItemOperationDialog ()
	{
	}

	public void OnBtnFunctionClick ()
	{
		// Passes the dialog's current count; CallbackOperation must be assigned, or invoking the
		// null delegate throws.
		this.CallbackOperation (this.opType, this.item, this.sliderCount, this.needCount);
	}

	public void OnSubstractClick ()
	{
		// Minus stops at 1, so the count never drops below one item.
		if (this.sliderCount > 1) {
			this.sliderCount--;
			this.RefreshItemCount ();
		}
	}

	public void OnAddClick ()
	{
		// Plus stops at the range limit set by RefreshItemDesc.
		if (this.sliderCount < this.sliderMaxCount) {
			this.sliderCount++;
			this.RefreshItemCount ();
		}
	}

	public void OnSliderValueChanged ()
	{
		if (!this._valueChangedInCode) {
			this.UpdateItemCount ();
		}
	}

	/// <summary>
	/// Validator for the count input. It assumes the new character goes at the end of the text,
	/// parses the result and returns '\0' to reject the character when the number is outside 1 to
	/// sliderMaxCount. Example with a max of 20: text "1" plus '5' gives 15 and is kept, while
	/// another '5' gives 155 and is rejected.
	/// </summary>
	public char OnInputValidate (string text, int charIndex, char addedChar)
	{
		StringBuilder stringBuilder = new StringBuilder (text);
		stringBuilder.Append (addedChar);
		try {
			this.sliderCount = Convert.ToInt32 (stringBuilder.ToString ());
		} catch (Exception) {
			this.sliderCount = 0;
		}
		if (this.sliderCount < 1 || this.sliderCount > this.sliderMaxCount) {
			return '\0';
		}
		this.RefreshItemCount ();
		return addedChar;
	}

	public void OnInputCountChanged ()
	{
		// Reads the count label, clamps it into 1 to sliderMaxCount and writes the clamped value
		// back to the input, so "0" or non-numeric text becomes 1.
		try {
			this.sliderCount = Convert.ToInt32 (this.lblCount.text);
		} catch (Exception) {
			this.sliderCount = 0;
		}
		if (this.sliderCount < 1) {
			this.sliderCount = 1;
		} else if (this.sliderCount > this.sliderMaxCount) {
			this.sliderCount = this.sliderMaxCount;
		}
		this.inputItemCount.value = this.sliderCount.ToString ();
		this.RefreshItemCount ();
	}

	public void UpdateItemCount ()
	{
		// Maps the slider's 0 to 1 range onto 1 to sliderMaxCount and truncates; with a max of 11,
		// a value of 0.5 gives 1 + 10 × 0.5 = 6.
		this.sliderCount = (int)(1f + (float)(this.sliderMaxCount - 1) * this.sldItemCount.value);
		this.RefreshUIDependOnItemCount ();
	}

	public void RefreshUIDependOnItemCount ()
	{
		this.lblCount.text = this.sliderCount.ToString ();
		if (this.useTipHandler != null) {
			Utils.SetActive (this.lblTip.gameObject, true);
			this.lblTip.text = this.useTipHandler (this.itemName, this.sliderCount, this.needCount);
		}
		this.RefreshItemPrice ();
	}

	public void RefreshItemCount ()
	{
		this._valueChangedInCode = true;
		// Sets the slider to count divided by max; with a max of 7 and a count of 3 that is about
		// 0.43. The flag around this line stops OnSliderValueChanged from rederiving the count
		// from this value.
		this.sldItemCount.value = (float)this.sliderCount / (float)this.sliderMaxCount;
		this._valueChangedInCode = false;
		this.RefreshUIDependOnItemCount ();
	}

	public void SetData (ItemOperationVO request)
	{
		this.opType = request.opType;
		if (request.Item != null) {
			this.item = request.Item.item;
		}
		// An item type of 0 falls back to 1. Each field below that is left at its default (null, 0
		// or -1) is taken from request.Item, which must then be non-null.
		this.itemType = ((request.ItemType == 0) ? 1 : request.ItemType);
		this.itemName = ((request.ItemName == null) ? request.Item.item.item_name : request.ItemName);
		// Use keeps whatever price fields were set before, since RefreshItemPrice hides the price
		// for Use.
		if (this.opType != ItemOperationType.Use) {
			this.priceType = request.PriceType;
			this.price = ((request.Price == 0) ? request.Item.shop.default_price : request.Price);
			this.discountPrice = ((request.DiscountPrice == 0) ? request.Item.shop.off_price : request.DiscountPrice);
		}
		this.ownCount = ((request.OwnCount == -1) ? request.Item.ownCnt : request.OwnCount);
		this.maxCount = request.MaxCount;
		this.needCount = request.NeedCount;
		this.displayName = ((request.Name == null) ? request.Item.name : request.Name);
		this.desc = ((request.Desc == null) ? request.Item.desc : request.Desc);
		this.operationBtnName = request.OperationBtnName;
		this.useTipHandler = request.UseTipHandler;
		// Hidden here; RefreshUIDependOnItemCount shows it again when a tip handler is set.
		Utils.SetActive (this.lblTip.gameObject, false);
		// RefreshItemDesc runs after the price fields are set, because the Buy range divides the
		// player's gold by discountPrice. Through RefreshItemCount it also redraws the price once.
		this.RefreshItemDesc ();
		this.RefreshItemPrice ();
		if (!string.IsNullOrEmpty (request.OperationBtnName)) {
			this.lblBtnFunction.text = request.OperationBtnName;
		} else if (this.opType == ItemOperationType.Use) {
			this.lblBtnFunction.text = DI18n.T ("button.use");
		} else {
			this.lblBtnFunction.text = DI18n.T ("button.buy");
		}
	}

	private void RefreshItemPrice ()
	{
		// Each sprite is shown only when priceType matches its currency.
		this.sprGold.gameObject.SetActive (this.priceType == ItemPriceType.Gold);
		this.sprContribution.gameObject.SetActive (this.priceType == ItemPriceType.Contribution);
		this.sprGrowthPoint.gameObject.SetActive (this.priceType == ItemPriceType.GrowthPoint);
		this.sprIntegral.gameObject.SetActive (this.priceType == ItemPriceType.ArenaIntegral);
		if (this.opType == ItemOperationType.Buy) {
			// When a discount applies, the full total is struck through in orange and the
			// discounted total follows in white; a price of 100, a discount of 80 and a count of 3
			// show 300 struck, then 240.
			if (this.price != this.discountPrice) {
				this.lblPrice.text = "[s][f6af36]" + UILabel.FormateNumberText ((this.price * this.sliderCount).ToString (), UILabel.NumShowType.Full) + "[/s] [ffffff]" + UILabel.FormateNumberText ((this.discountPrice * this.sliderCount).ToString (), UILabel.NumShowType.Full);
			} else {
				this.lblPrice.text = "[ffffff]" + UILabel.FormateNumberText ((this.price * this.sliderCount).ToString (), UILabel.NumShowType.Full);
			}
		} else if (this.opType == ItemOperationType.Use) {
			this.sprGold.gameObject.SetActive (false);
			this.sprContribution.gameObject.SetActive (false);
			this.sprGrowthPoint.gameObject.SetActive (false);
			this.sprIntegral.gameObject.SetActive (false);
			this.lblPrice.gameObject.SetActive (false);
		} else if (this.price != 0) {
			if (this.discountPrice != 0 && this.discountPrice != this.price) {
				this.lblPrice.text = "[s][f6af36]" + UILabel.FormateNumberText ((this.price * this.sliderCount).ToString (), UILabel.NumShowType.Full) + "[/s] [ffffff]" + UILabel.FormateNumberText ((this.discountPrice * this.sliderCount).ToString (), UILabel.NumShowType.Full);
			} else {
				this.lblPrice.text = "[ffffff]" + UILabel.FormateNumberText ((this.price * this.sliderCount).ToString (), UILabel.NumShowType.Full);
			}
		}
	}

	private void RefreshItemDesc ()
	{
		if (this.opType == ItemOperationType.Buy) {
			// Integer division caps purchases at what the player's gold affords; 1000 gold at 80
			// each gives 12.
			this.sliderMaxCount = (int)(App.ProxyMgr.PlayerProxy.player.gold / (ulong)((long)this.discountPrice));
			this.sliderCount = 1;
		} else if (this.opType == ItemOperationType.Use) {
			// Use ranges over the owned count. It starts at all owned items, or at the needed
			// count when needCount is 0 or more and smaller; owning 10 with 3 needed starts at 3.
			this.sliderMaxCount = this.ownCount;
			this.sliderCount = this.ownCount;
			if (this.needCount >= 0) {
				this.sliderCount = Mathf.Min (this.ownCount, this.needCount);
			}
		} else {
			this.sliderMaxCount = this.maxCount;
			this.sliderCount = 1;
		}
		// The icon is created on the first SetData and reused after that.
		if (this.mDropItem == null) {
			this.mDropItem = UnityEngine.Object.Instantiate<GameObject> (this.itemTemplate.gameObject).GetComponent<DropItem> ();
			Utils.AddChildAndReset (this.itemTarget, this.mDropItem.gameObject, true, true);
		}
		DropItemVO data = DropItemVO.CreatDropItemVO ((proto_structs.ItemType)this.itemType, this.itemName, this.ownCount, DropItemVO.DropStyle.NoCount, true, false);
		this.mDropItem.SetData (data);
		this.lblItemName.text = this.displayName;
		this.lblOwned.text = DI18n.T ("common.own") + ": " + this.ownCount.ToString ();
		this.lblItemDesc.text = this.desc;
		this.lblCount.text = this.sliderMaxCount.ToString ();
		this.RefreshItemCount ();
	}

	/// <summary>
	/// Signature for CallbackOperation; needCount defaults to -1.
	/// </summary>
	public delegate void ItemOperationHandler (ItemOperationType opType, item item, int count, int needCount = -1);

	/// <summary>
	/// Builds the tip text from the item name, the chosen count and the needed count.
	/// </summary>
	public delegate string ItemUseTipHandler (string itemName, int itemCount, int needCount);
}
