/*
 * Renders one collection bonus row. It sets the lock, unlock and new markers and a localized name
 * whose color depends on the unlocked state. It puts the buff value, as a rounded percentage, in
 * the description and appends a progress count to the name.
 */
using UnityEngine;
using System.Collections.Generic;

public class IllustrationBonusItem : MonoBehaviour
{
    public UILabel lblBonusName;
    public UILabel lblBonusProgress;
    public UILabel lblBonusDesc;
    
    public GameObject goNewFlag;

    public GameObject goLock;
    public GameObject goUnlock;
    
    private static Color disabledColor = new Color(0xc4 / 255f, 0xb5 / 255f, 0x96 / 255f);
    private static Color enabledColor = new Color(0x15 / 255f, 0xd7 / 255f, 0x40 / 255f);

    /// <summary>
    /// 外部调用
    /// </summary>
    /// <param name="bi"></param>
    public void SetData(IllustrationView.IllustrationBonusInfo bi)
    {
        goNewFlag.SetActive(bi.isNew);
        goLock.SetActive(!bi.isUnlocked);
        goUnlock.SetActive(bi.isUnlocked);
    
        // The progress label is emptied because the count is shown inside the name label instead.
        lblBonusProgress.text = string.Empty;
    
        // common data
        var scale = new Dictionary<string, object>();
        scale.Add("need_general_count", bi.gds.need_general_count);
        var name = DI18n.T("general_collection." + bi.gds.general_collection_effect_name + ".name", scale);

        // bonus description
        var scale2 = new Dictionary<string, object>();
        var bi_buff = GDSKit.buff_table.GetInstance(bi.gds.buff_table_id);

        lblBonusProgress.color = Color.white;
        string ProgressColor = string.Empty;
        // Below demand, the count and the "/demand" part get separate NGUI color tags, so 3 of 10
        // gives two tagged pieces, "3" and "/10". At or above demand, the whole "10/10" shares one
        // tag.
        if (bi.progress < bi.demand)
        {
            string tmp_color_1 = "[c4b596]" + bi.progress.ToString() + "[-]";
            string tmp_color_2 = "[f0c067]" + "/" + bi.demand.ToString() + "[-]";
			ProgressColor = tmp_color_1 + tmp_color_2;

        }
        else
        {
            ProgressColor = "[fa7800]" + bi.progress.ToString() + "/" + bi.demand.ToString() + "[-]";
        }

		if (bi.isUnlocked)
		{
			// The buff value is a fraction scaled to percent and rounded to one decimal, so 0.123
			// becomes "12.3%". Locked and unlocked rows use the same value, and only the
			// description and name colors differ.
			scale2.Add("general_collection_effect_value", "[fabb30]" + System.Math.Round(bi_buff.buff_value * 100, 1) + "%[-]");
            lblBonusDesc.color = Color.white;
			lblBonusDesc.text = "[15d740]" + DI18n.T("general_collection." + bi.gds.general_collection_effect_name + ".desc", scale2) + "[-]";
			name = Utils.Color2NGUIPrefix(enabledColor) + name + "[-]";
		}
		else
		{
			scale2.Add("general_collection_effect_value", "[fabb30]" + System.Math.Round(bi_buff.buff_value * 100, 1) + "%[-]");
            lblBonusDesc.color = Color.white;
            lblBonusDesc.text = "[f0c067]" + DI18n.T("general_collection." + bi.gds.general_collection_effect_name + ".desc", scale2) + "[-]";
            name = Utils.Color2NGUIPrefix(disabledColor) + name + "[-]";
		}
        
        lblBonusName.color = Color.white;
        lblBonusName.text = name + "  " + ProgressColor;
    }

    public void Reset()
    {

    }
}
