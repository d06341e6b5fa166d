using System.Collections;

/// <summary>
/// Panel of the main chrome that holds the bookmark list: Open(viewId) attaches that view to the
/// panel's content, and Close removes it again.
/// </summary>
public class BookmarkMenu : ChromeIconsMenu
{
    public override IEnumerator Open(params object[] args)
    {
        if (_opened)
        {
            yield break;
        }
        Utils.SetActive(gameObject, true);
        if (args != null && args.Length > 0 && args[0] is GUIViewId)
        {
            yield return AttachGUIView((GUIViewId)args[0], false, args);
        }
        yield return base.Open(args);
    }

    public override IEnumerator Close()
    {
        if (!_opened)
        {
            yield break;
        }
        yield return base.Close();
        yield return DettachGUIView();
    }
}
