using System.Collections;
using UnityEngine;

/// <summary>
/// Shorthands on MonoBehaviour.
/// </summary>
public static class MonoBehaviourExtension
{
    /// <summary>
    /// Starts routine on the behaviour with every enumerator it yields run in place
    /// (Task.Recursion).
    /// </summary>
    public static Coroutine RecCoroutine(this MonoBehaviour behaviour, IEnumerator routine)
    {
        return behaviour.StartCoroutine(Task.Recursion(routine));
    }
}
