// Stand-in for NGUI's UIWidgetContainer: the common base of the interactive controls (button, toggle, grid, progress bar).
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
