using UnityEngine;

/// <summary>
/// The ground of the city scene under the fortress: of its fortress bases, shows the one for
/// the fortress's present level (the last whose first level it has reached) and hides the rest.
/// </summary>
public class CityBgMgr : MonoBehaviour
{
    public static CityBgMgr Current = null;

    // fortressBases[i] stands from fortress level baseFromLevels[i] on (ascending).
    public GameObject[] fortressBases = new GameObject[0];
    public int[] baseFromLevels = new int[0];

    void Awake()
    {
        Current = this;
    }

    void OnDestroy()
    {
        if (Current == this)
        {
            Current = null;
        }
    }

    public void ConfigFortressBaseWithLevel()
    {
        int level = App.ProxyMgr.CityProxy.GetFortressLevel();
        int shown = -1;
        for (int i = 0; i < fortressBases.Length && i < baseFromLevels.Length; i++)
        {
            if (level >= baseFromLevels[i])
            {
                shown = i;
            }
        }
        for (int i = 0; i < fortressBases.Length; i++)
        {
            Utils.SetActive(fortressBases[i], i == shown);
        }
    }
}
