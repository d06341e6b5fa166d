/*
 * Read-only contract exposing a menu's GameObject, shown state and notify state.
 */
using UnityEngine;

public interface ITopLeftIconMenu
{
    GameObject go { get; }
    bool isShown { get; }
    bool hasNotify { get; }
}
