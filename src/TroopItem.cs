/*
 * Shows a troop icon named from the troop, a level sprite chosen by TroopProxy, and a tinted
 * background.
 */
using UnityEngine;

public class TroopItem : MonoBehaviour 
{
    public UISprite sprBg;
    public UISprite sprTroop;
    public UISprite sprTroopLevel;
	
    public void SetData(string troopName, int troopLevel)
    {
        // For example, the troop name "archer" selects the sprite "icon_archer".
        this.sprTroop.spriteName = "icon_" + troopName;
        var spriteName = TroopProxy.GetTroopSpritename(troopLevel);
        this.sprTroopLevel.spriteName = spriteName;
        // Resizes the level sprite so its size matches the newly chosen image.
        this.sprTroopLevel.MakePixelPerfect();
    }

    public void SetBgColor(Color bgCol)
    {
        this.sprBg.color = bgCol;
    }
}
