/// <summary>
/// Holds a path together with a whole number of seconds.
/// </summary>
public class RecordFileInfo
{
	public string path;
	public int seconds;
}
