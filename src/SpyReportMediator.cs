/*
 * Opens the spy report view, sets up its list on each open, and feeds it mail data with spy level
 * info.
 */
using UnityEngine;

/// <summary>
/// 间谍侦查战报界面
/// </summary>
public class SpyReportMediator : ShowHideMediator<SpyReportView>
{

	public SpyReportMediator()
		: base(UINames.UISpyReport, UILayerType.Hud)
	{
	}

	public override void OnOpen(object param)
	{
		base.OnOpen(param);
		View.InitListView();
	}

	public void SetData(MailVo mailVO)
	{
		// The sentry level in the mail's spy content is cast to int and looked up in the march
		// proxy to give the view its spy level info.
		View.SetData(mailVO,App.ProxyMgr.MarchProxy.GetSpyLevelInfo((int)mailVO.ReportContent.spyContent.sentry_lvl));
	}

	public void SetCoordModel(GameObject coordModel)
	{
		View.SetCoordModel(coordModel);
	}
}
