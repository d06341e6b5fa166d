/*
 * Shows one tournament entry with a title, a stage label, icon tint, border colour and a live
 * countdown. SetData fills all of these from a TournamentInfo and stores the target time for the
 * countdown. After Init registers for HeartBeat events, each event redraws the remaining time
 * through RefreshTimeStr. Clear unregisters the listener and stops the countdown. A click passes
 * the stored index to hdlClick.
 */
using System;
using Debug = UnityEngine.Debug;
using UnityEngine;
using System.Text;

public class TournamentSlogan : MonoBehaviour, EventKit.IEventListener
{
    /// <summary>
    /// Receives the index given to SetData. Init and Clear both null it, so assign it after Init.
    /// </summary>
    public Action<int> hdlClick;

    public UISprite sprBorder;
    public LoadTexture texIcon;
    public UIButton btnSelf;
    public UILabel lblTitle;
    public UILabel lblState;
    public UILabel lblCooldown;
    public Color timePrefixColor;
    public Color timeColor;

    /// <summary>
    /// Channels are written as byte values divided by 255f to get the 0 to 1 range Color expects.
    /// </summary>
    public Color colorTexGrey = new Color(0x97 / 255f, 0x97 / 255f, 0x97 / 255f);
    public Color colorSprSelected = new Color(0x00 / 255f, 0xe4 / 255f, 0xff / 255f);
    public Color colorSprClosed = new Color(0x93 / 255f, 0x67 / 255f, 0x51 / 255f);
    public Color colorSprOpen = new Color(0xe6 / 255f, 0xb8 / 255f, 0x57 / 255f);
    public Color colorLblRunning = new Color(0x15 / 255f, 0xd7 / 255f, 0x40 / 255f);
    public Color colorLblClosed = new Color(0xfa / 255f, 0xbb / 255f, 0x30 / 255f);
    public Color colorLblNotStart = new Color(0xfa / 255f, 0x78 / 255f, 0x00 / 255f);

    /// <summary>
    /// Stays -1 until SetData stores the caller's index.
    /// </summary>
    int index = -1;
    /// <summary>
    /// Target time for the countdown, compared with the current server time. Zero means no
    /// countdown, and OnEvent then does nothing.
    /// </summary>
    ulong timestamp;

    const string I18N_TIME_REMAIN = "common.time_left";
    const string I18N_TIME_COUNTDOWN = "common.count_down";
    const string I18N_RUNNING = "dialog.tournament.on";
    const string I18N_NOT_START = "dialog.tournament.fore";
    const string I18N_CLOSED = "dialog.tournament.off";

    string prefix = string.Empty;
    /// <summary>
    /// Reused for each refresh and emptied after every use, avoiding a new builder per heartbeat.
    /// </summary>
    StringBuilder sb = new StringBuilder();

    public void Init()
    {
        hdlClick = null;
        App.EventMgr.Register(EventId.HeartBeat, this);
    }

    public void SetData(proto_structs.TournamentInfo ti, bool selected, int index)
    {
        // Reset so a stage without a countdown does not keep an earlier prefix.
        prefix = string.Empty;

        this.index = index;
        lblTitle.text = DI18n.T("tournament." + ti.templateId + ".name");
        var stage = ti.GetStage();
        switch (stage)
        {
            case TournamentStage.NOT_START:
                lblState.text = DI18n.T(I18N_NOT_START);
                lblState.color = colorLblNotStart;

                prefix = Utils.DI18N_NGUIStringWithColors(I18N_TIME_COUNTDOWN, timePrefixColor);
                // Before opening, it counts down to openAt; while running, it counts down to
                // closeAt.
                timestamp = (ulong)ti.openAt;
                RefreshTimeStr();
                texIcon.color = Color.white;
                break;

            case TournamentStage.RUNNING:
                lblState.text = DI18n.T(I18N_RUNNING);
                lblState.color = colorLblRunning;

                prefix = Utils.DI18N_NGUIStringWithColors(I18N_TIME_REMAIN, timePrefixColor);
                timestamp = (ulong)ti.closeAt;
                RefreshTimeStr();
                texIcon.color = Color.white;
                break;

            case TournamentStage.CLOSED:
                lblState.text = DI18n.T(I18N_CLOSED);
                lblState.color = colorLblClosed;

                // Zero stops heartbeat refreshes, and the countdown label is emptied at once.
                timestamp = 0;
                lblCooldown.text = string.Empty;
                texIcon.color = colorTexGrey;
                break;

            // Any other stage leaves the labels, colour and timestamp from the previous call
            // unchanged.
            default:
                break;
        }
        texIcon.spriteName = ti.bg_image;

        // Selection colour overrides the stage-based border colour.
        if (selected)
        {
            sprBorder.color = colorSprSelected;
        }
        else
        {
            if (stage == TournamentStage.CLOSED)
            {
                sprBorder.color = colorSprClosed;
            }
            else
            {
                sprBorder.color = colorSprOpen;
            }
        }
    }

    public void Clear()
    {
        hdlClick = null;
        timestamp = 0;
        App.EventMgr.Remove(EventId.HeartBeat, this);
    }

    public void OnEvent(EventId eventId, object param)
    {
        if (timestamp == 0)
            return;

        RefreshTimeStr();
    }

    private void RefreshTimeStr()
    {
        var currentTimestamp = App.ProxyMgr.ApplicationProxy.CurrentServerTime;

        // Once the target has passed, the label is emptied. Checking first also keeps the unsigned
        // subtraction below from wrapping, since a smaller ulong minus a larger one wraps to a
        // huge value. Equal times give 0 seconds left.
        if (currentTimestamp > timestamp)
        {
            lblCooldown.text = string.Empty;
            return;
        }

        var leftSec = timestamp - currentTimestamp;

        sb.Append(prefix);
        sb.Append(" ");
        sb.Append(Utils.Color2NGUIPrefix(timeColor));
        // Convert.ToInt32 throws OverflowException if more than int.MaxValue seconds remain.
        sb.Append(TimeFormatter.FormatH2M2S2Trim(Convert.ToInt32(leftSec), 2));
        // Closes the NGUI colour tag opened by Color2NGUIPrefix, so only the time uses timeColor.
        sb.Append("[-]");
        lblCooldown.text = sb.ToString();
        sb.Length = 0;
    }

    public void OnSelfClicked()
    {
        // The handler can be null after Init or Clear, so clicks are then ignored.
        if(hdlClick != null)
        {
            hdlClick(index);
        }
    }
}
