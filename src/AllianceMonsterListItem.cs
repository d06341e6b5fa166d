/*
 * Fills one monster-list row from a stronghold record. It shows the HP as a label, shows a bar
 * filled by the share of HP lost, and colours the bar by the share left. It sets icon, name and a
 * recovery line from the monster's config. The View button passes the stronghold's coordinates to
 * clickViewHandler.
 */
using System.Collections.Generic;
using GDSKit;
using UnityEngine;
using proto_structs;

public class AllianceMonsterListItem : MonoBehaviour 
{
    public UILabel lbMonsterName;
    public UILabel lbProgressBar;
    public UILabel lbrecover;
    public UIProgressBar progress;
    public UISprite monsterIcon;
    public GameObject btnView;
    public UISprite progressSp;

    public Color normalRecoverColor;
    public Color recoverNumColor;

    public Color greenColor;
    public Color yellowColor;
    public Color redColor;

    public System.Action<Coord> clickViewHandler;

    /// <summary>
    /// Kept so OnClickView can read the coordinates; null until SetData runs.
    /// </summary>
    private BossSummonStrongHold holdData;

    public void SetData(BossSummonStrongHold hold) {
        this.holdData = hold;

        int monsterId = System.Convert.ToInt32(hold.monsterId);
        alliance_boss_configuration monsterConfig = alliance_boss_configuration.GetInstance(monsterId);

        uint totalHp = App.ProxyMgr.AllianceBossProxy.GetMonsterTeamHp(System.Convert.ToInt32(hold.monsterId));

        // For example, 300 HP out of 1000 gives 0.3. The bar then fills to 0.7 and turns red,
        // because 0.3 is not above 0.3.
        float bloodPer = (float)hold.monsterHP / (float)totalHp;
        lbProgressBar.text = hold.monsterHP.ToString() + "/" + totalHp.ToString();
        progress.value = 1.0f - bloodPer;

        // Above 70 percent left is green, above 30 up to 70 is yellow, and the rest is red.
        if (bloodPer > 0.7f) {
            progressSp.color = greenColor;
        } else if (bloodPer <= 0.7f && bloodPer > 0.3f) {
            progressSp.color = yellowColor;
        } else {
            progressSp.color = redColor;
        }

        // Reassigned on every SetData, so reusing the row keeps one listener.
        UIEventListener.Get(btnView.gameObject).onClick = OnClickView;

        // Recover.
        SetBossRecover(System.Convert.ToInt32(hold.monsterId));
    }

    private void OnClickView(GameObject go) {
        if (holdData == null) {
            return;
        }

        if (clickViewHandler != null) {
            // Stronghold coordinates are cast to int for the Coord.
            clickViewHandler(new Coord((int)holdData.x, (int)holdData.y));
        }
    }

    private void SetBossRecover(int monsterId) {
        alliance_boss_configuration configuration = alliance_boss_configuration.GetInstance(monsterId);
        alliance_boss_configuration.composed_alliance_boss_recovery recovery = configuration.alliance_boss_recovery;
        int time = recovery.recovery_time;
        int percent = recovery.recovery_percentage;

        string name = string.Empty;
        string iconName = string.Empty;
        AllianceBossProxy.GetMonsterIconAndName(configuration, out iconName, out name);
        monsterIcon.spriteName = iconName;
        lbMonsterName.text = name;

        // With no recovery percentage the line is blanked, but icon and name above are already
        // set.
        if (percent <= 0) { lbrecover.text = string.Empty; return; }

        // Integer division drops the remainder, e.g. 150 becomes 2. The NGUI colour prefix and
        // closing "[-]" tint just the number.
        string truneFoodStr = Utils.Color2NGUIPrefix(recoverNumColor) + (time / 60).ToString() + "[-]";
        string percentStr = Utils.Color2NGUIPrefix(recoverNumColor) + percent.ToString() + "%" + "[-]";
        Dictionary<string, object> p = new Dictionary<string, object>();
        p.Add("boss_name", name);
        p.Add("recovery_time", truneFoodStr);
        p.Add("recovery_life", percentStr);
        // The translated sentence gets its own colour wrapper, and the coloured number and percent
        // are nested inside it.
        lbrecover.text = Utils.Color2NGUIPrefix(normalRecoverColor) + DI18n.T("dialog.alliance_boss_recovery_desc",p) + "[-]";
    }
}
