/// <summary>
/// Holds an id that defaults to -1, a length and a server id.
/// </summary>
public class SimpleVoiceData
{
    public int msgId = -1;
    public int lenghth;
    public string serverId;
}
