/*
 * Shows one row of the player leaderboard: name, alliance text, info value, camp icon, alliance
 * banner and rank. SetData creates the banner the first time it is needed and shows it only for
 * players with an alliance tag. AddListener makes the name clickable, and a click passes the row's
 * player id to hdlOnPlayerNameClicked.
 */
using UnityEngine;
using proto_structs;
using GDSKit;
//这个是个人数据条目，控制的UI元素都要能在Editor中校准
public class RankInfoItem : MonoBehaviour {
    /// <summary>
    /// 告诉其它更高层次的对象，这个条目点击玩家名字了
    /// </summary>
    public System.Action<string> hdlOnPlayerNameClicked;

    public UILabel lblName;
    public UILabel lblRank;
    public UISprite sprRank;
    public GameObject sprRankRoot;
    public UILabel lblAlliance;
    public UILabel lblInfo;
    public UILabel lblCamp;
    public UISprite sprCampIcon;
    //头像上旗子部分
    public GameObject bannerRoot;
    AllianceBanner objFlag;
    public GameObject allianceBannerTemplate;

    RpPlayerRankInfo mVO;
    public RpPlayerRankInfo vo
    {
        get
        {
            return mVO;
        }
    }

    //显示排行的文字
    string[] rankSpriteNames = { "icon_1st", "icon_2nd", "icon_3rd" };
    Color[] rankInfoBackColor = { new Color(255.0f / 255.0f, 150.0f / 255.0f, 0.0f / 255.0f),new Color(202.0f / 255.0f, 160.0f / 255.0f, 92.0f / 255.0f), new Color(163.0f/255.0f, 129.0f/255.0f, 45.0f/255.0f) };

    /// <summary>
    /// 初始化当前排名旗子
    /// </summary>
    public void initBanner() {
        // Guarded so the banner is created only once, however often SetData runs.
        if (objFlag == null) {
            GameObject banner = Instantiate(allianceBannerTemplate) as GameObject;
            objFlag = banner.GetComponent<AllianceBanner>();
            Utils.AddChildAndReset(bannerRoot, objFlag.gameObject);
        }
    }

    public void AddListener()
    {
        // Must be called for name clicks to reach hdlOnPlayerNameClicked.
        UIEventListener.Get(lblName.gameObject).onClick = OnPlayerNameClicked;
    }

    public void SetData(RpPlayerRankInfo vo)
    {
        initBanner();
        mVO = vo;
        lblName.text = vo.name;

        // 设置联盟旗子
        if (!string.IsNullOrEmpty(vo.allianceTag))
        {
            objFlag.gameObject.SetActive(true);
            //自定义旗帜
            objFlag.SetFlagStr(vo.allianceFlag);
        }
        else
        {
            objFlag.gameObject.SetActive(false);
        }

        lblInfo.text = vo.info.ToString();
        //设置联盟
        lblAlliance.text = App.ProxyMgr.RankListProxy.GetAllianceText(vo.allianceTag, vo.allianceName);
        //设置阵营图标
        sprCampIcon.spriteName = RankListProxy.CampIcon[vo.camp];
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

    /// <summary>
    /// 名字点击
    /// </summary>
    /// <param name="obj"></param>
    public void OnPlayerNameClicked(GameObject obj)
    {
        if (hdlOnPlayerNameClicked != null)
        {
            // Reads mVO, so a name click only works after SetData has run.
            hdlOnPlayerNameClicked(mVO.playerId);
        }
    }

}
