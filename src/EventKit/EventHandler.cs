namespace EventKit
{
    /// <summary>
    /// Handler of one event id; gets the param the event was posted with.
    /// </summary>
    public delegate void EventHandler(object param);
}
