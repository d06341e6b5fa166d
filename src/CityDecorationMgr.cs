using UnityEngine;

/// <summary>
/// The city scene's decorations that cost drawing time: those of the middle detail level show
/// from scene detail level 2 on, those of the high level only at 3 (GameSettingMgr).
/// </summary>
public class CityDecorationMgr : MonoBehaviour
{
    public static CityDecorationMgr Current = null;

    public GameObject[] middleDetailDecorations = new GameObject[0];
    public GameObject[] highDetailDecorations = new GameObject[0];

    void Awake()
    {
        Current = this;
    }

    void Start()
    {
        UpdateDetialLevel();
    }

    void OnDestroy()
    {
        if (Current == this)
        {
            Current = null;
        }
    }

    public void UpdateDetialLevel()
    {
        int level = App.GameSettingMgr.SceneDetailLevel;
        foreach (GameObject go in middleDetailDecorations)
        {
            Utils.SetActive(go, level >= 2);
        }
        foreach (GameObject go in highDetailDecorations)
        {
            Utils.SetActive(go, level >= 3);
        }
    }
}
