using System.Collections.Generic;

/// <summary>
/// Research channel of the event menu: one tab per research sort with its research tree; a slot
/// opens the research info dialog. The tab opened first is the sort (or sort index) passed in
/// the args, else the first one; the tree is redrawn when research data or research jobs change.
/// </summary>
public class ResearchViewMediator : Mediator<ResearchView>
{
    List<string> _sorts;
    int _curIdx;

    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.ResearchDataReceived, OnResearchChanged);
        AddListener(EventId.OneJobAdded, OnResearchChanged);
        AddListener(EventId.OneJobRemoving, OnResearchChanged);
    }

    public override void OnOpen(object param)
    {
        _sorts = new List<string>(App.ProxyMgr.ResearchProxy.GraphTreeDict.Keys);
        _curIdx = FindDefaultIndex(param);

        View.hdlToggleClicked = OnToggleClicked;
        View.hdlSlotClicked = OnSlotClicked;
        View.Init(_sorts, _curIdx);
        View.ResetPosition();
    }

    /// <summary>
    /// The args of the event menu hold the view id first when the menu opens and not when it
    /// switches, so the first string or int found is taken; "null" means none.
    /// </summary>
    int FindDefaultIndex(object param)
    {
        object[] args = param as object[];
        if (args == null)
        {
            args = new object[] { param };
        }
        foreach (var arg in args)
        {
            if (arg is string)
            {
                int idx = _sorts.IndexOf((string)arg);
                if (idx >= 0)
                {
                    return idx;
                }
            }
            else if (arg is int)
            {
                int idx = (int)arg;
                if (idx >= 0 && idx < _sorts.Count)
                {
                    return idx;
                }
            }
        }
        return 0;
    }

    void OnToggleClicked(int idx)
    {
        _curIdx = idx;
        View.SetData(idx);
        View.ResetPosition();
    }

    void OnSlotClicked(ResearchGraphVO vo)
    {
        App.GUIMgr.OpenDialog(GUIDialogId.ResearchInfo, vo);
    }

    void OnResearchChanged(object param)
    {
        if (_sorts != null && _sorts.Count > 0)
        {
            View.SetData(_curIdx);
        }
    }
}
