/*
 * Shows one row of the alliance leaderboard: name and tag, info value, camp icon, custom banner
 * and rank. InitBanner creates the banner from the template under bannerRoot. It must run before
 * SetData, which writes the flag string into that banner.
 */
using UnityEngine;
using proto_structs;

//联盟排行榜的item
// 控制的UI元素都要能在Editor中校准
public class RankAllianceInfoItem : MonoBehaviour {
    public UILabel lblName;
    public UILabel lblRank;
    public UISprite sprRank;
    public GameObject sprRankRoot;
    public UILabel lblCamp;
    public UILabel lblInfo;
    public UISprite sprCampIcon;
    public GameObject bannerRoot;
    AllianceBanner objFlag;
    public GameObject allianceBannerTemplate;

    AllianceRankInfo mVO;
    public AllianceRankInfo vo
    {
        get
        {
            return mVO;
        }
    }

    //显示排行的文字
    string[] rankSpriteNames = { "icon_1st", "icon_2nd", "icon_3rd" };
    /// <summary>
    /// Ranks 1 to 3 map to rankSpriteNames indexes 0 to 2.
    /// </summary>
    Color[] rankInfoBackColor = { new Color(255.0f / 255.0f, 150.0f / 255.0f, 0.0f / 255.0f), new Color(202.0f / 255.0f, 160.0f / 255.0f, 92.0f / 255.0f), new Color(163.0f / 255.0f, 129.0f / 255.0f, 45.0f / 255.0f) };
    /// <summary>
    /// 初始化当前排名旗子
    /// </summary>
    public void InitBanner() {

        // A new banner is created on every call, with nothing checked first.
        GameObject banner = Instantiate(allianceBannerTemplate) as GameObject;
        objFlag = banner.GetComponent<AllianceBanner>();
        Utils.AddChildAndReset(bannerRoot, objFlag.gameObject);
    }

    public void SetData(AllianceRankInfo vo)
    {
        mVO = vo;
        // 设置联盟名及简称
        lblName.text = App.ProxyMgr.RankListProxy.GetAllianceText(vo.tag, vo.name);
        lblInfo.text = vo.info.ToString();
        //设置阵营图标
        sprCampIcon.spriteName = RankListProxy.CampIcon[vo.camp];
        //设置自定义联盟旗子
        objFlag.SetFlagStr(vo.flag);
        //设置显示排行榜
        if (vo.rank > 2000)
        {
            lblRank.gameObject.SetActive(true);
            sprRankRoot.SetActive(false);
            lblRank.text = DI18n.T("common.out_of_leaderboard");
        }
        else if (vo.rank > 3)
        {
            lblRank.gameObject.SetActive(true);
            sprRankRoot.SetActive(false);
            lblRank.text = vo.rank.ToString();
        }
        else
        {
            lblRank.gameObject.SetActive(false);
            sprRankRoot.SetActive(true);
            sprRank.spriteName = rankSpriteNames[vo.rank - 1];
        }
    }

}
