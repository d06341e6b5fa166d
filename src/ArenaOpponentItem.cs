/*
 * Drives one opponent row of an arena list. Init looks up child widgets and wires the fight
 * button, SetData fills labels and sprites from an opponent, and a click hands that stored
 * opponent to CallbackFight. Init must run before SetData because SetData writes to labelLevel and
 * spriteCamp, which Init finds. Dispose clears the click handler.
 */
using System;
using proto_structs;
using UnityEngine;

public class ArenaOpponentItem : MonoBehaviour
{
    
    
    public System.Action<proto_structs.ArenaOpponent> CallbackFight;
    
    
    public UISprite spritePlayer;
    
    
    public UILabel labelRank;
    
    
    public UILabel labelName;
    
    
    public UILabel labelPower;
    
    
    public UILabel labelLevel;
    
    
    public UISprite spriteCamp;
    
    
    public UIButton buttonFight;
    
    
    private proto_structs.ArenaOpponent opponent;
    
    public void Init()
    {
        labelLevel = transform.FindChild("spritePlayer/level/Label").GetComponent<UILabel>();
        spriteCamp = transform.FindChild("spritePlayer/camp").GetComponent<UISprite>();
        UIEventListener.Get(buttonFight.gameObject).onClick = OnButtonFightClicked;
    }
    
    public void SetData(proto_structs.ArenaOpponent opponent)
    {
        this.opponent = opponent;
        // An opponent with a null or empty id is shown as a robot, with a fixed icon, a localized
        // robot name, level 100 and no camp sprite.
        bool robot = string.IsNullOrEmpty(opponent.id);
        spritePlayer.spriteName = robot ? "gnr_icon_valysca" : App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, opponent.Icon);
        labelName.text = robot ? DI18n.T("dialog.arena.robot.name") : opponent.name;
        labelRank.text = "[c4b596]" + DI18n.T("common.order") + "[f0c067]" + opponent.Rank;
        labelPower.text = opponent.Power.ToString();
        labelLevel.text = robot ? "100" : opponent.Level.ToString();
        spriteCamp.spriteName = robot ? string.Empty : RankListProxy.CampIcon[(int)opponent.camp];
    }
    
    public void Dispose()
    {
        UIEventListener.Get(buttonFight.gameObject).onClick = null;
    }
    
    private void OnButtonFightClicked(GameObject go)
    {
        // Passes the opponent from the latest SetData call.
        CallbackFight(opponent);
    }
}
