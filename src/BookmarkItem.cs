/*
 * Row widget for one bookmark. SetData keeps the bookmark and copies its title, coordinates and
 * notes into the labels. The edit and goto buttons pass that stored bookmark to whichever handlers
 * were assigned from outside, if any.
 */
using UnityEngine;
using proto_structs;
using System;
public class BookmarkItem : MonoBehaviour
{
    public UILabel lblName;
    public UILabel lblCoordX;
    public UILabel lblCoordY;
    public UILabel lblNotes;
    public UIButton btnEdit;
    public UIButton btnGoto;
    public Bookmark bookmark;

    public Action<Bookmark> hdlBtnEditClicked;
    public Action<Bookmark> hdlBtnGotoClicked;

    private bool _newAdded = true;

    public void SetData(Bookmark bm)
    {
        bookmark = bm;
        lblName.text = bm.title;
        // Concatenating an empty string turns each coordinate into label text.
        lblCoordX.text = bm.x + String.Empty;
        lblCoordY.text = bm.y + String.Empty;
        lblNotes.text = bm.desc;
    }

    public void OnBtnEditClicked()
    {
        if (hdlBtnEditClicked != null)
        {
            hdlBtnEditClicked(bookmark);
        }
    }

    public void OnBtnGotoClicked()
    {
        if (hdlBtnGotoClicked != null)
        {
            hdlBtnGotoClicked(bookmark);
        }
    }

    public void SetAddFlag(bool val)
    {
        _newAdded = val;
    }
}
