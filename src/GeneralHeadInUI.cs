/*
 * Draggable general portrait with icon, quality-coloured frame, level, evolve stars, troop type
 * and level, and a two-bar health display. Init fills it from a SquadDisplayVO with a
 * caller-chosen background colour, then sets health through SetData. The General overload fills it
 * from a General plus optional troop info and shows full health. CalculateBulkPercent turns an HP
 * fraction into bar values that match a background shape with a slanted lower part.
 */
using UnityEngine;
using proto_structs;
using System;

public class GeneralHeadInUI : Draggable
{
    public UISprite head;
    public UISprite sprFrame;
    public UILabel lblLevel;
    public GeneralStars generalStars;
    public UISprite sprTroopLeve;
    public UIProgressBar pbFg;
    public UIProgressBar pbBg;
    public UISprite sprBg;
    public UISprite sprTroopType;
    public float bulkPercent;
    public GameObject troopInfo;
       
    private string mGeneralName;
    /// <summary>
    /// Components are written on a 0–255 scale and divided by 255 to get Unity's 0–1 colour range.
    /// </summary>
    public static Color flagColorRed = new Color(163, 1, 1, 255) / 255;
    public static Color flagColorBlue = new Color(0, 139, 255, 255) / 255;
    public static Color flagColorYellow = new Color(167, 123, 56, 255)/255;

    private bool isAttacker = true;
    public string GeneralName { get { return mGeneralName; } }

    public bool IsAttacker()
    {
        return isAttacker;
    }

    // 在新的面板上中显示武将头像都用这个方法
    public void Init(SquadDisplayVO vo, Color color)
    {
        mGeneralName = vo.generalName;
        // The icon sprite name is "gnr_icon_" plus the general's icon name from the stats data,
        // lowercased.
        head.spriteName = "gnr_icon_" + GDSKit.general_stats.GetInstance(mGeneralName).general_icon.ToLower();
        sprFrame.color = Utils.getQualityColor(App.GDSMgr.Getgeneral_stats(vo.generalName).general_quality);
        lblLevel.text = vo.generalLevel.ToString();
        SetGeneralStars((int)vo.generalEvolveTimes);

        sprTroopType.spriteName = "icon_" + vo.troopName.ToLower();
        sprTroopLeve.spriteName = TroopProxy.GetTroopSpritename(vo.troopLevel);
        sprTroopLeve.MakePixelPerfect();

        sprBg.color = color;
        // For the other side the head and troop icon are mirrored horizontally, using an x scale
        // of -1 instead of 1.
        head.transform.localScale = new Vector3(vo.isAttacker ? 1 : -1, 1, 1);
        sprTroopType.transform.localScale = new Vector3(vo.isAttacker ? 1 : -1, 1, 1);
        SetData(vo);
    }

    public void SetData(SquadDisplayVO vo)
    {
        // The HP ratio is passed through CalculateBulkPercent. pbBg gets the result and pbFg gets
        // the rest, so the two values always add up to 1.
        float posDirfOnBulk = CalculateBulkPercent(vo.curHP / vo.maxHP);
        pbBg.value = posDirfOnBulk;
        pbFg.value = 1f - posDirfOnBulk;
    }

    private void SetGeneralStars(int evolveTimes)
    {
        generalStars.SetData(evolveTimes);
    }

    
    public void SetData(proto_structs.General ger, string troopName = null, int troopLevel = 0, bool isAttacker = true)
    {        
        mGeneralName = ger.name ;
        this.isAttacker = isAttacker;
        head.spriteName = "gnr_icon_" + GDSKit.general_stats.GetInstance(mGeneralName).general_icon.ToLower();
        sprFrame.color = Utils.getQualityColor(App.GDSMgr.Getgeneral_stats(ger.name).general_quality);
        
        lblLevel.text = ger.level.ToString();
        SetGeneralStars(ger.evolveTimes);

        // Without a troop name both troop sprites are hidden and troopLevel is not used.
        if (string.IsNullOrEmpty(troopName))
        {
            Utils.SetActive(sprTroopType.gameObject, false);
            Utils.SetActive(sprTroopLeve.gameObject, false);
        }
        else
        {
            Utils.SetActive(sprTroopType.gameObject, true);
            Utils.SetActive(sprTroopLeve.gameObject, true);
            sprTroopType.spriteName = "icon_" + troopName.ToLower();
            sprTroopType.transform.localScale = new Vector3(isAttacker ? 1 : -1, 1, 1);
            sprTroopLeve.spriteName = TroopProxy.GetTroopSpritename(troopLevel);
            sprTroopLeve.MakePixelPerfect();
        }

        // This overload always uses the blue flag colour and full health, with the background bar
        // at 1 and the foreground at 0.
        sprBg.color = flagColorBlue;
        head.transform.localScale = new Vector3(isAttacker ? 1 : -1, 1, 1);
        pbBg.value = 1f;
        pbFg.value = 0f;
    }

    // 调整pgBag.value、pgFg.value计算公式
    // 我们并不是1:1线性关系计算HP与pbBag.value的关系，我们复制了sprgBg
    // 用一个Prg的value于一个公式的结果对应
    public float CalculateBulkPercent(float origPercent)
    {
        // The bar is treated as area, not height. The lower part of sprBg, of height fHeight * (1
        // - bulkPercent), holds only a triangle of area area1, and the rest is a full-width band.
        // The HP fraction becomes a filled area, which is then turned back into a filled height
        // fraction.
        float fWidth = sprBg.localSize.x;
        float fHeight = sprBg.localSize.y;
        float fDis = fHeight * (1 - bulkPercent);
        float area1 = fWidth * fDis / 2;
        float areaTotal = fWidth * fHeight - area1;
        float area2 = areaTotal * origPercent;
        // Worked example with width 100, height 40 and bulkPercent 0.5: fDis is 20, area1 is 1000
        // and areaTotal is 3000. At 0.2 HP, area2 is 600, which lands in the triangle branch.
        if (area2 < area1)
        {
            // Inside the triangle, area grows with the square of height, hence the square root. In
            // the example this gives 0.5 * sqrt(600/1000) ≈ 0.387.
            return (1f - bulkPercent) * Mathf.Sqrt(area2/area1);
        } else {
            // Above the triangle, the unfilled area divided by the width is the empty height at
            // the top. At 0.5 HP that is (3000 - 1500) / 100 = 15, giving 1 - 15/40 = 0.625, and 1
            // HP gives exactly 1.
            float fDisonBulk = (areaTotal - area2) / fWidth;
            return 1f - fDisonBulk / fHeight;
        }
    }
}
