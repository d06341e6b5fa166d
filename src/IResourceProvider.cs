/*
 * Loads and unloads resources keyed by relative name and type.
 */
using System;
using UnityEngine;

public interface IResourceProvider
{
    UnityEngine.Object LoadResourceSync(string relativeName, System.Type type);
    void OnResourceUpdated();
    /// <summary>
    /// The async load reports through callbacks instead of returning a value.
    /// </summary>
    void LoadResourceAsync(string relativeName, System.Type type, System.Action<UnityEngine.Object> sc, System.Action fc);
    void UnloadResource(string relativeName, System.Type type);
    void UnloadAll();
}
