/*
 * Fills a dialog that lists tournament scoring rules as rows of description and score. SetData
 * first rebuilds two parallel string lists from the given rules through GenerateList. It then
 * wires the list view's callbacks to read those lists and reloads the view. For each rule,
 * GenerateList picks a static config table by rule type and looks up the record by the rule's id.
 * It appends one localized description and one "+"-prefixed score per scoring field, and sets the
 * header text from the first rule of a recognised type; rules of any other type add nothing.
 */
using System.Collections.Generic;
using proto_structs;
using UnityEngine;

public class TournamentRuleDialog : GUIDialog
{
    /// <summary>
    /// Localization key for the confirm button's label, resolved each time SetData runs.
    /// </summary>
    public const string I18N_CONFIRM = "button.confirm";

    public UILabel lblDesc;
    public UILabel lblConfirm;
    public ListView lsvRules;
    public TournamentRuleListItem pfbListItem;

    /// <summary>
    /// descList and scoreList are parallel: entry i of each belongs to the same row, so every Add
    /// to one is paired with an Add to the other. The row count comes from descList alone, so the
    /// two must stay the same length.
    /// </summary>
    List<string> descList = new List<string>();
    List<string> scoreList = new List<string>();

    /// <summary>
    /// GenerateList runs before the handlers are used, and the lambdas read the fields when called,
    /// so they always see the freshly rebuilt lists. Calling SetData again clears and refills both
    /// lists and reassigns every handler.
    /// </summary>
    public void SetData(List<TournamentRules> rules)
    {
        lblConfirm.text = DI18n.T(I18N_CONFIRM);
        GenerateList(rules);

        // Row count equals the number of description entries, e.g. one gathering rule plus one
        // glory rule gives 3 + 1 = 4 rows.
        lsvRules.getItemCountHandler = () =>
        {
            return descList.Count;
        };
        // Every row has the same fixed height of 53, whatever its index.
        lsvRules.getItemHeightHandler = (idx) =>
        {
            return 53f;
        };
        // Each requested row is a new copy of the prefab filled with the matching pair from both
        // lists, so idx must be below descList.Count and scoreList must be at least as long.
        lsvRules.getItemHandler = (idx) =>
        {
            var item = GameObject.Instantiate(pfbListItem);
            item.SetData(descList[idx], scoreList[idx]);
            return item.gameObject;
        };
        // Returned rows are destroyed immediately rather than kept, so a row that comes back into
        // view is instantiated again by getItemHandler.
        lsvRules.returnItemHandler = (obj, idx) =>
        {
            GameObject.DestroyImmediate(obj);
        };
        // Rows receive their text only when created in getItemHandler, so nothing is refreshed
        // here.
        lsvRules.updateItemDataHandler = (obj, idx) =>
        {
        };

        // ReloadData is called after all handlers above are assigned.
        lsvRules.ResetPosition();
        lsvRules.ReloadData();
    }

    /// <summary>
    /// Both lists are cleared first so repeated calls do not accumulate rows. gotDesc lets only the
    /// first recognised rule set lblDesc; later rules of other types add rows but keep that header.
    /// If no rule is recognised, lblDesc keeps whatever text it had before.
    /// </summary>
    private void GenerateList(List<TournamentRules> rules)
    {
        descList.Clear();
        scoreList.Clear();
        bool gotDesc = false;
        foreach (TournamentRules rule in rules)
        {
            // Gathering adds three rows, food, wood and silver, in that order.
            if (rule.type == TournamentRuleType.TOURNAMENT_RULE_TYPE_GATHERING)
            {
                // The static record is looked up by the rule's id in the table for this rule type,
                // and its fields supply the scores.
                var staticRule = GDSKit.tournament_rule_gather.GetInstance(rule.id);
                descList.Add(DI18n.T("tournament_rule_gather.food.score"));
                // Scores are shown as "+" joined to the value, e.g. a score_food of 5 gives "+5".
                scoreList.Add("+" + staticRule.score_food);
                descList.Add(DI18n.T("tournament_rule_gather.wood.score"));
                scoreList.Add("+" + staticRule.score_wood);
                descList.Add(DI18n.T("tournament_rule_gather.silver.score"));
                scoreList.Add("+" + staticRule.score_silver);
                // Each branch repeats this check so the header comes from the first recognised
                // rule only.
                if (gotDesc == false)
                {
                    lblDesc.text = DI18n.T("tournament_rule.gather.desc");
                    gotDesc = true;
                }
            }
            else if (rule.type == TournamentRuleType.TOURNAMENT_RULE_TYPE_GENERAL_EXP)
            {
                // General experience adds a single row from score_factor.
                var staticRule = GDSKit.tournament_rule_general_exp.GetInstance(rule.id);
                descList.Add(DI18n.T("tournament_rule_general_exp.exp.score"));
                scoreList.Add("+" + staticRule.score_factor);
                if (gotDesc == false)
                {
                    lblDesc.text = DI18n.T("tournament_rule.general_exp.desc");
                    gotDesc = true;
                }
            }
            else if (rule.type == TournamentRuleType.TOURNAMENT_RULE_TYPE_GENERAL_ENHANCE)
            {
                // General enhance likewise adds one row from its own table's score_factor.
                var staticRule = GDSKit.tournament_rule_general_enhance.GetInstance(rule.id);
                descList.Add(DI18n.T("tournament_rule_general_enhance.enhance.score"));
                scoreList.Add("+" + staticRule.score_factor);
                if (gotDesc == false)
                {
                    lblDesc.text = DI18n.T("tournament_rule.general_enhance.desc");
                    gotDesc = true;
                }
            }
            else if (rule.type == TournamentRuleType.TOURNAMENT_RULE_TYPE_PLACED_FLAG)
            {
                // Flag placing adds two rows, domestic factor first, then foreign.
                var staticRule = GDSKit.tournament_rule_flagplacing.GetInstance(rule.id);
                descList.Add(DI18n.T("tournament_rule.alliance_flag_placing.score.1"));
                scoreList.Add("+" + staticRule.domestic_score_factor);
                descList.Add(DI18n.T("tournament_rule.alliance_flag_placing.score.2"));
                scoreList.Add("+" + staticRule.foreign_score_factor);
                if (gotDesc == false)
                {
                    lblDesc.text = DI18n.T("tournament_rule.alliance_flag_placing.desc");
                    gotDesc = true;
                }
            }
            else if (rule.type == TournamentRuleType.TOURNAMENT_RULE_TYPE_GLORY)
            {
                // Glory adds one row from glory_score.
                var staticRule = GDSKit.tournament_rule_glory.GetInstance(rule.id);
                descList.Add(DI18n.T("tournament_rule.glory.score"));
                scoreList.Add("+" + staticRule.glory_score.ToString());
                if (gotDesc == false)
                {
                    lblDesc.text = DI18n.T("tournament_rule.glory.desc");
                    gotDesc = true;
                }
            }
            else if (rule.type == TournamentRuleType.TOURNAMENT_RULE_TYPE_KILLING)
            {
                // Killing adds fourteen rows: kill_troop_1 to kill_troop_7 domestic, followed by
                // the same seven foreign.
                var staticRule = GDSKit.tournament_rule_kill_troop.GetInstance(rule.id);
                descList.Add(DI18n.T("tournament_rule.kill_troop_1_domestic.score"));
                scoreList.Add("+" + staticRule.kill_troop_1_domestic.ToString());
                descList.Add(DI18n.T("tournament_rule.kill_troop_2_domestic.score"));
                scoreList.Add("+" + staticRule.kill_troop_2_domestic.ToString());
                descList.Add(DI18n.T("tournament_rule.kill_troop_3_domestic.score"));
                scoreList.Add("+" + staticRule.kill_troop_3_domestic.ToString());
                descList.Add(DI18n.T("tournament_rule.kill_troop_4_domestic.score"));
                scoreList.Add("+" + staticRule.kill_troop_4_domestic.ToString());
                descList.Add(DI18n.T("tournament_rule.kill_troop_5_domestic.score"));
                scoreList.Add("+" + staticRule.kill_troop_5_domestic.ToString());
                descList.Add(DI18n.T("tournament_rule.kill_troop_6_domestic.score"));
                scoreList.Add("+" + staticRule.kill_troop_6_domestic.ToString());
                descList.Add(DI18n.T("tournament_rule.kill_troop_7_domestic.score"));
                scoreList.Add("+" + staticRule.kill_troop_7_domestic.ToString());

                descList.Add(DI18n.T("tournament_rule.kill_troop_1_foreign.score"));
                scoreList.Add("+" + staticRule.kill_troop_1_foreign.ToString());
                descList.Add(DI18n.T("tournament_rule.kill_troop_2_foreign.score"));
                scoreList.Add("+" + staticRule.kill_troop_2_foreign.ToString());
                descList.Add(DI18n.T("tournament_rule.kill_troop_3_foreign.score"));
                scoreList.Add("+" + staticRule.kill_troop_3_foreign.ToString());
                descList.Add(DI18n.T("tournament_rule.kill_troop_4_foreign.score"));
                scoreList.Add("+" + staticRule.kill_troop_4_foreign.ToString());
                descList.Add(DI18n.T("tournament_rule.kill_troop_5_foreign.score"));
                scoreList.Add("+" + staticRule.kill_troop_5_foreign.ToString());
                descList.Add(DI18n.T("tournament_rule.kill_troop_6_foreign.score"));
                scoreList.Add("+" + staticRule.kill_troop_6_foreign.ToString());
                descList.Add(DI18n.T("tournament_rule.kill_troop_7_foreign.score"));
                scoreList.Add("+" + staticRule.kill_troop_7_foreign.ToString());
                if (gotDesc == false)
                {
                    lblDesc.text = DI18n.T("tournament_rule.kill_troop.desc");
                    gotDesc = true;
                }
            }
            else if (rule.type == TournamentRuleType.TOURNAMENT_RULE_TYPE_TRAINING)
            {
                // Training adds seven rows, train_troop_1 to train_troop_7 in order.
                var staticRule = GDSKit.tournament_rule_train_troop.GetInstance(rule.id);
                descList.Add(DI18n.T("tournament_rule.train_troop_1.score"));
                scoreList.Add("+" + staticRule.train_troop_1.ToString());
                descList.Add(DI18n.T("tournament_rule.train_troop_2.score"));
                scoreList.Add("+" + staticRule.train_troop_2.ToString());
                descList.Add(DI18n.T("tournament_rule.train_troop_3.score"));
                scoreList.Add("+" + staticRule.train_troop_3.ToString());
                descList.Add(DI18n.T("tournament_rule.train_troop_4.score"));
                scoreList.Add("+" + staticRule.train_troop_4.ToString());
                descList.Add(DI18n.T("tournament_rule.train_troop_5.score"));
                scoreList.Add("+" + staticRule.train_troop_5.ToString());
                descList.Add(DI18n.T("tournament_rule.train_troop_6.score"));
                scoreList.Add("+" + staticRule.train_troop_6.ToString());
                descList.Add(DI18n.T("tournament_rule.train_troop_7.score"));
                scoreList.Add("+" + staticRule.train_troop_7.ToString());
                if (gotDesc == false)
                {
                    lblDesc.text = DI18n.T("tournament_rule.train_troop.desc");
                    gotDesc = true;
                }
            }
            else if (rule.type == TournamentRuleType.TOURNAMENT_RULE_TYPE_ALLIANCE_TERRITORY_DAMAMGE_COUNT)
            {
                // This type reads the alliance flag table and adds four rows: domestic attack,
                // foreign attack, domestic flag, foreign flag. Its header key is
                // tournament_rule.alliance_flag.desc.
                var staticRule = GDSKit.tournament_rule_alliance_flag.GetInstance(rule.id);
                descList.Add(DI18n.T("tournament_rule_alliance_flag.domestic_attack_alliance_flag_score.score"));
                scoreList.Add("+" + staticRule.domestic_attack_alliance_flag_score.ToString());
                descList.Add(DI18n.T("tournament_rule_alliance_flag.foreign_attack_alliance_flag_score.score"));
                scoreList.Add("+" + staticRule.foreign_attack_alliance_flag_score.ToString());
                descList.Add(DI18n.T("tournament_rule_alliance_flag.domestic_alliance_flag_score.score"));
                scoreList.Add("+" + staticRule.domestic_alliance_flag_score.ToString());
                descList.Add(DI18n.T("tournament_rule_alliance_flag.foreign_alliance_flag_score.score"));
                scoreList.Add("+" + staticRule.foreign_alliance_flag_score.ToString());
                if (gotDesc == false)
                {
                    lblDesc.text = DI18n.T("tournament_rule.alliance_flag.desc");
                    gotDesc = true;
                }
            }
        }
    }
}
