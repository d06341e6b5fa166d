// Stand-in for NGUI's UIDrawCall: only the clipping modes a panel can use (nothing is drawn).
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
    public enum Clipping
    {
        None = 0,
        TextureMask = 1,
        SoftClip = 3,
        ConstrainButDontClip = 4,
    }
}
