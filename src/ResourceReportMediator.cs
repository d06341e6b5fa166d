/*
 * Passes a mail record and a coordinate model straight to its view, shown as UIResourceReport on
 * the Hud layer.
 */
using UnityEngine;

/// <summary>
/// Feature: 资源矿战报
/// </summary>
public class ResourceReportMediator : ShowHideMediator<ResourceReportView>
{

	public ResourceReportMediator()
		: base(UINames.UIResourceReport, UILayerType.Hud)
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
