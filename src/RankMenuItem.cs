/*
 * Unity component whose public Onclick method has an empty body.
 */
using UnityEngine;

public class RankMenuItem : MonoBehaviour
{
    public void Onclick() {
    }
}
