/// <summary>
/// Opens the screen layouts that the Lua scripts draw (named "...Layout"): an open is posted to
/// the scripts as the Lua event "openLayout" with the layout name and its param.
/// </summary>
public class UILayoutManager
{
    private static UILayoutManager _instance;

    public static UILayoutManager Instance()
    {
        if (_instance == null)
        {
            _instance = new UILayoutManager();
        }
        return _instance;
    }

    public void OpenLayout(string layoutName, object param)
    {
        App.EventMgr.PostLuaEvent("openLayout", layoutName, param);
    }

    /// <summary>
    /// Drops the shared instance; the next Instance() starts afresh.
    /// </summary>
    public void Destroy()
    {
        _instance = null;
    }
}
