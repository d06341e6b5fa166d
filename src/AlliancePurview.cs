/// <summary>
/// The rights of alliance ranks; the number indexes the rows of AllianceProxy's rights table.
/// The numbers follow those rows: 0-2 the leader's alone, 3-9 and 17 also the vice leader's,
/// 10-13 also officers'.
/// </summary>
public enum AlliancePurview
{
    dismiss_alliance = 0,
    upgrade_alliance = 1,
    change_flag = 2,
    change_rank = 3,
    kick_off_alliance_member = 4,
    edit_outside_announcement = 5,
    join_set = 6,
    require_level_set = 7,
    remove_territory_build = 8,
    distribute_boss_drop = 9,
    deal_application = 10,
    edit_inside_announcement = 11,
    build_territory_build = 12,
    build_territory_flag = 13,
    boss_summon = 17,
}
