// Stand-in for NGUI's UIPlayTween: a component that plays tweens on a trigger (src only holds references to it).
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
}
