/// <summary>
/// Fixed build, version and branch identifiers, held as compile-time constants.
/// </summary>
public class ThroneBuild {
    public const string BUILD = "1.0";
    public const string GAME_VERSION = "0.4.0";
    public const int VERSION_CODE = 1;
    public const string BRANCH = "allall";
}
