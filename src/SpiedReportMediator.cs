/*
 * Forwards a mail record and a coordinate model to its view, shown as UISpiedReport on the Hud
 * layer.
 */
using UnityEngine;

/// <summary>
/// 间谍侦查侦查报告界面
/// </summary>

public class SpiedReportMediator : ShowHideMediator<SpiedReportView>
{

	public SpiedReportMediator()
		: base(UINames.UISpiedReport, UILayerType.Hud)
	{

	}

	/// <summary>
	/// Adds nothing to the base open; no view setup runs here.
	/// </summary>
	public override void OnOpen(object param)
	{
		base.OnOpen(param);
	}

	public void SetData(MailVo mailVO)
	{
		View.SetData(mailVO);
	}

	public void SetCoordModel(GameObject coordModel)
	{
		View.SetCoordModel(coordModel);
	}

}
