/*
 * Drives a PVE camp tile that switches between a living look and a ruined look, with a countdown
 * label for the ruin cooldown. A battle always shows the living model playing "attack". When the
 * battle ends, the tile shows the dead look if a cooldown is running and the idle living look if
 * not. ShowRuinCooldown stores the end time and starts a once-per-second UpdateCooldown. Once
 * server time passes that end, UpdateCooldown restores the living look and stops itself. OnRecycle
 * stops the countdown so a pooled tile does not carry it into its next use.
 */
using proto_structs;
using UnityEngine;

/// <summary>
/// 超级PVE
/// </summary>
public class MapTileShellSuperPVE : MapTileShellBase
{
    public TextMesh lblCooldown;

    public MapTileModifyColor modifyColorComp;


    public GameObject objAlive;
    public GameObject objDead;

    public Animator animator;

    /// <summary>
    /// Server time at which the ruin cooldown ends, in the same units as CurrentServerTime, which
    /// it is compared against.
    /// </summary>
    private ulong mEndAt;
    /// <summary>
    /// Set by ShowRuinCooldown and cleared by HideCooldown; RmBattlingEffect reads it to choose the
    /// dead or the living look.
    /// </summary>
    private bool coolDowning;

    public void SetCamp(CampType camp)
    {
        // A missing or destroyed component tests false, so tiles without a colour modifier skip
        // the camp tint.
        if (modifyColorComp)
        {
            modifyColorComp.SetData(camp);
        }
    }

    public override MapViewTileType ViewTileType
    {
        get { return MapViewTileType.Pve; }
    }

    public override void ShowBattlingEffect()
    {
        base.ShowBattlingEffect();

        objAlive.SetActive(true);
        objDead.SetActive(false);
        animator.Play("attack");
    }

    public override void RmBattlingEffect()
    {
        base.RmBattlingEffect();

        if (coolDowning)
        {
            objAlive.SetActive(false);
            objDead.SetActive(true);
        }
        else
        {
            objAlive.SetActive(true);
            objDead.SetActive(false);
            animator.Play("idle");
        }
    }

    public void ShowRuinCooldown(ulong endAtTime)
    {
        mEndAt = endAtTime;

        // Cancels any countdown still running from an earlier call so two repeating invokes never
        // tick together; it also clears coolDowning, which is set again just below.
        HideCooldown();
        coolDowning = true;
        lblCooldown.gameObject.SetActive(true);

        InvokeRepeating("UpdateCooldown", 0, 1);

        ShowRuinEffect();

        // The repeating invoke first fires on a later frame, so this direct call fills the label
        // at once; an end already past brings the camp back alive here, after the dead look.
        UpdateCooldown();
    }

    public void HideCooldown()
    {
        coolDowning = false;
        // The label and the repeating invoke are switched on together, so the label's active state
        // tells whether there is an invoke to cancel.
        if (lblCooldown.gameObject.activeSelf)
        {
            lblCooldown.gameObject.SetActive(false);
            CancelInvoke("UpdateCooldown");
        }
    }

    void UpdateCooldown()
    {
        // Strictly greater: with end 1000, time 1000 still shows zero left and time 1001 ends the
        // cooldown.
        if (App.ProxyMgr.ApplicationProxy.CurrentServerTime > mEndAt)
        {
            RmRuinEffect();
            HideCooldown();

            return;
        }
        // Example: end 5000 and time 4900 gives 100 seconds left, formatted for the label.
        lblCooldown.text = TimeFormatter.FormatH2M2S2Trim((int)(mEndAt - App.ProxyMgr.ApplicationProxy.CurrentServerTime), -1);
    }

    private void ShowRuinEffect()
    {
        objAlive.SetActive(false);
        objDead.SetActive(true);
    }

    private void RmRuinEffect()
    {
        objAlive.SetActive(true);
        objDead.SetActive(false);
        animator.Play("idle");
    }


    public override void OnRecycle()
    {
        base.OnRecycle();

        // Stops the countdown and clears the flag before the shell goes back to the pool.
        HideCooldown();
    }

}
