/*
 * Shows a treasure tile with a border effect, a mining effect and a camp icon. Init stores the
 * treasure data and creates both effects the first time. It turns the mining effect on only while
 * the treasure is being mined. During mining the icon root shows either the own-camp or the
 * other-camp icon, and its background is tinted by who is mining. The player's own treasure gets
 * the own colour, other players in the same camp the camp colour, and anyone else the enemy
 * colour. HideCampIcon hides the icon root and the level background.
 */
using proto_structs;
using System;
using UnityEngine;

public class MapTileTreasureShell:MapTileShellBase
{
    public GameObject myIconSpr;
    public GameObject otherIconSpr;

    public GameObject effectBorderTemplete;
    public GameObject effectCollectTemplete;

    public GameObject iconRoot;

    /// <summary>
    /// Field initialisers give the default colours; values saved on the component in the inspector
    /// replace them.
    /// </summary>
    public Color treasureEffIconMyColor = new Color(0 / 255f, 109 / 255f, 249 / 255f);
    public Color treasureEffIconEnemyColor = new Color(249 / 255f, 23 / 255f, 0 / 255f);
    public Color treasureEffIconGuildColor = new Color(136 / 255f, 14 / 255f, 229 / 255f);
    public Color treasureEffIconCampColor = new Color( 255 / 255f, 114 / 255f, 0 / 255f);

    GameObject effectBorder;
    GameObject effectMining;

    MapTreasure treasureData;

    /// <summary>
    /// Effects are instantiated rather than pooled, and only once per shell, so they persist across
    /// Init calls.
    /// </summary>
    void InitEffect()
    {
        if(effectBorder == null)
        {
            effectBorder = UnityEngine.Object.Instantiate(effectBorderTemplete) as GameObject;
            Utils.AddChildAndReset(this.gameObject, effectBorder,true,true);
        }
        if (effectMining == null)
        {
            effectMining = UnityEngine.Object.Instantiate(effectCollectTemplete) as GameObject;
            Utils.AddChildAndReset(this.gameObject, effectMining, true, true);
        }
    }

    public override MapViewTileType ViewTileType
    {
        get { return MapViewTileType.Treasure; }
    }

    public void Init(MapTreasure mapData)
    {
        treasureData = mapData;
        // Must come before the mining effect is switched, since it creates that object on first
        // use.
        InitEffect();
       
        effectMining.SetActive(mapData.status == TreasureStatus.TREASURE_MINING);

        CampType ownerCamp = App.ProxyMgr.PlayerProxy.player.campType;

        Coord coord = new Coord((int)mapData.x,(int)mapData.y);

        var tile = App.ProxyMgr.MapProxy.GetTile(coord.x, coord.y);
        // The camp compared below comes from the treasure data's playerCamp field.
        CampType tileCamp = mapData.playerCamp;

        if (mapData.status == TreasureStatus.TREASURE_MINING)
        {
            iconRoot.SetActive(true);

            // Exactly one of the two icons is active, depending on whether the mining camp is the
            // player's own.
            otherIconSpr.SetActive(tileCamp != ownerCamp);
            myIconSpr.SetActive(tileCamp == ownerCamp);


            // Needs a child named "bg" carrying a SpriteRenderer under iconRoot.
            iconRoot.transform.Find("bg").GetComponent<SpriteRenderer>().color = GetTreasureMiningColor(mapData);
        }
        else
        {
            iconRoot.SetActive(false);
        }
    }

    public void HideCampIcon()
    {
        iconRoot.SetActive(false);
        sprLevelBg.gameObject.SetActive(false);
    }

    Color GetTreasureMiningColor(proto_structs.MapTreasure treasureData )
    {
        // The player-id check comes first, so the player's own treasure gets the own colour rather
        // than the camp colour.
        if (treasureData.pid.Equals(App.ProxyMgr.PlayerProxy.playerId))
        {
            return treasureEffIconMyColor;
        }


        CampType ownerCamp = App.ProxyMgr.PlayerProxy.player.campType;

        if (treasureData.playerCamp == ownerCamp)
        {
            //属于同一阵营
            return treasureEffIconCampColor;
        }
        else
        {
            return treasureEffIconEnemyColor;
        }
    }

}
