/*
 * Moves a column of troop transforms along a smoothed path polyline in step with server time,
 * draws the path as a mesh and tints it by relation. InitMarchLine builds the path but sets the
 * end time to zero, so nothing moves until UpdateMarchState supplies the end time and duration.
 * After that, each Update turns elapsed time into a fraction of the path and places every troop at
 * its own offset from the column's centre. Awake works out those offsets. When server time reaches
 * the end time, Arrive raises Arriving and returns the object to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class MarchLine : MonoBehaviour
{

    #region View Elements

    const float CursorCount = 5f;
    const float StartMargin = 4f;
    const float EndMargin = 4f;
    public SpriteRenderer sprArrow;
    /// <summary>
    /// Per-troop working data. disToMarchCenter is fixed in Awake; the other fields are rewritten
    /// on every position update.
    /// </summary>
    class sTroopNode
    {
        public Vector3 segment;
        public Vector3 position;
        public float disToMarchCenter;
        public float disTemp;
        public bool isFinish;
    }
    List<sTroopNode> troopNodeList;
    public MeshFilter lineMeshFilter;
    public MeshRenderer lineMeshRenderer;
    MarchLineMeshBase meshLine;
    bool isFullLine { get; set; }
    bool RangeDisplay;
    #endregion

    private ulong _endTime;
    private ulong _duration;
    private Vector3[] _corners;
    private float[] _segLength;
    private float _totalLength;
    private float _dispLength;

    public List<Transform> troopList = new List<Transform>();
    public float MaxRotateDegreesDelta = 1.3f;
    private bool _isFirstUpdate = true;

    public MarchVO marchVO;
    private bool _arrived = false;

    public event ArrivingCallback Arriving;
    public delegate void ArrivingCallback(string marchId);

    /// <summary>
    /// Offsets are measured in the XZ plane from the troops' authored positions. With three troops
    /// spaced 1 apart, the running distances are 0, 1 and 2, half the total is 1, and the offsets
    /// come out as 1, 0 and -1. The first troop therefore leads the column centre and the last one
    /// trails it.
    /// </summary>
    void Awake()
    {
        troopNodeList = new List<sTroopNode>(troopList.Count);
        for (int i = 0; i < troopList.Count; i++)
        {
            sTroopNode node = new sTroopNode();
            troopNodeList.Add(node);
        }

        Vector2 segment = Vector2.zero;
        Vector2 segment2 = segment;
        Vector2 pos = Vector2.zero;
        Vector2 lastPos = Vector2.zero;
        float disTemp = 0;
        for (int i = 1; i < troopList.Count; i++)
        {
            Transform t = troopList[i];
            Transform lastT = troopList[i - 1];
            pos.x = t.position.x;
            pos.y = t.position.z;
            lastPos.x = lastT.position.x;
            lastPos.y = lastT.position.z;
            disTemp += Vector2.Distance(pos, lastPos);
            troopNodeList[i].disToMarchCenter = disTemp;
            if (i > 1)
            {
                segment2 = lastPos - pos;
                // A negative dot product means two consecutive gaps point in opposite directions,
                // so the troops don't form a single line.
                if (Vector2.Dot(segment2, segment) < 0)
                {
                    Debug.LogError("MarchLine: Troop nodes is not in order line");
                }
                segment = segment2;
            }
        }
        float totalDis = disTemp / 2;

        for (int i = 0; i < troopNodeList.Count; i++)
        {
            troopNodeList[i].disToMarchCenter = totalDis - troopNodeList[i].disToMarchCenter;
        }
    }

    /// <summary>
    /// Falls back to this object's position when there are no troops.
    /// </summary>
    public Vector3 GetFocusPos()
    {
        if (troopList.Count == 0)
        {
            return transform.position;
        }
        return troopList[0].position;
    }

    /// <summary>
    /// isFullLine must be set before SetMarchCorners because it selects the mesh type.
    /// </summary>
    public void InitMarchLine(MarchVO vo, Vector3[] corners, bool fullLine)
    {
        _arrived = false;
        _isFirstUpdate = true;
        RangeDisplay = false;
        _endTime = 0;
        marchVO = vo;
        isFullLine = fullLine;
        SetMarchCorners(corners);
        updateGeneral();
    }

    /// <summary>
    /// The segment lengths and the total length are measured on the smoothed corners, not on the
    /// raw ones. Resetting _isFirstUpdate makes troops snap to the new heading instead of turning
    /// gradually.
    /// </summary>
    public void SetMarchCorners(Vector3[] corners)
    {
        _corners = MarchLineHelper.Smooth(corners, 1f, 3);
        _segLength = new float[_corners.Length - 1];
        _totalLength = 0f;
        for (int i = 0; i < _corners.Length - 1; ++i)
        {
            float mag = (_corners[i + 1] - _corners[i]).magnitude;
            _segLength[i] = mag;
            _totalLength += mag;
        }

        if (isFullLine)
        {
            meshLine = new MarchLineMeshLong();
            meshLine.line = lineMeshFilter;
            meshLine.lineRender = lineMeshRenderer;
            meshLine.line.mesh = MarchLineHelper.CreateLineMesh(_corners, 0.1f);
        }
        else
        {
            meshLine = new MarchLineMeshShort();
            meshLine.line = lineMeshFilter;
            meshLine.lineRender = lineMeshRenderer;
            meshLine.line.mesh = MarchLineHelper.CreateLineMeshShort(_corners, 0.1f);
        }

        _isFirstUpdate = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (marchVO != null && !_arrived)
        {
            updateGeneral();
        }
    }

    void OnDestroy()
    {
        _arrived = true;
    }

    public void UpdateMarchState(ulong endTime, ulong duration)
    {
        _endTime = endTime;
        _duration = duration;
        updateGeneral();
    }

    /// <summary>
    /// The guard keeps the Arriving event from firing twice. The event carries the march id; the
    /// object then goes back to the pool under its GameObject name.
    /// </summary>
    public void Arrive()
    {
        if (_arrived)
        {
            return;
        }
        Arriving(marchVO.MarchInfo.id);

        _arrived = true;
        ObjectPoolManager.Instance().ReturnObject(gameObject.name, gameObject);
    }

    #region Update internal
    private void updateLine(float rate)
    {
        if (RangeDisplay)
        {
            float r = rate * _totalLength * CursorCount;
            float s = r - _dispLength * CursorCount / 2;
            float e = r + _dispLength * CursorCount / 2;
        }
    }

    /// <summary>
    /// Each troop's target distance is progress plus its offset, and it walks the segments
    /// subtracting lengths until one holds it. With segments of 3 and 4 and rate 0.5, the centre is
    /// at 3.5; a troop with offset 1 targets 4.5, passes the first segment and lands 1.5 into the
    /// second.
    /// </summary>
    private void updateTroopListPosition(float rate)
    {
        float finalDis = _totalLength * rate;
        for (int i = 0; i < troopNodeList.Count; i++)
        {
            troopNodeList[i].disTemp = finalDis + troopNodeList[i].disToMarchCenter;
            troopNodeList[i].isFinish = false;
        }
        for (int i = 0; i < _segLength.Length; i++)
        {
            float len = _segLength[i];
            bool end = true;
            for (int j = 0; j < troopNodeList.Count; j++)
            {
                sTroopNode tn = troopNodeList[j];
                if (tn.isFinish)
                {
                    continue;
                }
                // The last segment takes whatever distance remains, so a leading troop can extend
                // past the final corner.
                if (i == _segLength.Length - 1)
                {
                    tn.position = (_corners[i + 1] - _corners[i]).normalized * tn.disTemp + _corners[i];
                    tn.segment = (_corners[i + 1] - _corners[i]).normalized;
                }
                else if (tn.disTemp > len)
                {
                    tn.disTemp -= len;
                    end = false;
                }
                else
                {
                    tn.position = (_corners[i + 1] - _corners[i]).normalized * tn.disTemp + _corners[i];
                    tn.segment = (_corners[i + 1] - _corners[i]).normalized;
                    tn.isFinish = true;
                }
            }
            // Stops walking once no troop carries past this segment.
            if (end)
            {
                break;
            }
        }

        for (int i = 0; i < troopNodeList.Count; i++)
        {
            sTroopNode tn = troopNodeList[i];
            troopList[i].position = tn.position;

            if (_isFirstUpdate)
            {
                troopList[i].transform.rotation = Quaternion.LookRotation(tn.segment, Vector3.up);
            }
            else
            {
                Quaternion oldQ = troopList[i].transform.rotation;
                Quaternion newQ = Quaternion.LookRotation(tn.segment, Vector3.up);

                // After the first update, headings turn by at most MaxRotateDegreesDelta scaled by
                // total length over duration per frame, which smooths turns at corners.
                troopList[i].transform.rotation = Quaternion.RotateTowards(oldQ, newQ, MaxRotateDegreesDelta * _totalLength / _duration);
            }
        }

        _isFirstUpdate = false;
    }

    /// <summary>
    /// Start time is end time minus duration, so the rate goes from 0 at departure to 1 at arrival.
    /// </summary>
    private void updateGeneral()
    {
        if (_endTime == 0 || _arrived)
        {
            return;
        }
        var currentStamp = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        if (currentStamp >= _endTime)
        {
            Arrive();
        }
        else
        {
            float rate = App.ProxyMgr.ApplicationProxy.DurationSince(_endTime - _duration) / (float)_duration;

            updateTroopListPosition(rate);

            updateLine(rate);
        }
    }
    #endregion


    private void setDispLength(float r)
    {
        _dispLength = r;
        RangeDisplay = r > float.Epsilon && r < _totalLength;
    }

    /// <summary>
    /// Own marches hide the arrow. Unlisted relations keep red with the arrow shown. meshLine must
    /// exist, so call this after SetMarchCorners.
    /// </summary>
    public void setRelation(RelationType _eRelation)
    {
        Color end = Color.red;
        Color start = Color.red;
        bool showArrow = true;
        switch (_eRelation)
        {
            case RelationType.my:
                end = new Color(0.6392157f, 0.45882353f, 0.07450981f, 1f);
                start = new Color(0.6392157f, 0.45882353f, 0.07450981f, 1f);
                showArrow = false;
                break;
            case RelationType.otherCamp:
                end = new Color(0.5294118f, 0.18431373f, 0.05882353f, 1f);
                start = new Color(0.5294118f, 0.18431373f, 0.05882353f, 1f);
                break;
            case RelationType.guild:
                end = new Color(0.29411766f, 0.5372549f, 0.4862745f, 1f);
                start = new Color(0.29411766f, 0.5372549f, 0.4862745f, 1f);
                break;
            case RelationType.camp:
                end = new Color(0.28235295f, 0.5803922f, 0.32156864f, 1f);
                start = new Color(0.28235295f, 0.5803922f, 0.32156864f, 1f);
                break;
            default:
                break;
        }
        Utils.SetActive(sprArrow.gameObject, showArrow);
        sprArrow.color = start;
        var models = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach(var model in models)
        {
            // Only skinned materials that expose _ReplaceColor are tinted; the rest are left as
            // they are.
            if(model.material == null)
                continue;
            if (!model.material.HasProperty("_ReplaceColor"))
                continue;
            model.material.SetColor("_ReplaceColor", end);
        }
        meshLine.SetColor(end);
    }
}
