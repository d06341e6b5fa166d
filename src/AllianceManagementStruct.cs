/// <summary>
/// Plain data holder for alliance level requirement, join switches and texts.
/// </summary>
public class AllianceManagementStruct
{
    public uint requiredLevel;
    public bool openApplication;
    public bool openEnrollment;
    public string desc;
    public string flag;
    public string announcement;
}
