namespace BattleV3
{
    /// <summary>
    /// Battle trace output to the log: I for information; V for per-frame detail, written only
    /// while AppEnv.BattleVerbose is set.
    /// </summary>
    public static class BattleLog
    {
        public static void V(string format, params object[] args)
        {
            if (AppEnv.BattleVerbose)
            {
                UnityEngine.Debug.Log(args.Length > 0 ? string.Format(format, args) : format);
            }
        }

        public static void I(string format, params object[] args)
        {
            UnityEngine.Debug.Log(args.Length > 0 ? string.Format(format, args) : format);
        }
    }
}
