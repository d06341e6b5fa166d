using UnityEngine;

/// <summary>
/// The model part of a PvE boss tile; its animator plays the boss's battle animations.
/// </summary>
public class MapTilePartPveBoss : MonoBehaviour
{
    public Animator animator;
}
