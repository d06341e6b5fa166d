/*
 * Fills a draggable battle card for one squad. Init sets the fixed look once: portrait, quality
 * and side colors, level, stars, troop icons and mirroring for defenders. It then calls SetData,
 * which can be called again to refresh HP, troop count and the buff marker. SetAlpha fades every
 * widget on the card.
 */
using UnityEngine;

public class GeneralHeadInBattle : Draggable
{
    /// <summary>
    /// 占位
    /// </summary>
    public UISprite head;

    public UISprite sprFrame;

    public UISprite sprBgFrame;
    /// <summary>
    /// 部队等级
    /// </summary>
    public UILabel lblLevel;

    /// <summary>
    /// 兵数
    /// </summary>
    public UILabel lblTroopCount;

    public GeneralStars generalStars;

    public UISprite sprTroopLeve;

    public UIProgressBar pbHp;

    public UISprite sprHp;

    public UISprite sprTroopType;

    public GameObject troopInfo;

    public GameObject buffObj;

    /// <summary>
    /// Channels are written as 0–255 and divided by 255 into Unity's 0–1 range; e.g. 163 becomes
    /// about 0.64.
    /// </summary>
    public static Color flagColorRed = new Color(163, 1, 1, 255) / 255;

    public static Color flagColorBlue = new Color(0, 139, 255, 255) / 255;

    public static Color flagColorYellow = new Color(167, 123, 56, 255) / 255;

    /// <summary>
    /// Filled on the first SetAlpha call and reused after that, so widgets added to the card later
    /// are not faded.
    /// </summary>
    private UIWidget[] mAllWidgets;

    public void Init(SquadDisplayVO vo, Color color)
    {
        head.spriteName = "gnr_icon_" + GDSKit.general_stats.GetInstance(vo.generalName).general_icon.ToLower();
        sprFrame.color = Utils.getQualityColor(App.GDSMgr.Getgeneral_stats(vo.generalName).general_quality);
        sprBgFrame.color = color;
        lblLevel.text = vo.generalLevel.ToString();
        SetGeneralStars((int)vo.generalEvolveTimes);
        sprTroopType.spriteName = "icon_" + vo.troopName.ToLower();
        sprTroopLeve.spriteName = TroopProxy.GetTroopSpritename(vo.troopLevel);
        sprTroopType.transform.localScale = new Vector3(vo.isAttacker ? 1f : -1f, 1f, 1f);
        // Resizes the level sprite to match the image just picked for it.
        sprTroopLeve.MakePixelPerfect();
        sprHp.color = color;
        head.transform.localScale = new Vector3(vo.isAttacker ? 1f : -1f, 1f, 1f);
        sprTroopType.transform.localScale = new Vector3(vo.isAttacker ? 1f : -1f, 1f, 1f);
        SetData(vo);
    }

    /// <summary>
    /// The HP bar shows curHP / maxHP. A squad filled from Set(FighterData) has both at 1, so its
    /// bar reads full.
    /// </summary>
    public void SetData(SquadDisplayVO vo)
    {
        //hp

        pbHp.value = vo.curHP / vo.maxHP;
        lblTroopCount.text = vo.troopCount.ToString();
        buffObj.SetActive(vo.hasTroopBuff);
    }

    public void SetAlpha(float alpha)
    {
        if (mAllWidgets == null)
        {
            mAllWidgets = this.gameObject.GetComponentsInChildren<UIWidget>();
        }
        for (int i = 0; i < mAllWidgets.Length; ++i)
        {
            mAllWidgets[i].alpha = alpha;
        }
    }

    private void SetGeneralStars(int evolveTimes)
    {
        generalStars.SetData(evolveTimes);
    }
}
