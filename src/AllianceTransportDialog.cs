/*
 * Sets up the fixed text of the alliance resource transport dialog and clears the amounts for each
 * resource. Init zeroes all three mResource entries, then fills the titles, the tax line and the
 * button text from localized keys.
 */
using UnityEngine;

/// <summary>
/// 联盟资源运输弹窗。
/// </summary>
public class AllianceTransportDialog : GUIDialog {

	public UILabel lblTitle;
	public UILabel lblLoadCountTitle;
	public UILabel lblLoadTotalCount;
	public UILabel lblTax;
	public UILabel lblAfterTaxTitle;
	public UILabel[] lblAfterTaxLoadCount;
	public UISlider[] sldResource;
	public UILabel[] lblLoadCount;
	public UISprite playerIcon;
	public UILabel playerDesc;
	public UIButton btnTransport;
	public UILabel lblTransportBtnText;
	public UILabel lblTransportTime;

	/// <summary>
	/// 各类资源的运输数量。
	/// </summary>
	[HideInInspector]
	public long[] mResource = new long[3];

	/// <summary>
	/// 初始化弹窗数据。
	/// </summary>
	public void Init()
	{
		for (int i = 0; i < 3; i++)
		{
			mResource[i] = 0L;
		}

		lblTitle.text = DI18n.T("alliance.transport_title");
		lblLoadCountTitle.text = DI18n.T("alliance.transport_maxload");
		// The tax line puts a localized label next to the rate from market entry 0 divided by 100,
		// each in its own color.
		lblTax.text = "[f0c067]" + DI18n.T("alliance.transport.tax_rate")
			+ string.Format(" [3688c0]{0}%", App.ProxyMgr.CityProxy.getMarketGDSInfo(0).tax_rate / 100);
		lblAfterTaxTitle.text = DI18n.T("alliance.transport.after_tax");
		lblTransportBtnText.text = DI18n.T("button.transport");
	}
}
