/*
 * Sets up the transport army report view on each open, then forwards a mail record and a
 * coordinate model to it.
 */
using UnityEngine;

/// <summary>
/// 运送部队战报界面
/// </summary>
public class TransportArmyReportMediator : ShowHideMediator<TransportArmyReportView>
{

	public TransportArmyReportMediator()
		: base(UINames.UITransportArmyReport, UILayerType.Hud)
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
