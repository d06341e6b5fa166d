/*
 * Fills one tournament rule row with the caller's prefix and score text and a suffix looked up by
 * localization key.
 */
using UnityEngine;

public class TournamentRuleListItem : MonoBehaviour
{
    const string I18N_SCORE = "dialog.tournament.score";

    public UILabel lblPrefix;
    public UILabel lblScore;
    public UILabel lblSuffix;

    public void SetData(string prefixStr, string scoreStr)
    {
        lblPrefix.text = prefixStr;
        lblScore.text = scoreStr;
        lblSuffix.text = DI18n.T(I18N_SCORE);
    }
}
