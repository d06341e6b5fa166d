/*
 * Switches a battle portrait between a live head and a died head from a PlayerBattleStatus value,
 * mirroring the live sprite for the attacking side and toggling its animator.
 */
using UnityEngine;

public class BattlePlayerHead : MonoBehaviour {
    public GameObject playerHead;
    public GameObject diedHead;
    public Animator inBattle;

    public void SetPlayerBattleStatus(bool isAttack, PlayerBattleStatus.BattleStatus status) {
        // Died leaves the animator's enabled state as it was.
        if (status == PlayerBattleStatus.BattleStatus.Died) {
            Utils.SetActive(playerHead, false);
            Utils.SetActive(diedHead, true);
        } else if (status == PlayerBattleStatus.BattleStatus.Waiting) {
            Utils.SetActive(playerHead, true);
            Utils.SetActive(diedHead, false);
            if (isAttack) {
                playerHead.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Horizontally;
            }
            // Waiting stops the animator and sets the sprite back to white; InBattle leaves the
            // color unchanged.
            inBattle.enabled = false;
            playerHead.GetComponent<UISprite>().color = Color.white;
        } else if (status == PlayerBattleStatus.BattleStatus.InBattle) {
            Utils.SetActive(playerHead, true);
            Utils.SetActive(diedHead, false);
            if (isAttack) {
                playerHead.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Horizontally;
            }
            inBattle.enabled = true;
        }
    }
}
