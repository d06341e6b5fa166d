/*
 * Lucky draw HUD that appears when a draw is available or a free draw is ready, switching its icon
 * and highlight effect for the free case. External visibility follows drag state, and internal
 * visibility comes from the lucky draw proxy on each UpdateSelf. The free-draw check is read again
 * whenever visibility is applied.
 */
using UnityEngine;
using proto_structs;

public class LuckyDrawHUD : BuildingSingleHUD
{
    private const string normalSprName = "icon_free_gacha";

    private const string freeSprName = "icon_freelottery";


    private GameObject greenEffect;

    private UISprite mIcon;

    protected bool externalVisible = true;
    protected bool internalVisible = true;

    

    public override void Init (object obj)
    {
        base.Init (obj);

        externalVisible = gameObject.activeSelf;

        UpdateSelf ();
    }

    public override void SetDragging (bool isDragging)
    {
        // Publication builds keep the HUD hidden even after dragging ends.
        Visible = !isDragging && !AppEnv.IsPublication;
    }

    public override bool Visible {
        get {
            return externalVisible;
        }
        set {
            externalVisible = value;
            SyncFinalVisible ();
        }
    }

    /// <summary>
    /// A ready free draw shows the HUD even when internalVisible is false, though dragging still
    /// hides it. The icon becomes the free sprite in that case, the normal sprite when only a
    /// regular draw is available, and stays unchanged when neither holds. The effect is toggled
    /// only while both flags are true.
    /// </summary>
    private void SyncFinalVisible ()
    {

        bool isfreeDraw = App.ProxyMgr.LuckyDrawProxy.IsCanFreeDraw();

        bool isFinalVisible = internalVisible || isfreeDraw;
        Utils.SetActive (gameObject, isFinalVisible && externalVisible);

        if(isfreeDraw){
            MyIcon.spriteName = LuckyDrawHUD.freeSprName;
        }else if(internalVisible && !isfreeDraw){
            MyIcon.spriteName = LuckyDrawHUD.normalSprName;
        }
        if (internalVisible && externalVisible) {
            if (GreenEffect != null)
                GreenEffect.gameObject.SetActive (isfreeDraw);
        }
    }

    public override void UpdateSelf ()
    {
        base.UpdateSelf ();

        // These early returns hide the object without touching internalVisible or the icon.
        if(AppEnv.IsFTE &&AppEnv.SuppressHUD){
            Utils.SetActive(gameObject,false);
            return;
        }

        if(AppEnv.IsPublication){
            Utils.SetActive(gameObject,false);
            return;
        }
        
        // The internal flag needs both CanDraw and CheckDrawNeed.
        internalVisible = App.ProxyMgr.LuckyDrawProxy.CanDraw () && App.ProxyMgr.LuckyDrawProxy.CheckDrawNeed ();
        SyncFinalVisible ();
    }

    /// <summary>
    /// Ignored while the event menu is animating; the draw view opens and the sound plays only
    /// after the unlock check passes.
    /// </summary>
    public void OnGachaClick ()
    {
        if (App.GUIMgr.MainChrome.isEventMenuAnimating) {
            return;
        }

        if (GameUtils.CheckLuckyDrawUnlockWithToaster ()) {
            GameUtils.ShowLuckDraw (true);
            App.SoundMgr.Play ("se_city_gacha", -1f, 0);
        }
    }

    /// <summary>
    /// Child lookups are cached after first access and expect children with exactly these names.
    /// </summary>
    private GameObject GreenEffect {
        get {
            if (greenEffect == null)
                greenEffect = transform.FindChild ("ef_tuijian_fangshe").gameObject;
            return greenEffect;
        }
    }

    private UISprite MyIcon {
        get {
            if (mIcon == null)
                mIcon = transform.FindChild ("sprIcon").GetComponent<UISprite> ();
            return mIcon;
        }
    }
}
