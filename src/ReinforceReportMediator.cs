/*
 * Forwards mail data and the coordinate model object to its view unchanged.
 */
using proto_structs;
using UnityEngine;

public class ReinforceReportMediator : ShowHideMediator<ReinforceReportView>
{
    public void SetData(MailVo mailVO)
    {
        View.SetData(mailVO);
    }

    public void SetCoordModel(GameObject coordModel)
    {
        View.SetCoordModel(coordModel);
    }
}
