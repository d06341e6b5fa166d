/*
 * Renders one row of an alliance donation ranking: ranks 1 to 3 show a medal sprite over a
 * background, other ranks show their number as text, and the viewer's own row is tinted.
 */
using UnityEngine;

public class AllianceDonateListItem : MonoBehaviour
{
    public UISprite sprRank;
    public UISprite sprRankBg;
    public UILabel lblRank;
    public UILabel lblPlayerName;
    public UILabel lblScore;

    /// <summary>
    /// Unity Color channels run from 0 to 1, so byte values are divided by 255.
    /// </summary>
    public Color colorSelf = new Color(240f/255, 192f/255, 103f/255);
    public Color colorOther = new Color(255f/255, 248f/255, 202f/255);

    static string[] ICONS = {"icon_1st", "icon_2nd", "icon_3rd" };

    public void SetData(int rank, string name, ulong score, bool isSelf=false)
    {
        switch (rank)
        {
            case 1:
            case 2:
            case 3:
                Utils.SetActive(sprRank.gameObject, true);
                Utils.SetActive(sprRankBg.gameObject, true);
                Utils.SetActive(lblRank.gameObject, false);
                // The case guard keeps the index in 0..2, so rank 2 maps to ICONS[1], "icon_2nd".
                sprRank.spriteName = ICONS[rank - 1];
                break;
            default:
                Utils.SetActive(sprRank.gameObject, false);
                Utils.SetActive(sprRankBg.gameObject, false);
                Utils.SetActive(lblRank.gameObject, true);
                lblRank.text = rank.ToString();
                break;
        }
        lblPlayerName.text = name;
        lblScore.text = score.ToString();
        

        lblPlayerName.color = isSelf ? colorSelf : colorOther;
        // The rank label is tinted even when hidden, so its color is already right if a later call
        // shows it.
        lblRank.color = isSelf ? colorSelf : colorOther;
    }
}
