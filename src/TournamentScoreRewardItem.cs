/*
 * Shows one score milestone chest and, when clicked, opens the reward dialog with that milestone's
 * rewards.
 */
using proto_structs;
using UnityEngine;

public class TournamentScoreRewardItem : MonoBehaviour
{
    public UISprite sprIcon;
    public UISprite sprBg;
    public UISprite sprBgActive;
    public UILabel lblScore;
    public UIButton btnSelf;
    private TournamentScoreReword vo;

    public void SetData(TournamentScoreReword reward, bool isActive)
    {
        vo = reward;
        // Active milestones use the icon name with "_open" appended; inactive ones use the plain
        // name.
        sprIcon.spriteName = isActive? reward.chestIcon + "_open":reward.chestIcon; 
        Utils.SetActive(sprBgActive.gameObject, isActive);
        lblScore.text = reward.score.ToString();
    }

    public void OnSelfClicked()
    {
        // Reads the reward stored by SetData, so SetData must run first.
        App.GUIMgr.OpenDialog(GUIDialogId.TournamentScoreReward, vo.rewards);
    }
}
