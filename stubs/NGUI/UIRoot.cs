// Stand-in for NGUI's UIRoot: the top of the UI tree, scaled so the screen is activeHeight pixels tall.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    [SerializeField] int manualHeight = 720;

    public int activeHeight
    {
        get { return manualHeight; }
    }
}
