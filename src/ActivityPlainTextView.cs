/*
 * Fills the title and content labels, then sizes the drag anchor to the content label, with 20
 * extra units of height.
 */
using proto_structs;
using GDSKit;

public class ActivityPlainTextView : GUIView
{
    public UILabel lblTitle;
    public UILabel lblContent;

    public GUIAnchor anchorDragContent;

    public void SetData(string title, string content)
    {
        lblTitle.text = title;
        lblContent.text = content;

        anchorDragContent.Width = lblContent.width;
        anchorDragContent.Height = lblContent.height+20;
    }
}
