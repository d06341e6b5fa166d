/*
 * Forwards a mail record and a coordinate model to the treasure report view, shown on the Hud
 * layer.
 */
using UnityEngine;

/// <summary>
/// 宝库探宝战报界面
/// </summary>
public class TreasureReportMediator : ShowHideMediator<TreasureReportView>
{

	public TreasureReportMediator()
		: base(UINames.UITreasureReport, UILayerType.Hud)
	{

	}

	public void SetData(MailVo mailVO)
	{
		View.SetData(mailVO);
	}

	public void SetCoordModel(GameObject coordModel)
	{
		View.SetCoordModel(coordModel);
	}

	public override void OnRemove()
	{
		// View cleanup runs first, then the base removal.
		View.OnRemove();
		base.OnRemove();
	}

}
