/*
 * Fills one leaderboard row with a player's name, score, alliance text and banner. It shows the
 * rank either as a medal sprite or as a text label. The banner is built from a template on first
 * use and reused after that.
 */
using proto_structs;
using UnityEngine;

public class CampWarRankItem : MonoBehaviour
{
    #region Inspector

    public UILabel lblName;
    public UILabel lblRank;
    public UISprite sprRank;
    public GameObject sprRankRoot;
    public UILabel lblAlliance;
    public UILabel lblInfo;
    public GameObject bannerRoot;

    AllianceBanner objFlag;
    public GameObject allianceBannerTemplate;

    #endregion
    /// <summary>
    /// Indexed by rank minus one, so only ranks 1 to 3 have a sprite.
    /// </summary>
    string[] rankSpriteNames = { "icon_1st", "icon_2nd", "icon_3rd" };

    Color[] rankInfoBackColor =
    {
        new Color(255f/255f, 150f/255f, 0f/255f, 255f/255f),
        new Color(202f/255f, 160f/255f, 92f/255f, 255f/255f),
        new Color(163f/255f, 129f/255f, 45f/255f, 255f/255f),
    };

    /// <summary>
    /// SetData calls this first, so objFlag is set before it is shown or hidden.
    /// </summary>
    public void initBanner()
    {
        if (objFlag == null)
        {
            GameObject go = Instantiate(allianceBannerTemplate) as GameObject;
            objFlag = go.GetComponent<AllianceBanner>();
            Utils.AddChildAndReset(bannerRoot, objFlag.gameObject);
        }
    }

    public void SetData(FrontierFortressPlayerRank vo, int rank)
    {
        initBanner();
        lblName.text = vo.playerName;

        // The banner shows only when an alliance tag exists, and it is drawn from allianceFlag
        // rather than from the tag.
        if (!string.IsNullOrEmpty(vo.allianceTag))
        {
            objFlag.gameObject.SetActive(true);
            objFlag.SetFlagStr(vo.allianceFlag);
        }
        else
        {
            objFlag.gameObject.SetActive(false);
        }

        lblInfo.text = vo.score.ToString();
        lblAlliance.text = App.ProxyMgr.RankListProxy.GetAllianceText(vo.allianceTag, vo.allianceName);

        // Ranks above 2000 show out-of-leaderboard text, and ranks 4 to 2000 show the number.
        // Ranks up to 3 use a sprite; for example, rank 2 picks icon_2nd.
        if (rank > 2000)
        {
            lblRank.gameObject.SetActive(true);
            sprRankRoot.gameObject.SetActive(false);
            lblRank.text = DI18n.T("common.out_of_leaderboard");
        }
        else
        {
            if (rank > 3)
            {
                lblRank.gameObject.SetActive(true);
                sprRankRoot.gameObject.SetActive(false);
                lblRank.text = rank.ToString();
            }
            else
            {
                lblRank.gameObject.SetActive(false);
                sprRankRoot.gameObject.SetActive(true);
                sprRank.spriteName = rankSpriteNames[rank - 1];
            }
        }
    }
}
