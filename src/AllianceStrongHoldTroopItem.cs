/*
 * Shows one troop with its count, coloured by outcome.
 */
using UnityEngine;

public class AllianceStrongHoldTroopItem : MonoBehaviour
{
    public TroopItem troopItem;
    public UILabel lbArmyCount;

    public Color sucessColor;
    public Color failColor;
    public Color troopBgColor;

    public void SetData(TroopVO vo, bool isSucess = true)
    {
        troopItem.SetData(vo.troopName, vo.troopLevel);
        troopItem.SetBgColor(troopBgColor);
        Color countColor = isSucess ? sucessColor : failColor;
        lbArmyCount.color = countColor;
        // For example, an ownCount of 12 shows as "12" on success and "-12" on failure.
        if(isSucess)
            lbArmyCount.text = vo.ownCount.ToString();
        else
            lbArmyCount.text = "-" + vo.ownCount.ToString();
    }
}
