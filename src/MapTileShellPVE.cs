/*
 * Shows a monster camp tile that switches between alive and dead models. After a kill,
 * ShowRuinCooldown shows the dead model and a countdown label, refreshed by a repeating invoke
 * until the server time passes the end; then the alive model returns. The coolDowning flag tells
 * RmBattlingEffect which model to restore after a fight.
 */
using UnityEngine;

using proto_structs;

public class MapTileShellPVE : MapTileShellBase
{
    public TextMesh lblCooldown;
    public MapTileModifyColor modifyColorComp;

    public GameObject objAlive;
    public GameObject objDead;

    public Animator animator;

    private ulong mEndAt;
    private bool coolDowning = false;//标记野怪颜色是否为死亡颜色

    public void SetCamp(CampType camp)
    {
        if (modifyColorComp)
            modifyColorComp.SetData(camp);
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
        
        HideCooldown();

        // Set after HideCooldown, which clears it and cancels any running countdown so that only
        // one repeating invoke exists.
        coolDowning = true;
        lblCooldown.gameObject.SetActive(true);
        InvokeRepeating("UpdateCooldown", 0, 1);

        ShowRuinEffect();

        // Calling this directly fills the label at once instead of waiting for the repeating
        // invoke; an end already past brings the camp back alive here, after the dead look.
        UpdateCooldown();
    }

    public void HideCooldown()
    {
        coolDowning = false;
        // The label's active state marks whether the invoke is running, so the cancel is skipped
        // when no countdown was shown.
        if (lblCooldown.gameObject.activeSelf)
        {
            lblCooldown.gameObject.SetActive(false);
            CancelInvoke("UpdateCooldown");
        }
    }

    private void UpdateCooldown()
    {
        // The end counts only once the server time is strictly past it; before that, for example,
        // an end of 1000 at a time of 925 shows 75 seconds.
        if (App.ProxyMgr.ApplicationProxy.CurrentServerTime > mEndAt)
        {
            RmRuinEffect();
            HideCooldown();
            return;
        }
        lblCooldown.text = TimeFormatter.FormatH2M2S2Trim((int)(mEndAt - App.ProxyMgr.ApplicationProxy.CurrentServerTime));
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
        HideCooldown();
    }
}
