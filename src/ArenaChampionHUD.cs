/*
 * Keeps a building's arena-champion label in step with the arena proxy. The HUD is hidden while
 * HUDs are suppressed during FTE, in publication mode, or when no champion name is set.
 */
using UnityEngine;
using common;
using GDSKit;
using proto_structs;

public class ArenaChampionHUD : BuildingSingleHUD {

    public UILabel lblName;

    public override void Init(object obj) {
        base.Init(obj);
        UpdateSelf();
    }

    public override void UpdateSelf() {
        base.UpdateSelf();
        if (AppEnv.IsFTE && AppEnv.SuppressHUD) {
            Utils.SetActive(gameObject, false);
            return;
        }
        if(AppEnv.IsPublication){
        	Utils.SetActive(gameObject, false);
        	return;
        }
        if (string.IsNullOrEmpty(App.ProxyMgr.ArenaProxy.ArenaChampionName)) {
            gameObject.SetActive(false);
        } else {
            gameObject.SetActive(true);
            // A non-empty tag is wrapped in brackets before the name, so tag "T" and name "N" give
            // "[T]N". An empty tag gives just "N".
            lblName.text = (string.IsNullOrEmpty(App.ProxyMgr.ArenaProxy.ArenaChampionTag) ? string.Empty : "[" + App.ProxyMgr.ArenaProxy.ArenaChampionTag + "]") + App.ProxyMgr.ArenaProxy.ArenaChampionName;
        }
    }
}
