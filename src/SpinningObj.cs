/*
 * Turns the object about its z axis by speed degrees per second.
 */
using UnityEngine;

public class SpinningObj : MonoBehaviour {

    public float speed = 10f;
    void Update()
    {
        transform.Rotate(0, 0, speed * Time.deltaTime);
    }
}
