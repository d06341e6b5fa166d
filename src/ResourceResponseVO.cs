/// <summary>
/// Plain record holding a resource's index, md5 and path strings.
/// </summary>
public class ResourceResponseVO 
{
    public string index;
    public string md5;
    public string path; 
}
