/*
 * Switches a chest between a pickable state, with its collider, normal model and idle effect on,
 * and a picked-up state showing only the pickup effect.
 */
using UnityEngine;

public class ZombieChest : MonoBehaviour
{
    public GameObject go_normal;
    public GameObject go_pickup_effect;
    public GameObject go_effect;

    public void Init()
    {
        this.gameObject.GetComponent<Collider>().enabled = true;
        go_normal.SetActive(true);
        go_pickup_effect.SetActive(false);
        go_effect.SetActive(true);
    } 

    public void PickUp()
    {
        this.gameObject.GetComponent<Collider>().enabled = false;
        go_normal.SetActive(false);
        go_pickup_effect.SetActive(true);
        go_effect.SetActive(false);
    }
}
