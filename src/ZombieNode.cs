/*
 * Attaches one serialized is_hit_node flag to a scene object.
 */
using UnityEngine;

public class ZombieNode : MonoBehaviour
{
    public bool is_hit_node;
}
