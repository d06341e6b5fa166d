/// <summary>
/// One accumulated buff value, with its composed key and source parts.
/// </summary>
public class BuffData {
    public string key;
    public string[] parts;
    public double buffValue;

    public BuffData() {
    }
}
