/*
 * Implements IResourceProvider over Unity's Resources folder. Every load is a synchronous
 * Resources.Load, and the async path loads immediately and calls one of its callbacks before
 * returning.
 */
using System;
using System.Collections;
using UnityEngine;

public class LocalResourceProvider : IResourceProvider
{
    public UnityEngine.Object LoadResourceSync(string relativeName, Type type)
    {
        return LoadResourceImp(relativeName, type);
    }

    public void LoadResourceAsync(string relativeName, Type type, Action<UnityEngine.Object> sc, Action fc)
    {
        // Both callbacks run inside this call, before LoadResourceAsync returns, so callers see
        // completion right away. A null result goes to fc, which takes no error detail.
        var obj = LoadResourceImp(relativeName, type);
        if (obj != null)
        {
            sc(obj);
        }
        else
        {
            fc();
        }
    }

    public void UnloadResource(string assetPathRelative, Type type)
    {
        UnloadResourceImp(assetPathRelative, type);
    }

    public void UnloadAll()
    {
        UnloadAllImp();
    }

    public void OnResourceUpdated()
    {
    }

    #region ResourceApi

    private UnityEngine.Object LoadResourceImp(string relativeName, Type type)
    {
        return Resources.Load(relativeName, type);
    }

    private void UnloadResourceImp(string assetPathRelative, Type type)
    {
    }

    private void UnloadAllImp()
    {
        // Frees only assets that nothing references any more. Assets still held by live objects
        // stay loaded.
        Resources.UnloadUnusedAssets();
    }

    #endregion
    private IEnumerator PrepareResourceImp(string relativeName, Type type)
    {
        yield break;
    }
}
