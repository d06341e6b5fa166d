/*
 * Lists store products in a pooled GridView and passes buy clicks on through hdlBuyBtnClicked.
 * Init hides the template, installs the grid handlers and then fills productList from
 * PaymentProxy, keeping only payment_type 1 and 2. Refresh reloads the grid, so each visible item
 * binds its product again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PaymentGridView : MonoBehaviour
{
	public GridView gridView;
	public PaymentGridItem itemTemplate;
	public Action<string> hdlBuyBtnClicked;

	private Queue<GameObject> mItemPool = new Queue<GameObject>();
	private List<ProductInfo> productList = new List<ProductInfo>();

	public void Init()
	{
		this.itemTemplate.gameObject.SetActive(false);
		this.InitGridHandler();
		this.SetData();
	}

	private void InitGridHandler()
	{
		this.gridView.getItemCountHandler = delegate
		{
			return this.productList.Count;
		};
		this.gridView.getItemHandler = delegate(int row, int col)
		{
			GameObject gameObject;
			if (this.mItemPool.Count > 0)
			{
				gameObject = this.mItemPool.Dequeue();
			}
			else
			{
				// Init and the click handler are set only when an item is first created; pooled
				// items keep both.
				gameObject = UnityEngine.Object.Instantiate<GameObject>(this.itemTemplate.gameObject);
				PaymentGridItem component = gameObject.GetComponent<PaymentGridItem>();
				component.Init();
				component.hdlBuyBtnClicked = new Action<string>(this.OnBuyBtnClicked);
			}
			gameObject.SetActive(true);
			return gameObject.gameObject;
		};
		this.gridView.returnItemHandler = delegate(GameObject go, int row, int col)
		{
			go.SetActive(false);
			this.mItemPool.Enqueue(go);
		};
		this.gridView.updateItemDataHandler = delegate(GameObject go, int row, int col)
		{
			int index = this.gridView.RowColToIndex(row, col);
			PaymentGridItem component = go.GetComponent<PaymentGridItem>();
			component.SetData(this.productList[index]);
		};
	}

	private void SetData()
	{
		// PaymentProxy's product list is built on demand when it is empty.
		if (App.ProxyMgr.PaymentProxy.Products.Count <= 0)
		{
			App.ProxyMgr.PaymentProxy.SetupProductList();
		}
		foreach (ProductInfo productInfo in App.ProxyMgr.PaymentProxy.Products)
		{
			if (productInfo.gds.payment_type == 2 || productInfo.gds.payment_type == 1)
			{
				this.productList.Add(productInfo);
			}
		}
		// payment_type 2 products come first. Within the same type, a higher price_rmb comes
		// first, so prices 6 and 30 sort as 30, 6.
		this.productList.Sort((ProductInfo x, ProductInfo y) => (x.gds.payment_type != y.gds.payment_type) ? ((x.gds.payment_type != 2) ? 1 : -1) : y.gds.price_rmb.CompareTo(x.gds.price_rmb));
		this.Refresh();
	}

	public void Refresh()
	{
		this.gridView.ReloadData();
	}

	private void OnBuyBtnClicked(string commodityId)
	{
		if (this.hdlBuyBtnClicked != null)
		{
			this.hdlBuyBtnClicked(commodityId);
		}
	}
}
