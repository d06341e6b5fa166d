/*
 * Fills a march info popup from a MarchVO with the player name and an optional mass-march tag,
 * alliance, icon, camp badge, destination and coordinates. For the player's own march, speedup and
 * recall buttons show according to march state. The popup size and arrow offset follow whether
 * speedup is visible. For other players' marches the recall button's parent is hidden instead.
 * Clicking the player icon forwards to hdlPlayerClicked, which the caller sets.
 */
using System;
using UnityEngine;
using proto_structs;

public class MarchInfoDialog : GUIDialog
{
    public DummyBg dummyBg;
    public UILabel playerName;
    public UnityEngine.Color colPlayerName;
    public UnityEngine.Color colMassMarch;
    public CircleSprite sprPlayerIcon;
    public UILabel alliance;
    public UILabel destination;
    public UILabel time;
    public UILabel coord;
    public UISprite player;
    public UISprite allianceCrest;
    public UISprite camp;
    public UIButton btnRecall;
    public UIButton btnSpeedup;
    public GUIAnchor bottomArrow;
    public UILabel lblDestination;
    public UILabel lblTime;
    public UILabel lblRecall;
    public UILabel lblSpeedup;
    public Action hdlPlayerClicked;
    /// <summary>
    /// Init picks largeSize when the speedup button is visible and smallSize otherwise.
    /// </summary>
    public Vector2 largeSize = new Vector2(750, 380);
    public Vector2 smallSize = new Vector2(750, 310);
    
	public void Init(MarchVO vo, bool isMine)
    {
        UIEventListener.Get(sprPlayerIcon.gameObject).onClick = OnPlayerIconClicked;
        InitStrings();
        lblDestination.text = vo.GetOrientationDesc() + ":";
        // The name uses colPlayerName. A "[mass]" tag in colMassMarch is appended only when the
        // march is a mass march that is still marching.
        playerName.text = Utils.ToHtmlColor(colPlayerName)
               + vo.MarchInfo.playerInfo.rpPlayerInfo.playerName
               + (vo.MarchInfo.marchType == MarchType.MASS_MARCH &&  vo.MarchInfo.marchStatus == MarchStatus.MARCH_STATUS_MARCHING ? Utils.ToHtmlColor(colMassMarch) + " [" + DI18n.T("common.mass") + "]" : string.Empty);

        // Without an alliance the label is hidden and its text is left as it was.
        bool hasAlliance = AllianceProxy.HasAlliance(vo.MarchInfo.playerInfo.rpPlayerInfo.allianceId);
        Utils.SetActive(alliance.gameObject, hasAlliance);
        if (hasAlliance)
        {
            alliance.text = "[" + vo.MarchInfo.playerInfo.rpPlayerInfo.allianceTag + "]" + vo.MarchInfo.playerInfo.rpPlayerInfo.allianceName;
        }

        sprPlayerIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, vo.MarchInfo.playerInfo.rpPlayerInfo.playerIcon);
        coord.text = vo.dst.ToString();
        SetDestinationName(vo.GetDestinationName());
        var campType = PlayerInfoProxy.GetCampSmallIcon(vo.MarchInfo.playerInfo.rpPlayerInfo.camp);
        // An empty icon name means no camp, so the badge is hidden.
        if (campType != string.Empty)
        {
            camp.gameObject.SetActive(true);
            camp.spriteName = campType;
        }
        else
        {
            camp.gameObject.SetActive(false);
        }
        
        if (isMine)
        {
            btnSpeedup.gameObject.SetActive(vo.IsMarching());
            btnRecall.gameObject.SetActive(vo.CanCallBack());

            // The grid is told to reposition so the visible buttons close up around the hidden
            // one.
            btnSpeedup.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            // Size and arrow depend only on speedup visibility. For example, a march that can be
            // recalled but isn't marching gets smallSize and arrow y 10.
            if (btnSpeedup.gameObject.activeSelf)
            {
                gameObject.GetComponent<GUIAnchor>().Size = largeSize;
                bottomArrow.Position = new Vector2(bottomArrow.Position.x, -10);
            }
            else
            {
                gameObject.GetComponent<GUIAnchor>().Size = smallSize;
                bottomArrow.Position = new Vector2(bottomArrow.Position.x, 10);
            }
        }
        else
        {
            btnRecall.transform.parent.gameObject.SetActive(false);
            gameObject.GetComponent<GUIAnchor>().Size = smallSize;
        }

        GUIAnchor name = lblDestination.GetComponent<GUIAnchor>();
        GUIAnchor des = destination.GetComponent<GUIAnchor>();
        // Anchors on both destination labels are marked dirty after their text changes so their
        // layout is recomputed; labels without an anchor are skipped.
        if (name != null)
        {
            name.SetDirty();
        }
        if (des != null)
        {
            des.SetDirty();
        }
    }

    public void SetDestinationName(string destinationName)
    {
        destination.text = destinationName;
    }

    private void InitStrings()
    {
        lblTime.text = DI18n.T("dialog.march.arrive_in") + ":";
        lblRecall.text = DI18n.T("button.recall");
        lblSpeedup.text = DI18n.T("button.speedup");
    }

    private void OnPlayerIconClicked(GameObject obj)
    {
        // Does nothing when no handler has been set.
        if (hdlPlayerClicked != null) hdlPlayerClicked();
    }
}
