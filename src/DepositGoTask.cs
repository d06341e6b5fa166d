/*
 * Pre-creates copies of a prefab and hands them to the shared GameObject pool, spreading the work
 * over several frames. Subclasses run DepositBatch as a coroutine, either with a prefab or with a
 * prefab name that Load resolves through the resource manager.
 */
using System;
using System.Collections;
using UnityEngine;

public abstract class DepositGoTask : Task
{
    private static ResMgr.OnAssetLoadedFailed dmn;

	
	/// <summary>
	/// Returns whatever the success callback assigned before ResMgr.Load returned, otherwise null;
	/// a load error is rethrown as a UnityException.
	/// </summary>
	protected GameObject Load(string name)
    {
        GameObject ret = null;
        App.ResMgr.Load<GameObject>(name, (GameObject prefab) =>
        {
            ret = prefab;
        }, (string err) =>
        {
            throw new UnityException(err);
        });
        return ret;
    }
   
    
	protected IEnumerator DepositBatch(string prefabName, 
        int count, int maxBatch = 15)
    {
        return DepositBatch(Load(prefabName), count, maxBatch);
    }

    protected IEnumerator DepositBatch(GameObject prefab,
        int count, int maxBatch = 15)
    {
        // The batch size is clamped to at least 2, so a value of 0 or 1 still yields only every
        // second instance at most.
        maxBatch = Math.Max(2, maxBatch);
        for (int i = 0; i < count; i++)
        { 
            // With count 40 and maxBatch 15, this yields before instances 15 and 30, and the final
            // yield makes three frame breaks in all.
            if (i > 0 && i % maxBatch == 0)
            {
                yield return null;
            }
            GameObject go = GameObject.Instantiate(prefab) as GameObject;
            // The clone keeps the prefab's name because the pool stores it under that name.
            go.name = prefab.name;
            App.GameObjectPool.RecycleGo(prefab.name, go);
        }
        yield return null;
    }
}
