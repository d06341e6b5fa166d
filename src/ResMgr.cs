/*
 * Unity component that maps an asset name plus type to a provider path and loads assets through an
 * IResourceProvider. Awake picks the provider (asset bundles or the Resources folder) and reads a
 * JSON table of keys to paths. Each load or unload looks its key up in that table before asking
 * the provider. Keys have the form name + ":" + type, so one name with two types gives two
 * separate entries. Async callbacks check whether the requesting user object still exists and
 * unload results it can no longer receive.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using Newtonsoft.Json;
using UnityEngine;
using Object = UnityEngine.Object;

public class ResMgr : MonoBehaviour
{
    /// <summary>
    /// One entry in a batch load. obj is filled when that asset arrives, and Key uses the same
    /// format as the lookup table.
    /// </summary>
    public class LoadRequestInfo
    {
        public string name;
        public Type type;
        public Object obj;
        public string Key
        {
            // Type prints its full name, so "Hero" with GameObject gives
            // "Hero:UnityEngine.GameObject".
            get { return name + ":" + type; }
        }
    }
    
    
    public delegate void OnAssetLoadedFailed(string error);

    public delegate void OnAssetLoadedSuccess<T>(T obj) where T : Object;

    public delegate void OnMultAssetLoadedSuccess();

    public string Version = "0.1";
    public int Timestamp;
    public bool Inited = false;
    /// <summary>
    /// Keys of the form name:type mapped to provider paths. This stays null until InitResources
    /// finds the list asset.
    /// </summary>
    private Dictionary<string, string> _resourcesPathDict;

    private IResourceProvider resourceProvider;

    public ResMgr()
    {
    }

    private void Awake()
    {
        // The provider is chosen once when the component awakes; AddComponent needs this object's
        // gameObject.
        if (AppEnv.UseAssetBundle)
        {
            resourceProvider = gameObject.AddComponent<AssetBundleResourceProvider>();
        }
        else
        {
            resourceProvider = new LocalResourceProvider();
        }
        // Must run after the provider is assigned, because InitResources loads the list through
        // it.
        InitResources();
    }

    
    /// <summary>
    /// Retries InitResources after an earlier failure. It returns false while no table has been
    /// parsed.
    /// </summary>
    protected bool CheckInit()
    {
        if (!Inited)
        {
            InitResources();
        }
        if (_resourcesPathDict == null)
        {
            DebugLogger.LogError("No ResourcesPathDict", DebuggerType.Common);
            return false;
        }
        return true;
    }

    public bool Contains(Type type, string name)
    {
        string tempKey = name + ":" + type;
        return _resourcesPathDict.ContainsKey(tempKey);
    }

    #region asyncApi
    
    public void LoadAsync(object user, LoadRequestInfo[] requests, 
        OnMultAssetLoadedSuccess successHandler, OnAssetLoadedFailed failedHandler)
    {
        Utils.Assert(requests.Length > 0, "LoadAsync requests is null");

        if (!CheckInit())
        {
            failedHandler.Invoke("ResMgr init error");
            return;
        }
        // Every key is checked before any load starts, so one missing entry fails the whole batch
        // with nothing loaded.
        for (int i = 0; i < requests.Length; i++)
        {
            var req = requests[i];
            if (!_resourcesPathDict.ContainsKey(req.Key))
            {
                failedHandler.Invoke("No such asset in dict : " + req.Key);
                return;
            }
        }

        // A string used as a flag: empty means no failure yet, and any non-empty value marks the
        // batch as failed for callbacks that arrive later.
        var isError = string.Empty;
        var loadedRequests = new List<LoadRequestInfo>();
        // Releases every asset already delivered in this batch and clears the list. Used when the
        // batch fails or its user is gone.
        Action unloadFinishLoad = () =>
        {
            foreach (var req in loadedRequests)
            {
                resourceProvider.UnloadResource(_resourcesPathDict[req.Key], req.type);
            }
            loadedRequests.Clear();
        };
        
        for (int i = 0; i < requests.Length; i++)
        {       
            var request = requests[i];
            // Each pair of handlers captures its own request, because request is declared inside
            // the loop body.
            Action<Object> assetCompleteHandler = (obj) =>
            {
                //调用异步资源加载接口时， 用户对象已经销毁
                if (user.Equals(null) || !string.IsNullOrEmpty(isError))
                {
                    // When the user is destroyed or another asset has failed, this asset and all
                    // earlier ones are unloaded instead of stored. For a destroyed
                    // UnityEngine.Object, Equals(null) returns true.
                    resourceProvider.UnloadResource(_resourcesPathDict[request.Key], request.type);
                    unloadFinishLoad.Invoke();
                    return;
                }

                request.obj = obj;
                loadedRequests.Add(request);

                //此时所有资源加载完毕
                if (loadedRequests.Count >= requests.Length)
                {
                    // Success fires when the count reaches the batch size. With 3 requests it runs
                    // on the third arrival, and callers read each request's obj.
                    successHandler.Invoke();
                }
            };

            Action assetFaildHandler = () =>
            {
                // Earlier successes are released first. Only the first failure is reported,
                // because isError is set after the check.
                unloadFinishLoad.Invoke();
                
                if (string.IsNullOrEmpty(isError) && !user.Equals(null))
                {
                    failedHandler.Invoke("Can't load asset at " + _resourcesPathDict[request.Key]);
                }

                isError = true.ToString();
            };

            // With the local provider, callbacks run during this call, so requests after a failure
            // still start. Their results then take the isError branch and are unloaded.
            resourceProvider.LoadResourceAsync(_resourcesPathDict[request.Key],
                request.type, assetCompleteHandler, assetFaildHandler);
        }
    }

    public void Unload(LoadRequestInfo[] requests)
    {
    }

    /// <summary>
    /// Single-asset version keyed by typeof(T). The result is passed on with "as T", so an object
    /// of another type arrives as null.
    /// </summary>
    public void LoadAsync<T>(object user, string name, 
        OnAssetLoadedSuccess<T> successHandler, OnAssetLoadedFailed failedHandler = null) where T : Object
    {
        if (!CheckInit())
        {
            failedHandler.Invoke("ResMgr init error");
            return;
        }
        var type = typeof(T);
        var key = name + ":" + type; //资源唯一序列

        if (!_resourcesPathDict.ContainsKey(key))
        {
            failedHandler.Invoke("No such asset in dict : " + key);
            return;
        }

        Action<Object> assetCompleteHandler = (obj) =>
        {
            //调用异步资源加载接口时， 用户对象已经销毁
            if(user.Equals(null)) 
            {
                // A result that arrives after the user is destroyed is released rather than kept
                // loaded.
                resourceProvider.UnloadResource(_resourcesPathDict[key], type);
                return;
            }
            successHandler.Invoke(obj as T);
        };

        Action assetFaildHandler = () =>
            {
                //调用异步资源加载接口时， 用户对象已经销毁
                if (user.Equals(null))
                {
                    return;
                }
                failedHandler.Invoke("Can't load asset at " + _resourcesPathDict[key]);
            };

        resourceProvider.LoadResourceAsync(_resourcesPathDict[key],
            type, assetCompleteHandler, assetFaildHandler);
    }

    #endregion

    #region syncApi

    /// <summary>
    /// Synchronous load reported through callbacks. The success or failure handler runs before Load
    /// returns.
    /// </summary>
    public void Load<T>(string name, OnAssetLoadedSuccess<T> successHandler, 
                        OnAssetLoadedFailed failedHandler = null) where T : Object
    {
        if (!CheckInit())
        {
            failedHandler.Invoke("ResMgr init error");
            return;
        }
        var type = typeof(T);
        var key = name + ":" + type;

        if (!_resourcesPathDict.ContainsKey(key))
        {
            failedHandler.Invoke("No such asset in dict : " + key);
            return;
        }
        var obj = resourceProvider.LoadResourceSync(_resourcesPathDict[key], type);
        // Uses Unity's implicit bool, so a null or destroyed object counts as a failure.
        if (!obj)
        {
            failedHandler.Invoke("Can't load asset at " + _resourcesPathDict[key]);
            return;
        }
        successHandler.Invoke(obj as T);
    }

    /// <summary>
    /// Returns null both for an unknown key and for a failed provider load. Only the unknown key is
    /// logged.
    /// </summary>
    public T LoadSync<T>(string name) where T : Object
    {
        if (!CheckInit())
        {
            return null;
        }
        var type = typeof(T);
        var key = name + ":" + type;

        if (!_resourcesPathDict.ContainsKey(key))
        {
            DebugLogger.LogError("No such asset in dict : " + key, DebuggerType.Common);
            return null;
        }
        return resourceProvider.LoadResourceSync(_resourcesPathDict[key], type) as T;
    }

    /// <summary>
    /// Unknown keys return without doing anything or logging.
    /// </summary>
    public void Unload(string name, Type type)
    {
        var key = name + ":" + type;

        if (!_resourcesPathDict.ContainsKey(key))
        {
            return;
        }
        resourceProvider.UnloadResource(_resourcesPathDict[key], type);
    }

    public void UnloadAll()
    {
        resourceProvider.UnloadAll();
    }

    #endregion

    /// <summary>
    /// Loads the list as a TextAsset and parses it as a flat JSON object of string keys to string
    /// paths. On failure Inited stays false and the previous table, if any, is kept.
    /// </summary>
    public void InitResources()
    {
        var relativePath = "ResourceList/resources";
        var listAsset = resourceProvider.LoadResourceSync(relativePath, typeof(TextAsset)) as TextAsset;
        if (listAsset)
        {
            Inited = true;
            _resourcesPathDict =
                JsonConvert.DeserializeObject(listAsset.text, typeof(Dictionary<string, string>)) 
                as Dictionary<string, string>;
        }
        else
        {
            DebugLogger.LogError("Can't Load resources.json", DebuggerType.Common);
        }
    }

    public void OnResourceUpdated()
    {
        // Only the asset-bundle provider is refreshed. The table is then reread so that keys and
        // paths match the updated list.
        if (AppEnv.UseAssetBundle)
        {
            resourceProvider.OnResourceUpdated();
            Inited = false;
            InitResources();
        }
    }

    
    #region IAssets

    public string GetBundleNameFromAsset(string assetName, Type type)
    {
        return null;
    }

    /// <summary>
    /// Plain data: one asset to load along with its failure callback.
    /// </summary>
    public class AssetRequest
    {
        public string assetName;
        public Type assetType;
        public OnAssetLoadedFailed failedHandler;
    }

    /// <summary>
    /// Plain data: a bundle name, its asset requests and the names of the bundles it depends on.
    /// </summary>
    public class BundleRequest
    {
        public List<AssetRequest> assetRequest;
        public string bundleName;
        public string[] dependBundles;
    }

    public AssetBundle LoadAssetBundle(string bundleName)
    {
        return null;
    }

    public void UnloadAssetBundle(AssetBundle bundle)
    {

    }

    #endregion

}
