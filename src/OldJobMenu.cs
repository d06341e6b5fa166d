/*
 * Drives a side menu that stacks running-job rows and prompt rows as animated items in a scroll
 * view. SetData fills _jobs and _prompts, and the first opening builds every row from them. Later
 * adds and removals each hand a coroutine to App.UIAnimMgr as a JobAddRemoved task whose conflict
 * handler answers Queue. Rows live in _items, keyed by a one-letter prefix plus the id, and are
 * ordered bottom to top as the prompts in reverse list order, then the jobs in list order.
 * GetIndexByItemId relies on that order when the rows above a removed row fall into its place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class OldJobMenu : ChromeIconsMenu
{
    /// <summary>
    /// These prefixes keep job ids and prompt ids apart in _items, and GetIndexByItemId reads the
    /// first character to tell which list a key belongs to.
    /// </summary>
    private const char JobItemPrefix = 'J';
    private const char PromptItemPrefix = 'P';
    public OldJobMenuItemJob jobMenuItemTemplate;
    public OldJobMenuItemPrompt jobMenuPromptTemplate;
    public GameObject scrollRegion;
    /// <summary>
    /// This gap is added to the job row template's height to give the step rows rise or fall by,
    /// e.g. 10 + 40 = 50.
    /// </summary>
    public int yInterval = 10;
    public int maxJobCount = 8;
    /// <summary>
    /// CheckScrollView turns scrolling and clipping on only above this count; with 3, a fourth row
    /// enables it.
    /// </summary>
    public int clipCount = 3;
    public float jobMenuItemSlideInDuration = 0.6f;
    public float jobMenuItemSlideOutDuration = 0.6f;
    public float jobMenuItemFallDuration = 0.6f;
    public float jobMenuItemFallDelay = 0.1f;

    /// <summary>
    /// Y position for the next row stacked on top. It grows by one step per top insert or rise,
    /// shrinks per fall, and returns to 0 on rebuild or when the last row is removed.
    /// </summary>
    private float _yOffset = 0;
    private List<JobVO> _jobs = new List<JobVO>();
    private List<OldJobMenuItemPrompt.JobMenuPromptInfo> _prompts =
        new List<OldJobMenuItemPrompt.JobMenuPromptInfo>();
    private Dictionary<string, OldJobMenuItemBase> _items =
        new Dictionary<string, OldJobMenuItemBase>();
    /// <summary>
    /// Stays true until the first-open rebuild has added every row; until then, a removal whose row
    /// is missing only drops the list entry.
    /// </summary>
    private bool _firstTimeOpened = true;

    /// <summary>
    /// Occurs when user clicked speed up on a job menu item
    /// </summary>
    public System.Action<JobVO> hdlBtnSpeedUpClicked;
    private bool _showTime = false;
    public GameObject scrollBar;
    public UIScrollView scrollView;

    public override void InitMenu(Chrome chrome)
    {
        base.InitMenu(chrome);
        var anchor = GetComponent<GUIAnchor>();
        var realWidth = anchor.width;
        // The menu slides in from one anchor width to the left, and the closing animation slides
        // it back out by the same width.
        openingAnim = new GUIAnchorSlideAnimation(Utils.GetLayoutFromGUIView(this),
            new Vector2(-realWidth, 0),
            new Vector2(0, 0),
            openDuration);
        closingAnim = new GUIAnchorSlideAnimation(Utils.GetLayoutFromGUIView(this),
            new Vector2(0, 0),
            new Vector2(-realWidth, 0),
            closeDuration);
    }
    private string JobIdToMenuItemId(string jobId)
    {
        return JobItemPrefix + jobId;
    }

    private string PromptIdToMenuItemId(string promptId)
    {
        return PromptItemPrefix + promptId;
    }

    /// <summary>
    /// Returns the row's index among the rows sorted bottom to top: prompts take the first
    /// _prompts.Count slots in reverse order and jobs follow in list order. With two prompts, the
    /// job at list index 1 gives 3 and the prompt at index 0 gives 1. A missing job id makes
    /// FindIndex return -1, so the result is -1 only when there are no prompts.
    /// </summary>
    private int GetIndexByItemId(string itemId)
    {
        var type = itemId[0];
        int result = -1;
        switch (type)
        {
            case JobItemPrefix:
                var jobId = itemId.Remove(0, 1);
                result = _jobs.FindIndex((j) => j.JobID == jobId);
                result += _prompts.Count;
                break;
            case PromptItemPrefix:
                var promptId = itemId.Remove(0, 1);
                result = _prompts.Count - 1
                         - _prompts.FindIndex((j) => j.id == promptId);
                break;
            default:
                Debug.LogError("GetIndexByItemId untreated " + type);
                break;
        }
        return result;
    }

    public void SetData(List<JobVO> jobs,
        List<OldJobMenuItemPrompt.JobMenuPromptInfo> prompts)
    {
        _jobs.Clear();
        _jobs.AddRange(jobs);
        _prompts.Clear();
        _prompts.AddRange(prompts);
    }

    public void SwitchContent(bool showTime)
    {
        _showTime = showTime;
        // Prompt rows have no OldJobMenuItemJob and are skipped. The flag is kept so that job rows
        // created later start in the same mode.
        foreach (var item in _items)
        {
            var jobContent = item.Value.GetComponent<OldJobMenuItemJob>();
            if (jobContent != null)
            {
                jobContent.SwitchContent(showTime);
            }
        }
    }
    void OnBtnSpeedUpClicked(JobVO job)
    {
        if (hdlBtnSpeedUpClicked != null)
        {
            hdlBtnSpeedUpClicked(job);
        }
    }
    public void UpdateOneJob(JobVO job)
    {
        var itemId = JobIdToMenuItemId(job.JobID);
        if (_items.ContainsKey(itemId))
        {
            var jobItem = _items[itemId].GetComponent<OldJobMenuItemJob>();
            if (jobItem != null)
            {
                jobItem.SetData(job);
            }
        }
    }

    /// <summary>
    /// Remaining seconds are EndTime minus the current server time, and progress is one minus
    /// remaining over Duration: with Duration 100 and 25 seconds left, the row shows 25 and 0.75.
    /// Jobs that have no row yet are skipped.
    /// </summary>
    public void UpdateJobTime()
    {
        foreach (var job in _jobs)
        {
            var itemId = JobIdToMenuItemId(job.JobID);
            if (!_items.ContainsKey(itemId))
            {
                continue;
            }
            var jobItem = _items[itemId].GetComponent<OldJobMenuItemJob>();
            if (jobItem != null)
            {
                jobItem.SetData(
                    (int)(job.EndTime
                    - App.ProxyMgr.ApplicationProxy.CurrentServerTime),
                    1 - (float)(job.EndTime
                            - App.ProxyMgr.ApplicationProxy.CurrentServerTime)
                        / job.Duration);
            }
        }
    }
    /// <summary>
    /// The list entry is removed only in the callback, after the slide-out and the fall, because
    /// the fall step still needs it to locate the row.
    /// </summary>
    public void RemoveOneJob(string jobId)
    {
        RemoveItem(JobIdToMenuItemId(jobId), delegate()
        {
            _jobs.RemoveAll(obj => obj.JobID == jobId);
        });
    }
    public void RemoveOnePrompt(string promptId)
    {
        RemoveItem(PromptIdToMenuItemId(promptId), delegate()
        {
            _prompts.RemoveAll(obj => obj.id == promptId);
        });
    }
    private void RemoveItem(string itemId, Action sc)
    {
        UIAnimTask task = new UIAnimTask(UIAnimTask.UIAnimType.JobAddRemoved);
        task.animTask = RemoveAndFallCoroutine(itemId, sc);
        task.checkConflictHandler = delegate(object para)
        {
            return UIAnimTask.UIAnimConflictType.Queue;
        };
        App.UIAnimMgr.StartAnim(task);
    }
    private IEnumerator RemoveAndFallCoroutine(string itemId,Action sc)
    {
        // Polls each frame, so a removal that runs before its item has been registered waits for
        // it. Before the first open the rebuild has not run, so the entry is only dropped.
        while (!_items.ContainsKey(itemId))
        {
            if (_firstTimeOpened)
            {
                sc();
                yield break;
            }
            yield return null;
        }
        // The row slides out and leaves _items first, so the fall step sorts only the remaining
        // rows.
        yield return RemoveOneJobItemCoroutine(itemId);

        // When rows remain, those above the gap fall one step; when none remain, the stacking
        // position is reset so the next top row starts at y 0.
        if (_items.Count >= 1)
        {
            yield return FallJobItemsCoroutine(itemId);
        }
        else
        {
            _yOffset = 0;
        }
        // The list update runs last because GetIndexByItemId, inside the fall step, must still
        // find the removed entry in _jobs or _prompts.
        sc();
    }
    private IEnumerator RemoveOneJobItemCoroutine(string itemId)
    {
        if (!_items.ContainsKey(itemId))
        {
            yield break;
        }
        var jobItem = _items[itemId];
        var anchor = jobItem.gameObject.GetComponent<GUIAnchor>();
        // The row slides left by its own width at its current height, and its GameObject is
        // destroyed when the slide completes.
        var fadingPos = new Vector2(-anchor.Size.x, anchor.Position.y);
        var jobFadingAnim = new GUIAnchorSlideAnimation(
            anchor,
            anchor.Position,
            fadingPos,
            jobMenuItemSlideOutDuration);
        _items.Remove(itemId);
        jobFadingAnim.completeHandler = delegate()
        {
            NGUITools.Destroy(jobItem.gameObject);
        };
        yield return jobFadingAnim.DoAnimation();

    }
    /// <summary>
    /// Sorts by anchor y ascending, which is bottom to top, with nulls first.
    /// </summary>
    private static int CompareItemByAnchorY(OldJobMenuItemBase x, OldJobMenuItemBase y)
    {
        if (x == null)
        {
            if (y == null)
            {
                return 0;
            }
            return -1;
        }
        else
        {
            if (y == null)
            {
                return 1;
            }
            var anchorX = x.gameObject.GetComponent<GUIAnchor>();
            var anchorY = y.gameObject.GetComponent<GUIAnchor>();
            var xPos = anchorX.Position;
            return xPos.y.CompareTo(anchorY.Position.y);
        }
    }
    private IEnumerator FallJobItemsCoroutine(string itemId)
    {
        // The removed row has already left _items, so its old index is now the sorted index of the
        // first row above it. Removing index 1 of four rows leaves three, and rows 1 and 2 of
        // those fall.
        int jobIdx = GetIndexByItemId(itemId);
        if (jobIdx == -1)
        {
            yield break;
        }
        int fromIdx = jobIdx;
        var sortedItems = new List<OldJobMenuItemBase>();
        sortedItems.AddRange(_items.Values);

        sortedItems.Sort(CompareItemByAnchorY);
        MultiTask fallingTask = new MultiTask();
        float delay = 0;
        var fallingDis = yInterval + jobMenuItemTemplate
                .GetComponent<GUIAnchor>().Size.y;
        for (var i = fromIdx; i < sortedItems.Count; i++)
        {
            var jobItem = sortedItems[i];
            var anchor = jobItem.gameObject.GetComponent<GUIAnchor>();
            var fallingPos = new Vector2(anchor.Position.x,
                anchor.Position.y - fallingDis);
            var jobFallingAnim = new GUIAnchorSlideAnimation(
                anchor,
                anchor.Position, fallingPos, jobMenuItemFallDuration);
            // Delays grow along the ascending list, so the lowest falling row starts first.
            var delayTask = new DelayTask(jobFallingAnim.DoAnimation(), delay);
            fallingTask.AddSubTask(delayTask);
            delay += jobMenuItemFallDelay;
        }
        yield return fallingTask.Exec();
        _yOffset -= fallingDis;
        CheckScrollView(_items.Count);
    }

    public void AddOneJob(JobVO job)
    {
        // The job joins _jobs at once, but its row is created only when the queued task runs;
        // RemoveAndFallCoroutine waits for that row if a removal arrives first.
        _jobs.Add(job);
        UIAnimTask task = new UIAnimTask(UIAnimTask.UIAnimType.JobAddRemoved);
        task.animTask = AddOneJobItemCoroutine(job);
        task.checkConflictHandler = delegate(object para)
        {
            return UIAnimTask.UIAnimConflictType.Queue;
        };
        App.UIAnimMgr.StartAnim(task);
    }

    private IEnumerator AddOneJobItemCoroutine(JobVO job)
    {
        // Clicks on the speed-up button are forwarded through the menu's handler, and clicking the
        // icon calls HandlePositionTransport for this job.
        var jobItem = GameObject.Instantiate(jobMenuItemTemplate)
            as OldJobMenuItemJob;
        jobItem.Init(_showTime);
        jobItem.SetData(job);
        jobItem.hdlBtnSpeedUpClicked = OnBtnSpeedUpClicked;
        UIEventListener.Get(jobItem.sprItem.gameObject).onClick = delegate (GameObject obj){
            App.ProxyMgr.MarchProxy.HandlePositionTransport(job);
        };
        // Job rows are always stacked on top at _yOffset, so a new job lands above every row,
        // matching its place at the end of _jobs.
        yield return AddOneItemCoroutine(jobItem,
            JobIdToMenuItemId(job.JobID), true);
    }

    public void AddOnePrompt(OldJobMenuItemPrompt.JobMenuPromptInfo prompt)
    {
        UIAnimTask task = new UIAnimTask(UIAnimTask.UIAnimType.JobAddRemoved);
        task.animTask = AddOnePromptItemCoroutine(prompt);
        task.checkConflictHandler = delegate(object para)
        {
            return UIAnimTask.UIAnimConflictType.Queue;
        };
        App.UIAnimMgr.StartAnim(task);
    }

    private IEnumerator AddOnePromptItemCoroutine(
        OldJobMenuItemPrompt.JobMenuPromptInfo prompt,
        bool isInTop = false)
    {
        // A prompt added at runtime is appended to _prompts and placed at y 0 after every row
        // rises, which matches index 0 for the last prompt. During the rebuild (isInTop true), the
        // prompt is already listed and is stacked on top instead.
        if (!isInTop)
        {
            _prompts.Add(prompt);
        }
        var promptItem = GameObject.Instantiate(jobMenuPromptTemplate)
            as OldJobMenuItemPrompt;
        promptItem.SetDate(prompt);
        yield return AddOneItemCoroutine(promptItem,
            PromptIdToMenuItemId(prompt.id), isInTop);
    }

    /// <summary>
    /// Every row moves up one step, starting with the top row; _yOffset then rises by the same
    /// step, so top inserts stay above all rows.
    /// </summary>
    private IEnumerator RiseAllJobItemsCoroutine()
    {
        var sortedItems = new List<OldJobMenuItemBase>();
        sortedItems.AddRange(_items.Values);

        sortedItems.Sort(CompareItemByAnchorY);
        sortedItems.Reverse();
        MultiTask risingTask = new MultiTask();
        float delay = 0;
        var fallingDis = yInterval + jobMenuItemTemplate
                .GetComponent<GUIAnchor>().Size.y;
        for (var i = 0; i < sortedItems.Count; i++)
        {
            var jobItem = sortedItems[i];
            var anchor = jobItem.gameObject.GetComponent<GUIAnchor>();
            var risingPos = new Vector2(anchor.Position.x,
                anchor.Position.y + fallingDis);
            var jobRisingAnim = new GUIAnchorSlideAnimation(
                anchor,
                anchor.Position, risingPos, jobMenuItemFallDuration);
            var delayTask = new DelayTask(jobRisingAnim.DoAnimation(), delay);
            risingTask.AddSubTask(delayTask);
            delay += jobMenuItemFallDelay;
        }

        yield return risingTask.Exec();
        _yOffset += fallingDis;
        CheckScrollView(_items.Count);
    }

    private IEnumerator AddOneItemCoroutine(OldJobMenuItemBase baseItem,
        string id, bool isInTop)
    {
        if (!isInTop)
        {
            yield return RiseAllJobItemsCoroutine();
        }

        CheckScrollView(_items.Count + 1);

        baseItem.name = "Job " + _items.Count;

        Utils.AddChildAndReset(scrollView.gameObject, baseItem.gameObject,
            true, true);
        baseItem.transform.localPosition = new Vector3(0, -1000, 0);
        var anchor = baseItem.gameObject.GetComponent<GUIAnchor>();
        // Top inserts go at _yOffset and bottom inserts at the y 0 left free by the rise. Either
        // way, the row starts one width to the left and slides to x 0.
        var posY = isInTop ? _yOffset : 0;
        anchor.Position = new Vector2(-anchor.Size.x, posY);
        _items.Add(id, baseItem);
        baseItem.gameObject.SetActive(true);
        var jobOpeningAnim = new GUIAnchorSlideAnimation(anchor,
            anchor.Position, new Vector2(0, posY), jobMenuItemSlideInDuration);
        if (isInTop)
        {
            // _yOffset advances by one row height plus the gap before the slide-in is awaited, so
            // the next top insert already gets the slot above.
            _yOffset += anchor.Size.y + yInterval;
        }
        yield return jobOpeningAnim.DoAnimation();
    }

    public override IEnumerator OpeningAnimation()
    {
        // The first opening queues the rebuild of all rows and does not yield the base opening
        // animation; later openings run only the base animation.
        if (_firstTimeOpened)
        {
            UIAnimTask animTask = new UIAnimTask(UIAnimTask.UIAnimType.JobAddRemoved);
            animTask.animTask = OpeningAnimationCo();
            animTask.checkConflictHandler = delegate(object para)
            {
                return UIAnimTask.UIAnimConflictType.Queue;
            };
            App.UIAnimMgr.StartAnim(animTask);
        }
        else
        {
            yield return base.OpeningAnimation();
        }
    }

    private IEnumerator OpeningAnimationCo()
    {
        // Existing rows are destroyed and the stacking position is reset, so the rebuild starts
        // from an empty stack.
        _yOffset = 0;
        if (jobMenuItemTemplate == null)
        {
            yield break;
        }
        foreach (var jobItem in _items.Values)
        {
            NGUITools.Destroy(jobItem.gameObject);
        }
        _items.Clear();
        MultiTask jobComeInTask = new MultiTask();
        // Prompts in reverse order, then jobs in order, are each stacked on top behind a 0.1
        // second delay, giving the bottom-to-top order GetIndexByItemId assumes.
        foreach (var prompt in Enumerable.Reverse(_prompts))
        {
            jobComeInTask.AddSubTask(
                new DelayTask(AddOnePromptItemCoroutine(prompt, true), 0.1f));
        }

        foreach (var job in _jobs)
        {
            jobComeInTask.AddSubTask(
                new DelayTask(AddOneJobItemCoroutine(job), 0.1f));
        }

        yield return jobComeInTask.Exec();
        _firstTimeOpened = false;
    }

    private void CheckScrollView(int itemCount)
    {
        EnableScrollView(itemCount > clipCount);
    }

    /// <summary>
    /// The parent's drag collider, the scroll view and the panel clipping are switched together:
    /// soft clipping when on, no clipping when off.
    /// </summary>
    void EnableScrollView(bool val)
    {
        scrollView.transform.parent.GetComponent<BoxCollider>().enabled = val;
        scrollView.enabled = val;
        scrollView.UpdateScrollbars();
        var scrollPanel = scrollView.GetComponent<UIPanel>();
        scrollPanel.clipping = val ? UIDrawCall.Clipping.SoftClip :
        UIDrawCall.Clipping.None;
    }
}
