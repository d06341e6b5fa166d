using UnityEngine;

/// <summary>
/// The plain screen ("triansition") put up at start-up, before GUIMgr exists, while the packaged
/// files are prepared. It stays until the loading screen replaces it (Remove).
/// </summary>
public class SceneTransitionManager : MonoBehaviour
{
    public static SceneTransitionManager Instance { get; private set; }

    public UILabel lblInfo;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void SetInfo(string info)
    {
        lblInfo.text = info;
    }

    public void Remove()
    {
        Instance = null;
        Object.Destroy(gameObject);
    }
}
