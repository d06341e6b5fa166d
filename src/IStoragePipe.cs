/// <summary>
/// Storage pipe contract: connect, close, closed check, and fill notification.
/// </summary>
public interface IStoragePipe
{
    void Connect();
    void Close();
    bool IsClosed { get; }
    void OnPipeFilled();
}
