/*
 * Shows a resource tile. SetResourceInfo colours the level background by resource type.
 * ShowCollectingEffect adds an effect for that type plus a collecting icon whose background colour
 * follows the gatherer's relation to the player. HideCollectingEffect, also run on recycle,
 * destroys the effect and hides the icon.
 */
using UnityEngine;

using proto_structs;

public class MapTileShellResource : MapTileShellBase
{
    public SpriteRenderer sprCollectingIcon;
    public GameObject myIconSpr;
    public GameObject otherIconSpr;

    public GameObject pfbCollectingFoodEffect;
    public GameObject pfbCollectingWoodEffect;
    public GameObject pfbCollectingSilverEffect;

    public UnityEngine.Color lvBgSilverCol;
    public UnityEngine.Color lvBgFoodCol;
    public UnityEngine.Color lvBgWoodCol;

    /// <summary>
    /// Defaults are written as 0-255 channel values divided by 255; values set on these public
    /// fields in the inspector take their place.
    /// </summary>
    public Color collectEffIconMyColor = new Color(0 / 255f, 109 / 255f,249 / 255f, 255/255f);
    public Color collectEffIconEnemyColor = new Color(249 / 255f, 23 / 255f, 0f, 255 / 255f);
    public Color collectEffIconGuildColor = new Color(136 / 255f, 14 / 255f, 229 / 255f, 255 / 255f);
    public Color collectEffIconCampColor = new Color(255 / 255f, 114 / 255f, 0 / 255f, 255 / 255f);

    private GameObject mGoCollectingEffect;

    public override MapViewTileType ViewTileType
    {
        get { return MapViewTileType.Resource; }
    }

    public void SetResourceInfo(proto_structs.ResourceType resourceType)
    {
        sprLevelBg.color = getLevelBgColor(resourceType);
    }

    private UnityEngine.Color getLevelBgColor(ResourceType resourceType)
    {
        // Any other resource type leaves the background transparent.
        var color = UnityEngine.Color.clear;
        switch (resourceType)
        {
            case proto_structs.ResourceType.RES_FOOD:
                color = lvBgFoodCol;
                break;
            case proto_structs.ResourceType.RES_SILVER:
                color = lvBgSilverCol;
                break;
            case proto_structs.ResourceType.RES_WOOD:
                color = lvBgWoodCol;
                break;
            default:
                break;

        }
        return color;
    }

    public override void OnRecycle()
    {
        // The effect is removed before the base recycle runs.
        HideCollectingEffect();
        base.OnRecycle();
    }

    public void ShowCollectingEffect(RelationType eType, proto_structs.ResourceType resourceType)
    {
        GameObject effectGo = GetCollectingEffect(resourceType);
        // The effect is instantiated only once, so a later call with another resource type keeps
        // the first effect until HideCollectingEffect runs. An unknown type has no prefab and so
        // gets no effect, but the icon still shows.
        if (null == mGoCollectingEffect && effectGo)
        {
            mGoCollectingEffect = GameObject.Instantiate(effectGo) as GameObject;
            Utils.AddChildAndReset(this.gameObject, mGoCollectingEffect);
            Utils.ShowEffect(mGoCollectingEffect, true);
        }

        sprCollectingIcon.gameObject.SetActive(true);
        // Exactly one of the two icons shows: the own-player icon or the icon for anyone else.
        myIconSpr.SetActive(eType == RelationType.my);
        otherIconSpr.SetActive(eType != RelationType.my);
        // The icon's child named bg gets the relation colour; relations without a case give a
        // transparent colour.
        sprCollectingIcon.transform.FindChild("bg").GetComponent<SpriteRenderer>().color = getCollectingIconPfb(eType);        
    }

    public void HideCollectingEffect()
    {
        if (mGoCollectingEffect)
        {
            // Destroyed rather than pooled, so the next show instantiates a new one.
            NGUITools.Destroy(mGoCollectingEffect);
            mGoCollectingEffect = null;
        }
        sprCollectingIcon.gameObject.SetActive(false);
    }

    private GameObject GetCollectingEffect(proto_structs.ResourceType resourceType)
    {
        var pfbEffect = (GameObject)null;
        switch (resourceType)
        {
            case proto_structs.ResourceType.RES_FOOD:
                pfbEffect = pfbCollectingFoodEffect;
                break;
            case proto_structs.ResourceType.RES_SILVER:
                pfbEffect = pfbCollectingSilverEffect;
                break;
            case proto_structs.ResourceType.RES_WOOD:
                pfbEffect = pfbCollectingWoodEffect;
                break;
            default:
                break;
        }
        return pfbEffect;
    }

    private Color getCollectingIconPfb(RelationType eType)
    {
        var color = UnityEngine.Color.clear;
        switch (eType)
        {
            case RelationType.my:
                color = collectEffIconMyColor;
                break;
            case RelationType.camp:
                color = collectEffIconCampColor;
                break;
            case RelationType.guild:
                color = collectEffIconGuildColor;
                break;
            case RelationType.otherCamp:
                color = collectEffIconEnemyColor;
                break;
            default:
                break;
        }
        return color;
    }
}
