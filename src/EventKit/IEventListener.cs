namespace EventKit
{
    /// <summary>
    /// Receives the events it was registered for with EventMgr.Register.
    /// </summary>
    public interface IEventListener
    {
        void OnEvent(EventId eventId, object param);
    }
}
