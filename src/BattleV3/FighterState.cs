namespace BattleV3
{
    /// <summary>
    /// The state a fighter is in, as the battle script's instructions set it. Idle to None keep
    /// the numbers the Lua binding gives. The other names used by the C# side stand for the same
    /// states: Move and Skill for Moving and CastSkill, Attack1 and Prepare for the cheer before
    /// the battle (WarStartCheer), Celebrate1 and Injured for the cheer after it (WinCheer), and
    /// MoveToTarget for Retreating; so every state an instruction sets has a state object in
    /// Fighter.
    /// </summary>
    public enum FighterState
    {
        Idle = 0,
        Moving = 1,
        CastSkill = 2,
        Retreating = 3,
        WinCheer = 4,
        Dead = 5,
        WarStartCheer = 6,
        None = 7,

        Move = Moving,
        Skill = CastSkill,
        MoveToTarget = Retreating,
        Prepare = WarStartCheer,
        Attack1 = WarStartCheer,
        Injured = WinCheer,
        Celebrate1 = WinCheer,
    }
}
