/*
 * Fills one troop row in a Unity UI from a TroopVO: icon, name, owned count, a TroopItem child and
 * a dismiss button. SetData must run first, because ShowDisMiss and OnClickDismiss both read the
 * stored VO. The transition overload reuses SetData, then recolours the count and adds a plus or
 * minus sign. Dismissal is offered only when the player has the alliance permission and owns more
 * than zero troops.
 */
using UnityEngine;

public class TroopArmyPoolItem : MonoBehaviour
{
    private const string addPrefix = "+";
    private const string reducePrefix = "-";
    public LoadTexture texTroop;
    public UILabel troopName;
    public UILabel teamCount;
    public GameObject troopItemParent;
    public UIButton btnDismiss;
    public UILabel lblDismiss;
    public UILabel lbAbleToDisMiss;

    public Color addColor;
    public Color reduceColor;
    public Color normalNumColor;


    public TroopItem troopItemTemplate;
    public System.Action<TroopVO> dismissHandler;

    
    private TroopItem mTroopItem;
    private TroopVO mVO;

    public void SetData(TroopVO vo)
    {
        mVO = vo;
        texTroop.spriteName = vo.textureName;
        troopName.text = vo.showName;
        teamCount.text = vo.ownCount.ToString();
        teamCount.color = normalNumColor;
        lblDismiss.text = DI18n.T("button.dismiss");
        // This enabled state is overwritten by SetAbleToDisMiss at the end of this method.
        btnDismiss.isEnabled = vo.ownCount != 0;

        // The child TroopItem is created on the first call and reused on later calls.
        if (mTroopItem == null)
        {
            GameObject go = Utils.AddPrefab(troopItemTemplate.gameObject, troopItemParent, Vector3.zero);
            mTroopItem = go.GetComponent<TroopItem>();
        }

        mTroopItem.SetData(vo.troopName, vo.troopLevel);
        EventDelegate.Add(btnDismiss.onClick, OnClickDismiss);

        SetAbleToDisMiss((long)mVO.ownCount);
    }

    public void SetData(TroopVO vo, proto_structs.AllianceStrongHoldTroopTransitionType transType)
    {
        // The base SetData resets the count's colour and text, so these overrides must come after
        // it.
        SetData(vo);
        Color newColor = GetlbCountColor(transType);
        string newPrefix = GetNumPrefix(transType);
        teamCount.color = newColor;
        // Example: TRANSITION_ADD with ownCount 5 shows "+5" in addColor, while a type with no
        // case shows "5" in normalNumColor.
        teamCount.text = newPrefix + vo.ownCount.ToString();
    }

    /// <summary>
    /// The notice label comes back only through SetAbleToDisMiss, which ShowDisMiss calls only when
    /// a VO is stored.
    /// </summary>
    public void HideDisMiss()
    {
        Utils.SetActive(btnDismiss.gameObject, false);
        Utils.SetActive(lbAbleToDisMiss.gameObject, false);
    }

    public void ShowDisMiss()
    {
        Utils.SetActive(btnDismiss.gameObject, true);
        if(mVO != null)
        {
            SetAbleToDisMiss((long)mVO.ownCount);
        }
    }

    /// <summary>
    /// Does nothing until SetData has stored a VO and a handler is assigned.
    /// </summary>
    public void OnClickDismiss()
    {
        if (dismissHandler != null && mVO != null)
        {
            dismissHandler(mVO);
        }
    }

    /// <summary>
    /// The permission check runs first; the count check after it can only disable the button and
    /// hide the notice, so a zero count overrides a granted permission.
    /// </summary>
    private void SetAbleToDisMiss(long maxCount)
    {
        bool canDisMiss = App.ProxyMgr.AllianceProxy.isPlayerHasPurView(AlliancePurview.build_territory_build);
        if(!canDisMiss)
        {
            // Without the build_territory_build permission the button is disabled and a localized
            // rank notice is shown.
            Utils.SetActive(lbAbleToDisMiss.gameObject, true);
            btnDismiss.isEnabled = false;
            lbAbleToDisMiss.text = DI18n.T("dialog.alliance_stronghold.troop_dismiss.alliance_rank");
        }
        else
        {
            Utils.SetActive(lbAbleToDisMiss.gameObject, false);
            btnDismiss.isEnabled = true;
        }

        if (maxCount <= 0)
        {
            btnDismiss.isEnabled = false;
            Utils.SetActive(lbAbleToDisMiss.gameObject, false);;
        }
    }

    /// <summary>
    /// REDUCE and DISMISS share the reduce colour, and any other type keeps normalNumColor.
    /// </summary>
    public Color GetlbCountColor(proto_structs.AllianceStrongHoldTroopTransitionType ty)
    {
        Color res = normalNumColor;
        switch (ty)
        {
            case proto_structs.AllianceStrongHoldTroopTransitionType.TRANSITION_ADD:
                res = addColor;
                break;

            case proto_structs.AllianceStrongHoldTroopTransitionType.TRANSITION_REDUCE:
            case proto_structs.AllianceStrongHoldTroopTransitionType.TRANSITION_DISMISS:
                res = reduceColor;
                break;

            default:
                break;
        }
        return res;
    }

    /// <summary>
    /// Mirrors GetlbCountColor, and any type without a case gives an empty prefix.
    /// </summary>
    private string GetNumPrefix(proto_structs.AllianceStrongHoldTroopTransitionType ty)
    {
        string res = string.Empty;
        switch (ty)
        {
            case proto_structs.AllianceStrongHoldTroopTransitionType.TRANSITION_ADD:
                res = addPrefix;
                break;

            case proto_structs.AllianceStrongHoldTroopTransitionType.TRANSITION_REDUCE:
            case proto_structs.AllianceStrongHoldTroopTransitionType.TRANSITION_DISMISS:
                res = reducePrefix;
                break;

            default:
                break;
        }
        return res;
    }
}
