/*
 * Fills one alliance boss leaderboard row from a BossSummonRank record, putting the name and dps
 * into labels. The rank decides what shows: the out-of-leaderboard text above 2000, the number for
 * 4 through 2000, and a medal sprite instead of the label for 1 to 3.
 */
using UnityEngine;
using proto_structs;


public class AllianceBossRankItem : MonoBehaviour
{
    public UILabel lblName;
    public UILabel lblRank;
    public UISprite sprRank;
    public GameObject sprRankRoot;
    public UILabel lblAlliance;
    public UILabel lblInfo;
    public GameObject bannerRoot;

    AllianceBanner objFlag = null;
    public GameObject allianceBannerTemplate;

    private string[] rankSpriteNames = { "icon_1st", "icon_2nd", "icon_3rd" };
    private Color[] rankInfoBackColor = {
                new Color(1f, 150f / 255f, 0f),
                new Color(202f / 255f, 160f / 255f, 92f / 255f),
                new Color(163f / 255f, 129f / 255f, 45f / 255f)
	};

    public void SetData(proto_structs.BossSummonRank vo)
    {
        uint rank = vo.rank;
        lblName.text = vo.name;
        uint dps = vo.dps;
        lblInfo.text = dps.ToString();
        // Ranks above 2000 count as unranked, so their number is hidden.
        if (rank > 2000)
        {
            lblRank.gameObject.SetActive(true);
            sprRankRoot.gameObject.SetActive(false);
            lblRank.text = DI18n.T("common.out_of_leaderboard");
        }
        else if (rank > 3)
        {
            lblRank.gameObject.SetActive(true);
            sprRankRoot.gameObject.SetActive(false);
            lblRank.text = rank.ToString();
        }
        else
        {
            lblRank.gameObject.SetActive(false);
            sprRankRoot.gameObject.SetActive(true);
            // Ranks start at one, so rank 2 gives index 1 and picks "icon_2nd".
            sprRank.spriteName = rankSpriteNames[rank - 1];
        }
    }
}
