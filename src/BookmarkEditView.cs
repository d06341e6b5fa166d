/*
 * Edits a map bookmark in a dialog. Init wires the three category toggles and static labels.
 * SetData stores a bookmark, picks create or edit buttons and title, and RefreshUI copies
 * coordinates, description and category into the widgets. Button callbacks build a fresh Bookmark
 * from the stored one plus current widget state for addHandler or updateHandler, while delete
 * passes the stored bookmark itself to removeHandler. Init must run before SetData, because the
 * category loops walk a list only Init fills.
 */
using System.Collections.Generic;
using proto_structs;
using UnityEngine;

public class BookmarkEditView : GUIDialog
{
    public UILabel lblDesc;
    public UILabel lbTitle;

    public UILabel lbCoordX;
    public UILabel lbCoordY;

    public UIInput inputDesc;
    public UIToggle tglEnemy;
    public UIToggle tglFriend;
    public UIToggle tglFavor;

    public GameObject btnConfirm;
    public GameObject btnDelete;
    public GameObject btnCreate;

    public UILabel lbBtnConfirm;
    public UILabel lbBtnCreate;
    public UILabel lbBtnDelete;

    public UILabel lblEnemy;
    public UILabel lblFriend;
    public UILabel lblFavor;

    public delegate void BookmarkOpHandler(Bookmark bookmark);

    /// <summary>
    /// Each handler is optional, and a click with its handler unset does nothing.
    /// </summary>
    public BookmarkOpHandler addHandler;
    public BookmarkOpHandler updateHandler;
    public BookmarkOpHandler removeHandler;

    private Bookmark _bookmark;
    private Coord _coord;

    private Dictionary<int, UIToggle> categoryDic = new Dictionary<int, UIToggle>();
    /// <summary>
    /// The list fixes the order ENEMY, FRIEND, FAVOR, which decides GetCategory's answer when more
    /// than one toggle is on.
    /// </summary>
    private List<proto_structs.BookmarkCategory> categoryList = new List<proto_structs.BookmarkCategory>();

    public void SetData(Bookmark bookmark)
    {
        _bookmark = bookmark;

        RefreshUI();
    }


    public void SetData(Coord coord)
    {
        _coord = coord;

        RefreshUI();
    }


    /// <summary>
    /// Create shows only the create button, and Edit shows delete and confirm. Any other mode
    /// leaves the buttons as they were but still gets the edit title.
    /// </summary>
    public void SetData(Bookmark bookmark, BookmarkProxy.BookMarkEditMode editMode)
    {
        _bookmark = bookmark;

        if (BookmarkProxy.BookMarkEditMode.Create == editMode)
        {
            btnDelete.SetActive(false);
            btnConfirm.SetActive(false);
            btnCreate.SetActive(true);

        }
        else if (BookmarkProxy.BookMarkEditMode.Edit == editMode)
        {
            btnDelete.SetActive(true);
            btnConfirm.SetActive(true);
            btnCreate.SetActive(false);
        }

        SetTile(editMode);

        RefreshUI();
    }

    public void Init()
    {
        // Clearing first lets Init run again without Dictionary.Add throwing on a duplicate key.
        categoryDic.Clear();
        categoryList.Clear();

        categoryDic.Add((int)proto_structs.BookmarkCategory.ENEMY, tglEnemy);
        categoryDic.Add((int)proto_structs.BookmarkCategory.FRIEND, tglFriend);
        categoryDic.Add((int)proto_structs.BookmarkCategory.FAVOR, tglFavor);


        categoryList.Add(proto_structs.BookmarkCategory.ENEMY);
        categoryList.Add(proto_structs.BookmarkCategory.FRIEND);
        categoryList.Add(proto_structs.BookmarkCategory.FAVOR);
        InitStaticLabels();
    }

    private void InitStaticLabels()
    {
        lblEnemy.text = DI18n.T("dialog.bookmark.type.enemy");
        // The FAVOR toggle is labeled with the neutral text key.
        lblFavor.text = DI18n.T("dialog.bookmark.type.neutral");
        lblFriend.text = DI18n.T("dialog.bookmark.type.friend");

        lbBtnCreate.text = DI18n.T("button.confirm");
        lbBtnConfirm.text = DI18n.T("button.confirm");
        lbBtnDelete.text = DI18n.T("button.delete");
    }


    void SetTile(BookmarkProxy.BookMarkEditMode mode)
    {
        if (BookmarkProxy.BookMarkEditMode.Create == mode)
        {
            lbTitle.text = DI18n.T("dialog.bookmark.new.title");
        }
        else
        {
            lbTitle.text = DI18n.T("dialog.bookmark.edit.title");
        }
    }


    public void RefreshUI()
    {
        // With no stored bookmark, the widgets keep whatever values they had.
        if(_bookmark != null)
        {
            lbCoordX.text = _bookmark.x.ToString();
            lbCoordY.text = _bookmark.y.ToString();
            inputDesc.value = _bookmark.desc;

            SetCategory(_bookmark.category);
        }
    }


    /// <summary>
    /// Returns the first category in list order whose toggle is on. If none is on, for example
    /// before Init or after SetCategory with an unlisted category, it falls back to FAVOR.
    /// </summary>
    private proto_structs.BookmarkCategory GetCategory()
    {
        for (var i = 0; i < categoryList.Count; i++)
        {
            var category = categoryList[i];
            UIToggle toggle = categoryDic[(int) category];
            if (toggle != null && toggle.value)
            {
                return category;
            }
        }

        return proto_structs.BookmarkCategory.FAVOR;
    }


    /// <summary>
    /// Turns on only the toggle matching cate and turns the others off. A category outside the list
    /// leaves all three off.
    /// </summary>
    private void SetCategory(proto_structs.BookmarkCategory cate)
    {
        for (var i = 0; i < categoryList.Count; i++)
        {
            var category = categoryList[i];
            UIToggle toggle = categoryDic[(int)category];
            var flag = cate == category;

            if(toggle != null)
            {
                toggle.value = flag;
            }

        }
    }


    public void OnTglChange()
    {
        
    }

    /// <summary>
    /// Position, title and type come from the stored bookmark, the category comes from the toggles
    /// and the description from lblDesc. The id is left at its default.
    /// </summary>
    public void OnAddClick()
    {
        if(addHandler != null)
        {
            Bookmark bookmark = new Bookmark();
            bookmark.x = _bookmark.x;
            bookmark.y = _bookmark.y;
            bookmark.title = _bookmark.title;
            bookmark.type = _bookmark.type;
            bookmark.category = GetCategory();
            bookmark.desc = lblDesc.text;
            addHandler(bookmark);
        }
    }


    /// <summary>
    /// The new bookmark carries the stored id with the toggled category and the input's
    /// description, so the handler can match it to the existing record.
    /// </summary>
    public void OnUpdateClick()
    {
        if(updateHandler != null)
        {
            Bookmark bookmark = new Bookmark();
            bookmark.x = _bookmark.x;
            bookmark.y = _bookmark.y;
            bookmark.category = GetCategory();
            bookmark.desc = inputDesc.value;
            bookmark.id = _bookmark.id;
            updateHandler(bookmark);
        }
    }


    /// <summary>
    /// Passes the stored object itself, not a copy.
    /// </summary>
    public void OnRmvClick()
    {
        if(removeHandler != null)
        {
            removeHandler(_bookmark);
        }
    } }
