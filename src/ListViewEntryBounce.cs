/*
 * Snaps a ScrollView so that a chosen point inside one list entry lines up with the alignRoot
 * object, and reports which entry currently sits under alignRoot. Positions are compared as
 * offsets along the scroll axis in the scroll view's local space, against the offset/length ranges
 * that ListView provides. Awake hooks the scroll view events: drag end and momentum moves call
 * Checkpoint, which starts a spring toward the nearest entry once momentum is low. Every late
 * update recomputes the focused entry and fires the exit and enter callbacks. JumpToEntry moves to
 * an entry at once without the spring.
 */
using UnityEngine;

public class ListViewEntryBounce : MonoBehaviour {
    public enum BonuceAlignType
    {
        Center,
        Left,
        Right,
        Top,
        Bottom,
    }

    public System.Action<int> onEntryEntered;
    public System.Action<int> onEntryExited;
    public GameObject alignRoot;
    public ListViewEntryBounce.BonuceAlignType alignType;
    public float momentumThreshold = 0.001f;

    protected bool isHorizontal;
    protected ScrollView scrollView;
    protected ListView listView;
    public BonuceAlignType AlignType {
        get {
            return alignType;
        }
        set {
            alignType = value;
            // The value is stored before it is checked; horizontal lists accept only Center, Left
            // or Right, and vertical lists only Top, Bottom or Center.
            if(isHorizontal) {
                Utils.Assert(alignType == BonuceAlignType.Left ||
                    alignType == BonuceAlignType.Right ||
                    alignType == BonuceAlignType.Center,
                    string.Empty);
            } else {
                Utils.Assert(alignType == BonuceAlignType.Top ||
                    alignType == BonuceAlignType.Bottom ||
                    alignType == BonuceAlignType.Center,
                    string.Empty);
            }
        }
    }

    /// <summary>
    /// Indexed by (int)alignType, so the order must match the enum. The aligned point of an entry
    /// is offset + length * factor, e.g. offset 200, length 100, Center gives 250.
    /// </summary>
    static readonly float[] alignFactors = {
        0.5f, // Center
        0.001f, // Left
        0.999f, // Right
        0.001f, // Top
        0.999f, // Bottom
    };

	void Awake () {
        // The null check keeps the event handlers from being added twice; OnDestroy removes these
        // same three handlers.
        if(null == scrollView) {
            scrollView = GetComponent<ScrollView>();
            // Checkpoint asserts this stays false, and the spring started in StartBounceMovement
            // does the pulling back instead.
            scrollView.restrictWithinPanel = false;
            Utils.Assert(
                scrollView.movement == ScrollView.Movement.Horizontal ||
                scrollView.movement == ScrollView.Movement.Vertical,
                string.Empty);

            isHorizontal = scrollView.movement == ScrollView.Movement.Horizontal;
            listView = GetComponent<ListView>();

            scrollView.onDragFinished += Checkpoint;
            scrollView.onMomentumMove += Checkpoint;
            scrollView.onLateUpdate += OnScrollViewLateUpdate;
        }
	}

    void OnDestroy() {
        if(null != scrollView) {
            scrollView.onDragFinished -= Checkpoint;
            scrollView.onMomentumMove -= Checkpoint;
            scrollView.onLateUpdate -= OnScrollViewLateUpdate;
        }
    }

    public void JumpToEntry(int index) {
        StopMomentum();

        var ranges = listView.ItemRanges;
        Utils.Assert(ranges != null && index >=0 && index < ranges.Count, string.Empty);

        // Example: the entry has offset 200 and length 100, and the current focus is 120; with
        // Center the target is 250, so restoreOffset is 130 and a horizontal view moves by -130.
        float targetFocusOffset = ranges[index].offset + ranges[index].length* alignFactors[(int)alignType];
        float restoreOffset = targetFocusOffset - LocalFocusOffset;

        // X is negated but Y is not, because LocalFocusOffset already flips the sign of Y.
        scrollView.MoveRelative(isHorizontal 
            ? new Vector3(-restoreOffset, 0, 0)
            : new Vector3(0, restoreOffset, 0));

        UpdateCurrentFocusEntry();
    }

    void Checkpoint() {
        Utils.Assert(!scrollView.restrictWithinPanel, string.Empty);

        // The floor keeps the threshold positive, so a zero or negative setting still lets a
        // momentum of zero through.
        float threshold = Mathf.Max(momentumThreshold, Mathf.Epsilon);
        if (scrollView.currentMomentum.magnitude <= threshold) {
            StopMomentum();
            StartBounceMovement();
        }
    }

    void StopMomentum() {
        scrollView.currentMomentum = Vector3.zero;
        scrollView.DisableSpring();
    }

    /// <summary>
    /// -1 means that no entry lies under alignRoot.
    /// </summary>
    int currentFocusEntry = -1;
    public int CurrentFocusEntry {
		get {
			return currentFocusEntry;
		}
	}

    void UpdateCurrentFocusEntry() {
        int index = CalculateFocusingIndex();
        // Exit is raised before enter, and neither is raised for -1.
        if(index != currentFocusEntry) {
            var previousFocusEntry = currentFocusEntry;
            currentFocusEntry = index;

            if(previousFocusEntry >= 0 && null != onEntryExited) {
                onEntryExited(previousFocusEntry);
            }

            if(currentFocusEntry >= 0 && null != onEntryEntered) {
                onEntryEntered(currentFocusEntry);
            }
        }
    }

    void OnScrollViewLateUpdate() {
        if(!Application.isPlaying) { return; }
        UpdateCurrentFocusEntry();
    }

    void StartBounceMovement() {
        // Nothing is snapped when the content cannot scroll on its axis, when there is no
        // alignRoot, or when the list is empty.
        if(isHorizontal && !scrollView.shouldMoveHorizontally) { return; }
        if(!isHorizontal && !scrollView.shouldMoveVertically) { return; }
        if(null == alignRoot) { return; }
        // at least one entry
        var ranges = listView.ItemRanges;
        if(ranges == null || ranges.Count <= 0) { return; }

        Vector3 targetBouncePosition = CalculateTargetBouncePosition();

        // update position at integer to prevent subpixel line (ugh!)
        targetBouncePosition.x = Mathf.Round(targetBouncePosition.x);
        targetBouncePosition.y = Mathf.Round(targetBouncePosition.y);

        // the user must have stopped dragging,
        // so we need to restore the elasticity so the panel can be bounced back if necessary.
        SpringPanel.Begin(scrollView.panel.gameObject, targetBouncePosition, 13F).strength = 8;
    }

    /// <summary>
    /// The ranges are assumed to be sorted by ascending offset, so the loop stops at the first
    /// entry past the focus. Both edges count, so a focus on a shared boundary goes to the earlier
    /// entry.
    /// </summary>
    private int CalculateFocusingIndex() {
        if(null == alignRoot) { return -1; }

        var ranges = listView.ItemRanges;
        if(ranges == null) { return -1; }

        float currentFocusOffset = LocalFocusOffset;

        for(int i = 0, total = ranges.Count; i < total; ++i) {
            ListView.Range<float> rg = ranges[i];
            if(rg.offset <= currentFocusOffset && rg.offset + rg.length >= currentFocusOffset) {
                return i;
            }

            if(rg.offset > currentFocusOffset) { break; }
        }

        // no focusing entry
        return -1;
    }

    float LocalFocusOffset {
        get {
            // Vertical offsets grow downward while local y grows upward, so the vertical value is
            // negated.
            Vector3 localPos = scrollView.transform.InverseTransformPoint(alignRoot.transform.position);
            if(isHorizontal) {
                return localPos.x;
            } else {
                // note we should flip sign.
                return -localPos.y;
            }
        }
    }

    Vector3 CalculateTargetBouncePosition() {
        Utils.AssertNotNull(alignRoot);

        float currentFocusOffset = LocalFocusOffset;
        Vector3 currentLocalPos = scrollView.transform.localPosition;

        var ranges = listView.ItemRanges;
        float alignToneighbouringOffset = 0;
        int foundIndex = -1;

        // A focus before the first entry snaps to entry 0, and one past the end of the last entry
        // snaps to the last. Inside that span, ranges[0] either contains the focus or lies before
        // it, so ranges[i - 1] is never read with i = 0.
        if(currentFocusOffset < ranges[0].offset) {
            foundIndex = 0;
        } else if(currentFocusOffset > ranges[ranges.Count - 1].offset + ranges[ranges.Count - 1].length) {
            foundIndex = ranges.Count - 1;
        } else {
            for(int i = 0, total = ranges.Count; i < total; ++i) {
                if(ranges[i].offset <= currentFocusOffset && ranges[i].offset + ranges[i].length >= currentFocusOffset) {
                    foundIndex = i;
                    break;
                }

                if(ranges[i].offset > currentFocusOffset) {
                    ListView.Range<float> previousRg = ranges[i - 1];
                    float alignCenterOffset0 =
                        ranges[i - 1].offset +
                        ranges[i - 1].length * alignFactors[(int)alignType];
                    float alignCenterOffset1 =
                        ranges[i].offset +
                        ranges[i].length * alignFactors[(int)alignType];
                    // The focus lies in a gap between entries, so the entry whose aligned point is
                    // closer wins, and the earlier one wins a tie. Example: entries at 0–100 and
                    // 120–220 with Center have aligned points 50 and 170; a focus of 105 is 55
                    // from the first and 65 from the second, so the first is chosen.
                    bool aligningHead = System.Math.Abs(alignCenterOffset0 - currentFocusOffset) <= System.Math.Abs(alignCenterOffset1 - currentFocusOffset);

                    foundIndex = aligningHead ? i - 1 : i;

                    break;
                }
            }
        }

        Utils.Assert(foundIndex >= 0, string.Empty);

		alignToneighbouringOffset = ranges[foundIndex].offset + ranges[foundIndex].length * alignFactors[(int)alignType];
        float restoreOffset = alignToneighbouringOffset - currentFocusOffset;
        
        // The same sign convention as JumpToEntry, applied to an absolute local position so the
        // spring has a target.
        if(isHorizontal) {
            return new Vector3(currentLocalPos.x - restoreOffset, currentLocalPos.y, currentLocalPos.z );
        } else {
            return new Vector3(currentLocalPos.x, currentLocalPos.y + restoreOffset, currentLocalPos.z);
        }
    }
}
