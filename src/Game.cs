/*
 * Hosts modules as child GameObjects, attaches mediator components to other GameObjects, and
 * drives per-frame work. Modules are created under this object's transform and get OnRegister;
 * they are removed by name or all at once, each after OnRemove. Attaching a mediator first strips
 * existing components of that type, then calls OnRegister before OnOpen. Update forwards Escape to
 * App and ticks the timer manager, while a one-second heartbeat turns the frame count into fps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Game : MonoBehaviour
{
    /// <summary>
    /// Frames counted since the last heartbeat, reset to zero every second.
    /// </summary>
    private int frameCnt = 0;
    /// <summary>
    /// For example, 60 Update calls between two heartbeats sets this to 60.
    /// </summary>
    private int fps = 0;
    public T CreateModule<T>(String name) where T : Module
    {
        T module = GameObjectMgr.CreateComponent<T>(name, gameObject.transform);
        module.OnRegister();
        return module;
    }

    public void RemoveModule(String name)
    {
        // Looks up the child by name and expects it to exist and to carry a Module.
        Module module = gameObject.transform.Find(name).GetComponent<Module>();
        module.OnRemove();
        NGUITools.DestroyImmediate(module.gameObject);
    }

    public void ClearModules()
    {
        // Children are copied first because destroying them while indexing by childCount would
        // shift the indices and skip some.
        List<Transform> moduleTransforms = new List<Transform>();
        for (int i = 0; i < gameObject.transform.childCount; ++i)
        {
            moduleTransforms.Add(gameObject.transform.GetChild(i));
        }
        foreach (Transform transform in moduleTransforms)
        {
            Module module = transform.GetComponent<Module>();
            module.OnRemove();
            NGUITools.DestroyImmediate(module.gameObject);
        }
    }

    public IMediator AttachMediator(Type mediatorType, GameObject go, object param = null)
    {
        // Re-queries after each immediate destroy, so every existing component of that type goes,
        // with one error logged per component.
        for (Component mediatorComponent = go.GetComponent(mediatorType); mediatorComponent != null; mediatorComponent = go.GetComponent(mediatorType))
        {
            DebugLogger.LogError("should not attach multiple mediators on one GameObject!", DebuggerType.Common);
            DestroyImmediate(mediatorComponent);
        }
        IMediator mediator = go.AddComponent(mediatorType) as IMediator;
        mediator.OnRegister();
        mediator.OnOpen(param);
        return mediator;
    }

    public T AttachMediator<T>(GameObject go, object param = null) where T : MonoBehaviour, IMediator
    {
        for (T mediator = go.GetComponent<T>(); mediator != null; mediator = go.GetComponent<T>())
        {
            DebugLogger.LogError("should not attach multiple mediators on one GameObject!", DebuggerType.Common);
            DestroyImmediate(mediator);
        }
        T mediator2 = go.AddComponent<T>();
        mediator2.OnRegister();
        mediator2.OnOpen(param);
        return mediator2;
    }

    public void RemoveMediatorAndDestroy(GameObject go)
    {
        IMediator mediator = go.GetComponent(typeof(IMediator)) as IMediator;
        if (mediator != null)
        {
            mediator.OnRemove();
        }
        // The GameObject is destroyed even when it has no mediator.
        NGUITools.Destroy(go);
    }

    public void RemoveMediator(GameObject go)
    {
        IMediator mediator = go.GetComponent(typeof(IMediator)) as IMediator;
        if (mediator != null)
        {
            mediator.OnRemove();
        }
    }
    
    public void BeforeRemoveMediator(GameObject go)
    {
        IMediator mediator = go.GetComponent(typeof(IMediator)) as IMediator;
        if (mediator != null)
        {
            mediator.OnBeforeRemove();
        }
    } 


    void Start()
    {
        // The method name string must match HeartBeat; it first runs after one second, then every
        // second.
        InvokeRepeating("HeartBeat", 1.0f, 1.0f);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            App.OnAndroidEscape();
        }
        ++frameCnt;
        TimerManager.Instance().Tick(Time.deltaTime);
    }

    private void HeartBeat()
    {
        fps = frameCnt;
        frameCnt = 0;
    }
}
