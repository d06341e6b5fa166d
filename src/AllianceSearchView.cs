using System;
using UnityEngine;

/// <summary>
/// Alliance page to search alliances by tag or name: the input, its search button and the list
/// of results.
/// </summary>
public class AllianceSearchView : GUIView
{
    public AllianceListView allianceListView;
    public UIInput input;
    public UILabel lblSearchTag;
    public UIButton btnSearch;

    public Action<string> hdlSearchBtnClicked;

    void Awake()
    {
        UIEventListener.Get(btnSearch.gameObject).onClick = go => OnSearchClicked();
    }

    public void OnSearchClicked()
    {
        if (hdlSearchBtnClicked != null)
        {
            hdlSearchBtnClicked(input.value.Trim());
        }
    }
}
