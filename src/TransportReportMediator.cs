/*
 * Sets up the transport report view on each open, then forwards a mail record and a coordinate
 * model to it.
 */
using UnityEngine;

/// <summary>
/// 运输战报界面
/// </summary>

public class TransportReportMediator : ShowHideMediator<TransportReportView>
{
	public TransportReportMediator()
		: base(UINames.UITransportReport, UILayerType.Hud)
	{
	}

	public override void OnRegister()
	{
		base.OnRegister();
	}

	public override void OnOpen(object param)
	{
		base.OnOpen(param);
		// View setup follows the base open call.
		View.Init();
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
