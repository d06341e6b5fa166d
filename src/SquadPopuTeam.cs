/*
 * Fills one squad slot: an empty background when no general is given, else the general's head and
 * its troop count as a percent of leadership.
 */
using UnityEngine;

public class SquadPopuTeam : MonoBehaviour {

    public GeneralHeadInUI head; //主将头像
    public GameObject emptyObj; //未上阵背景
    public UILabel lbquatityInfo; //带兵比例比例提示文案 

    public void SetData(proto_structs.General ge)
    {
        if (ge == null)
        {
            head.gameObject.SetActive(false);
            lbquatityInfo.gameObject.SetActive(false);
            emptyObj.SetActive(true);
        }
        else
        {
            head.gameObject.SetActive(true);
            lbquatityInfo.gameObject.SetActive(true);
            emptyObj.SetActive(false);

            head.SetData(ge, ge.unitType, ge.unitLevel, false);

            // E.g. 30 troops, leadership 120: 3000 / 120 = 25, shown as "25%".
            float percent = (float)(ge.unitQty * 100ul) / (float)ge.finalLeaderShip;
            lbquatityInfo.text = percent.ToString("f0") + "%";
        }
    }
}
