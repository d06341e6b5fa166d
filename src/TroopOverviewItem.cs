/*
 * Fills one row of the troop overview list from a TroopVO and lets the player open the dismiss
 * dialog for that troop. SetData may run again on a reused row: it overwrites the labels and
 * builds the TroopItem child only on the first call. The dismiss button is enabled only when the
 * troop proxy reports a positive dismissable count for that name and level.
 */
using UnityEngine;
using System.Collections.Generic;

public class TroopOverviewItem : MonoBehaviour
{
    public LoadTexture texTroop;
    public UILabel troopName;
    public UILabel inTeamCount;
    public UILabel ownCount;
    public GameObject troopItemParent;
    public UIButton btnDismiss;
    public UILabel lblDismiss;

    public TroopItem troopItemTemplate;
    private TroopItem mTroopItem;

    private TroopVO mVO;

    public void SetData(TroopVO vo)
    {
        mVO = vo;
        texTroop.spriteName = vo.textureName;
        troopName.text = vo.showName;
        inTeamCount.text = vo.inTeamCount.ToString();
        ownCount.text = vo.ownCount.ToString();
        lblDismiss.text = DI18n.T("button.dismiss");
        btnDismiss.isEnabled = App.ProxyMgr.TroopProxy.GetMaxCanDismissTroopCount(mVO.troopName, mVO.troopLevel) > 0;

        if (mTroopItem == null)
        {
            var ci = Utils.AddPrefab(troopItemTemplate.gameObject, troopItemParent, Vector3.zero);
            mTroopItem = ci.GetComponent<TroopItem>();
        }
        mTroopItem.SetData(vo.troopName, vo.troopLevel);

        EventDelegate.Add(btnDismiss.onClick, OnClickDismiss);
    }

    public void OnClickDismiss()
    {
        // The dismiss dialog receives the troop name and then the level as strings, in that order.
        var arg = new List<string>();
        arg.Add(mVO.troopName);
        arg.Add(mVO.troopLevel.ToString());
        App.GUIMgr.OpenDialog(GUIDialogId.TroopDismiss, arg);
    }
}
