/*
 * Holds one path's ordered nodes and its gun_index.
 */
using UnityEngine;

public class ZombiePath : MonoBehaviour {

    public ZombieNode[] node_list;
    public int gun_index;
}
