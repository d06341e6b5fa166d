using System;

using UnityEngine;

/// <summary>
/// 联盟升级弹窗。
/// </summary>
public class AllianceUpgradeDialog : GUIDialog {

	/// <summary>
	/// 文字：点击“升级”按钮弹窗内文字。
	/// </summary>
	public UILabel lblDesc;
	/// <summary>
	/// 文字：联盟基金显示。
	/// </summary>
	public UILabel lblFund;
	/// <summary>
	/// 文字：升级到下一级的耗时显示。
	/// </summary>
	public UILabel lblTime;
	/// <summary>
	/// 文字：“取消”按钮。
	/// </summary>
	public UILabel lblCancel;
	/// <summary>
	/// 文字：“升级”按钮。
	/// </summary>
	public UILabel lblConfirm;

	/// <summary>
	/// “取消”按钮。
	/// </summary>
	public UIButton btnCancel;
	/// <summary>
	/// “升级”按钮。
	/// </summary>
	public UIButton btnConfirm;

	/// <summary>
	/// 点击“取消”按钮响应。
	/// </summary>
	public Action hdlBtnCancelClicked;
	/// <summary>
	/// 点击“升级”按钮响应。
	/// </summary>
	public Action hdlBtnConfirmClicked;
	
	/// <summary>
	/// 弹窗内文字颜色。
	/// </summary>
	public Color colorText = Color.white;
	/// <summary>
	/// 基金充足时的颜色。
	/// </summary>
	public Color colorOk = Color.green;
	/// <summary>
	/// 基金不足时的颜色。
	/// </summary>
	public Color colorNot = Color.red;
	/// <summary>
	/// 升级所需基金数的颜色。
	/// </summary>
	public Color colorDemand = Color.yellow;

	// ---------------------------------------------------

	/// <summary>
	/// 初始化弹窗数据。
	/// </summary>
	/// <param name="demand">升级所需基金数。</param>
	/// <param name="current">当前拥有基金数。</param>
	/// <param name="time">升级到下一等级需要的时间。</param>
	public void Init(UInt64 demand, UInt64 current, int time)
	{
		// Equal amounts count as enough. This one flag drives the fund colour, the button state
		// and the button sprite.
		bool isOk = current >= demand;

		lblDesc.text = Utils.DI18N_NGUIStringWithColors(
			"dialog.alliance_upgrade.sure",
			colorText,
			new Tupple<string, string, Color>("need_fund", demand.ToString(), colorDemand));
		// The owned-fund text gets no coloured arguments. The number is appended separately so its
		// colour can follow isOk.
		string strown = Utils.DI18N_NGUIStringWithColors(
			"dialog.alliance_upgrade.own",
			colorText,
			new Tupple<string, string, Color>[0]);
		string strnum = Utils.Color2NGUIPrefix(isOk ? colorOk : colorNot) + current.ToString() + "[-]";
		lblFund.text = strown + strnum;
		// Trailing spaces left by the formatter are trimmed so the label does not carry them.
		lblTime.text = TimeFormatter.FormatH2M2S2Trim(time).TrimEnd(' ');

		lblCancel.text = DI18n.T("button.cancel");
		lblConfirm.text = DI18n.T("button.upgrade");

		// The button is disabled and switched to a grey sprite in the same step, so its look
		// always matches whether it can be clicked.
		btnConfirm.isEnabled = isOk;
		btnConfirm.GetComponent<ScalableSprite>().spriteName = isOk ? "btn_blue" : "btn_grey";
	}

	/// <summary>
	/// 点击“取消”按钮响应。
	/// </summary>
	public void OnBtnCancelClicked()
	{
		// The handlers are optional. When none is assigned, the click does nothing.
		if(hdlBtnCancelClicked != null) hdlBtnCancelClicked();
	}

	/// <summary>
	/// 点击“升级”按钮响应。
	/// </summary>
	public void OnBtnConfirmClicked()
	{
		if(hdlBtnConfirmClicked != null) hdlBtnConfirmClicked();
	}
}
