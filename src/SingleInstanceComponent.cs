using UnityEngine;

/// <summary>
/// A component of which one instance is alive at a time; Get returns it (null once destroyed).
/// </summary>
public class SingleInstanceComponent<T> : MonoBehaviour where T : SingleInstanceComponent<T>
{
    private static T _instance;

    public static T Get()
    {
        return _instance;
    }

    public virtual void Awake()
    {
        _instance = this as T;
    }
}
