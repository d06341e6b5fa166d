/*
 * Unity component whose only state is a serialized ViewSize vector.
 */
using UnityEngine;
public class SpriteViewSize : MonoBehaviour
{
    public Vector3 ViewSize;
}
