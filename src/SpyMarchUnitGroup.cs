/*
 * Lays out a fixed grid of ten unit slots in two rows of five and fills each slot for a march
 * team, hiding slots whose team position is locked. InitMarchTeam builds the grid on the first
 * SetData call and records in indexDic which slot object stands for each team position. Both
 * SetData overloads walk positions 0 to 9, and each unlocked slot then becomes unknown, shows the
 * general at that position, or shows as empty. SpyMarchUnit switches one slot among these visual
 * states, and GeneralComparer orders generals by team position.
 */
using proto_structs;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each of the three setters leaves exactly one of goUnknown, goKnown and goEmpty active.
/// </summary>
public class SpyMarchUnit : MonoBehaviour
{
    public GameObject goUnknown;
    public GameObject goKnown;
    public GameObject goEmpty;
    public MassSquadInfoItem squadItem;

    private General _general;

    public void SetUnknown(bool unknown) 
    {
        goUnknown.SetActive(unknown);
        goKnown.SetActive(!unknown);
        goEmpty.SetActive(false);
    }

    public void SetEmpty()
    {
        goUnknown.SetActive(false);
        goKnown.SetActive(false);
        goEmpty.SetActive(true);
    }

    /// <summary>
    /// Switches the slot to its known state first, then initialises the squad item before filling
    /// it with the general.
    /// </summary>
    public void SetData(General gnr)
    {
        SetUnknown(false);
        _general = gnr;
        squadItem.Init();
        squadItem.SetData(true, gnr);
    }
}

public class SpyMarchUnitGroup : MonoBehaviour
{
    public const int unitNumPerRow = 5;
    public const int defaultUnitCount = 10;
    public GameObject unitTemplate;
    public GameObject unitsAnchor;
    public float unitWidth = 160;
    public float unitHeight = 240;

    List<GameObject> unitGroupObjects;
    Dictionary<int, int> indexDic;

    /// <summary>
    /// The team is used as passed: with unknown false and a null team, every unlocked slot ends up
    /// empty. Locked slots are deactivated here, while the active state of unlocked slots is
    /// whatever InitMarchTeam set.
    /// </summary>
    public void SetData(MarchTeam team, bool unknown)
    {
        List<int> lockPositionList = App.ProxyMgr.MarchTeamProxy.GetLockedSquadPosition();
        if (unitGroupObjects == null) 
        {
            InitMarchTeam();
        }
        
        for (int pos = 0; pos< defaultUnitCount; ++pos)
        {
            bool isLock = lockPositionList.Contains(pos);
            // indexDic maps a team position to the slot's list index, so position 0 picks the
            // first slot of the lower row.
            int index = indexDic[pos];
            GameObject obj = unitGroupObjects[index];
            if (!isLock)
            {
                if (unknown)
                {
                    obj.GetComponent<SpyMarchUnit>().SetUnknown(true);
                }
                else
                {
                    General gnr = null;
                    if (team != null)
                    {
                        // The lambda captures the loop variable pos, but Find runs at once, so
                        // each lookup uses the current position.
                        gnr = team.generalList.Find((General g) => { return g.teamPosition == pos; });
                    }
                    if (gnr != null)
                    {
                        obj.GetComponent<SpyMarchUnit>().SetData(gnr);
                    }
                    else
                    {
                        obj.GetComponent<SpyMarchUnit>().SetEmpty();
                    }
                }
            }
            else
            {
                obj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// A null detail, or a detail without a march team, counts as unknown, so every unlocked slot
    /// shows the unknown state rather than empty.
    /// </summary>
    public void SetData(MarchDetailInfo detail)
    {
        bool unknown = detail == null || detail.marchTeam == null;
        List<int> lockPositionList = App.ProxyMgr.MarchTeamProxy.GetLockedSquadPosition();
        if (unitGroupObjects == null)
        {
            InitMarchTeam();
        }
        
        MarchTeam team = null;
        if (!unknown)
        {
            team = detail.marchTeam;
        }

        for (int pos = 0; pos < defaultUnitCount; ++pos)
        {
            bool isLock = lockPositionList.Contains(pos);
            int index = indexDic[pos];
            GameObject obj = unitGroupObjects[index];
            if (!isLock)
            {
                if (unknown)
                {
                    obj.GetComponent<SpyMarchUnit>().SetUnknown(true);
                }
                else
                {
                    General gnr = null;
                    if (team != null) 
                    {
                        gnr = team.generalList.Find((General g) => { return g.teamPosition == pos; });
                    }
                    if (gnr != null)
                    {
                        obj.GetComponent<SpyMarchUnit>().SetData(gnr);
                    }
                    else
                    {
                        obj.GetComponent<SpyMarchUnit>().SetEmpty();
                    }
                }
            }
            else
            {
                obj.SetActive(false);
            }
        }
    }

    List<General> SortGenerals(List<General> general_list)
    {
        // Sorts a copy, so the caller's list keeps its order.
        List<General> genList = new List<General>(general_list);
        genList.Sort(new GeneralComparer());
        return genList;
    }

    /// <summary>
    /// Removes any existing children of unitsAnchor first, so the grid holds exactly the ten new
    /// objects.
    /// </summary>
    void InitMarchTeam()
    {
        List<int> lockPositionList = App.ProxyMgr.MarchTeamProxy.GetLockedSquadPosition();
        unitGroupObjects = new List<GameObject>();
        indexDic = new Dictionary<int, int>();
        Utils.DestroyAllChildren(unitsAnchor);
        int Rornumber = 2;
        int currRow = 0;
        for (int index = 0; index < defaultUnitCount; ++index)
        {
            GameObject obj = Instantiate(unitTemplate);
            Utils.AddChildAndReset(unitsAnchor, obj, true, true);
            // currRow is the 1-based row of the index: index 4 gives 5/5 + 0 = 1, and index 5
            // gives 6/5 + 1 = 2.
            currRow = (index + 1) / unitNumPerRow + ((index + 1) % unitNumPerRow > 0 ? 1 : 0);
            float y = -(currRow - 1) * unitHeight;
            // x is the column times unitWidth, and y drops one unitHeight per row, so index 5 sits
            // at (0, -240) with the default sizes.
            float x = (index - (currRow - 1) * unitNumPerRow) * unitWidth;
            obj.transform.localPosition = new Vector3(x, y, 0);
            // The key reverses the rows, with Rornumber as the row count. Index 0 gets (2-1)*5+0 =
            // 5 and index 5 gets 0, so the top row shows positions 5 to 9 and the lower row
            // positions 0 to 4.
            int key = (Rornumber - currRow) * unitNumPerRow + index % unitNumPerRow;
            if (lockPositionList.Contains(key))
            {
                obj.SetActive(false);
            }
            else
            {
                obj.SetActive(true);
            }
            // Each key 0 to 9 comes up exactly once, so Add never meets a duplicate.
            indexDic.Add(key, index);
            unitGroupObjects.Add(obj);
        }
    }

    void OnDestroy()
    {
        if (unitGroupObjects != null)
        {
            unitGroupObjects.Clear();
        }
    }
}

class GeneralComparer : IComparer<General>
{
    public int Compare(General x, General y)
    {
        General general_x = x;
        General general_y = y;
        // Subtraction gives ascending team position; both generals must be non-null.
        return general_x.teamPosition - general_y.teamPosition;
    }
}
