using UnityEngine;
using proto_structs;
using System;

/// <summary>
/// One row of the bookmark list: the bookmark's title, coordinates and notes, with a go-to and an
/// edit button.
/// </summary>
public class BookmarkTipInfo : MonoBehaviour
{
    public UILabel lblName;
    public UILabel lblCoordX;
    public UILabel lblCoordY;
    public UILabel lblNotes;

    public Action<int, int> gotoHandler;
    public Action<Bookmark> editHandler;

    private Bookmark _bookmark;

    public void SetData(Bookmark bm)
    {
        _bookmark = bm;
        lblName.text = bm.title;
        lblCoordX.text = bm.x + String.Empty;
        lblCoordY.text = bm.y + String.Empty;
        lblNotes.text = bm.desc;
    }

    public void OnBtnGotoClicked()
    {
        // Clicks before a handler or a bookmark is set are ignored.
        if (gotoHandler != null && _bookmark != null)
        {
            gotoHandler((int)_bookmark.x, (int)_bookmark.y);
        }
    }

    public void OnBtnEditClicked()
    {
        if (editHandler != null && _bookmark != null)
        {
            editHandler(_bookmark);
        }
    }
}
