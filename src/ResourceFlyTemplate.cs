using UnityEngine;

/// <summary>
/// The icon a resource collection animation sends flying (ResourceCollectionAnim.template), and
/// Target, the place it flies to (the resource's counter on screen, set by
/// ResourceCollectionGroup.SetTargetScreenPos).
/// </summary>
public class ResourceFlyTemplate : MonoBehaviour
{
    public Transform Target;
}
