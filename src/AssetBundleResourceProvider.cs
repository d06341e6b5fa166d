/*
 * Loads Unity assets from asset bundles, counting references at both the asset and the bundle
 * level, and delays disposal through a timed recycle pool. Three JSON tables, read from a
 * standalone bundle, map a relative name plus a type to a full asset path, that path to its
 * bundle, and each bundle to the bundles it depends on. Loading an asset references its bundle,
 * and a bundle that becomes alive references each of its dependencies. Unloading walks back the
 * same chain when counts reach zero. Zero-count entries move to recycled dictionaries, and Update
 * unloads those bundles after a fixed delay unless a later load revives them first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public class AssetBundleResourceProvider : MonoBehaviour, IResourceProvider
{
    /// <summary>
    /// Recycled entries are dropped once their accumulated timer reaches this, that is after ten
    /// ticks of UPDATE_INTERVAL.
    /// </summary>
    private const float DISPOSE_DELAY_SECONDS = 5.0f;
    private const float UPDATE_INTERVAL = 0.5f;

    private static string ASSET_ROOT_PATH = Path.Combine("Assets", "Resources");
    private static string CONFIG_ASSET_ROOT_PATH = Path.Combine("Assets", "AssetBundles");
    private static string DEPENDENCY_STANDALONE_BUNDLE_NAME = "asset_bundle_usage_info";
    private static string BUNDLE_DEPENDENCY_FILE = Path.Combine(CONFIG_ASSET_ROOT_PATH, "asset_bundle_deps.txt");
    private static string BUNDLE_LOOKUP_TABLE_FILE = Path.Combine(CONFIG_ASSET_ROOT_PATH, "asset_bundle_lookup.txt");
    private static string ASSET_NAME_MAPPING_FILE = Path.Combine(CONFIG_ASSET_ROOT_PATH, "asset_name_mapping.txt");

    private static string StreamingBundlePath;
    /// <summary>
    /// Assigned in Awake before InitBundleUsageInfo runs, because GetAssetBundlePath falls back to
    /// this directory when resolving every bundle, including the standalone one.
    /// </summary>
    private static string AndroidStreamingBundlePath;

    // From name to full path
    private Dictionary<string, string> assetNameMapping = new Dictionary<string, string>();

    // From full directory to bundle name
    private Dictionary<string, string> bundleNameLookupTable;

    // From bundle name to dependency bundle names
    private Dictionary<string, List<string>> bundleDependency;

    // From bundle name to dependency asset names
    private Dictionary<string, List<string>> assetDependency;

    /// <summary>
    /// Load and unload move the same wrapper object between the alive and recycled dictionaries of
    /// its kind, so a revived entry keeps its Substance and only has its Timer reset.
    /// </summary>
    private Dictionary<string, Utils.RefCountWrapper<UnityEngine.Object>> aliveAssets
        = new Dictionary<string, Utils.RefCountWrapper<UnityEngine.Object>>();

    private Dictionary<string, Utils.RefCountWrapper<UnityEngine.Object>> recycledAssets
        = new Dictionary<string, Utils.RefCountWrapper<UnityEngine.Object>>();

    private Dictionary<string, Utils.RefCountWrapper<UnityEngine.AssetBundle>> aliveBundles
        = new Dictionary<string, Utils.RefCountWrapper<UnityEngine.AssetBundle>>();

    private Dictionary<string, Utils.RefCountWrapper<UnityEngine.AssetBundle>> recycledBundles
        = new Dictionary<string, Utils.RefCountWrapper<UnityEngine.AssetBundle>>();

    /// <summary>
    /// Collects frame time in Update and is reset to zero each time it passes UPDATE_INTERVAL.
    /// </summary>
    private float timer;
    private bool enableRecycle = true;

    public AssetBundleResourceProvider()
    {
    }

    private void Awake()
    {
        StreamingBundlePath = Path.Combine(Application.streamingAssetsPath, "NewFileSystem/Data/Bundle");
        AndroidStreamingBundlePath = Path.Combine(Application.dataPath + "!assets", "NewFileSystem/Data/Bundle");
        InitBundleUsageInfo();
    }

    #region IResourceProvider

    public UnityEngine.Object LoadResourceSync(string assetPathRelative, Type type)
    {
        return LoadResourceImp(assetPathRelative, type);
    }

    /// <summary>
    /// Completes synchronously: one of the callbacks runs before this method returns, the success
    /// callback for a non-null asset and the failure callback otherwise.
    /// </summary>
    public void LoadResourceAsync(
        string relativeName,
        Type type,
        Action<UnityEngine.Object> sc,
        Action fc)
    {
        UnityEngine.Object obj = LoadResourceImp(relativeName, type);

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
    
    /// <summary>
    /// InitBundleUsageInfo unloads every cached asset and bundle before it replaces the lookup
    /// tables.
    /// </summary>
    public void OnResourceUpdated()
    {
        InitBundleUsageInfo();
    }

    #endregion

    /// <summary>
    /// Key example: relativeName "UI/Button" with type UnityEngine.GameObject gives
    /// "Assets/Resources/UI/Button:UnityEngine.GameObject" where '/' is the path separator; a name
    /// with no entry makes the indexer throw KeyNotFoundException.
    /// </summary>
    private string GetAssetFullPath(string relativeName, Type type)
    {
        return assetNameMapping[Path.Combine(ASSET_ROOT_PATH, relativeName) + ":" + type];
    }

    private void Update()
    {
        if (enableRecycle)
        {
            timer += UnityEngine.Time.deltaTime;
            // Each tick adds a fixed UPDATE_INTERVAL to every recycled entry rather than the real
            // elapsed time, so an entry is disposed after ten ticks of at least half a second
            // each.
            if (timer > UPDATE_INTERVAL)
            {
                timer = 0;

                // Keys are gathered first and removed after the loop, because a Dictionary cannot
                // be modified while it is being enumerated.
                LinkedList<string> removingAssets = null;
                foreach (var key in recycledAssets)
                {
                    var value = key.Value;
                    value.Timer += UPDATE_INTERVAL;
                    if (value.Timer >= DISPOSE_DELAY_SECONDS)
                    {
                        if (removingAssets == null)
                            removingAssets = new LinkedList<string>();
                        removingAssets.AddLast(key.Key);
                    }
                }

                // Recycled assets are only taken out of the dictionary here; no Unload is called
                // on them.
                if (removingAssets != null)
                {
                    foreach (var value in removingAssets)
                    {
                        recycledAssets.Remove(value);
                    }
                }

                LinkedList<string> removingBundles = null;
                foreach (var key in recycledBundles)
                {
                    var value = key.Value;
                    value.Timer += UPDATE_INTERVAL;
                    if (value.Timer >= DISPOSE_DELAY_SECONDS)
                    {
                        if (removingBundles == null)
                            removingBundles = new LinkedList<string>();
                        removingBundles.AddLast(key.Key);
                    }
                }

                if (removingBundles != null)
                {
                    foreach (var value in removingBundles)
                    {
                        var bundle = recycledBundles[value].Substance;
                        // Unload(true) also destroys the objects that were loaded from this
                        // bundle.
                        bundle.Unload(true);
                        recycledBundles.Remove(value);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tries three sources in order: an alive asset, a recycled asset, and finally a fresh load
    /// from its bundle.
    /// </summary>
    private UnityEngine.Object LoadResourceImp(string relativeName, Type type)
    {
        string fullPath = GetAssetFullPath(relativeName, type);

        // Assets::LoadAsset
        // case 1: loaded and live
        if (aliveAssets.ContainsKey(fullPath))
        {
            var obj = aliveAssets[fullPath];
            // Referencing an already alive asset again does not touch its bundle; the bundle gains
            // a reference only when an asset becomes alive, so bundle counts track alive assets,
            // not asset references.
            obj.AddRef();
            return obj.Substance;
        }

        // case 2: loaded but recycled
        if (enableRecycle && recycledAssets.ContainsKey(fullPath))
        {
            var obj = recycledAssets[fullPath];
            obj.Timer = 0;
            obj.AddRef();
            aliveAssets.Add(fullPath, obj);
            recycledAssets.Remove(fullPath);

            // Reviving an asset references its bundle again, balancing the DerefAssetBundle that
            // ran when the asset was recycled.
            var bundleName = bundleNameLookupTable[fullPath];
            RefAssetBundle(bundleName);

            return obj.Substance;
        }

        // case 3: new object
        var bundleName2 = bundleNameLookupTable[fullPath];
        var bundle = RefAssetBundle(bundleName2);
        // RefAssetBundle has already referenced and loaded the dependencies, so the asset can be
        // read with them in place.
        var asset = bundle.LoadAsset(fullPath, type);
        Utils.AssertNotNull(asset);

        var newRefObject = new Utils.RefCountWrapper<UnityEngine.Object>(asset);
        aliveAssets.Add(fullPath, newRefObject);
        return asset;
    }

    // Load bundle, and all of its dependency
    private UnityEngine.AssetBundle RefAssetBundle(string bundleName)
    {
        // case 1: loaded and live
        if (aliveBundles.ContainsKey(bundleName))
        {
            // Dependencies are referenced only when this bundle itself becomes alive (cases 2 and
            // 3). This mirrors DerefAssetBundle, which releases them only at zero; if A depends on
            // B, B holds one reference for A however many assets of A are alive.
            var refObj = aliveBundles[bundleName];
            refObj.AddRef();
            return refObj.Substance;
        }

        // case 2: loaded but recycled
        if (enableRecycle && recycledBundles.ContainsKey(bundleName))
        {
            var refObj = recycledBundles[bundleName];
            refObj.Timer = 0;
            refObj.AddRef();
            aliveBundles.Add(bundleName, refObj);
            recycledBundles.Remove(bundleName);

            // dependency
            var assetbundleList = bundleDependency[bundleName];
            for (int i = 0; i < assetbundleList.Count; ++i)
            {
                var depBundleName = assetbundleList[i];
                RefAssetBundle(depBundleName);
            }

            return refObj.Substance;
        }

        // case 3: new bundle
        var newBundle = LoadAssetBundle(bundleName);
        var refBundle = new Utils.RefCountWrapper<UnityEngine.AssetBundle>(newBundle);
        aliveBundles.Add(bundleName, refBundle);
        return newBundle;
    }

    private UnityEngine.AssetBundle LoadAssetBundle(string bundleName)
    {
        // Each dependency is referenced, and loaded if needed, before this bundle's own file is
        // opened.
        var assetbundleList = bundleDependency[bundleName];
        for (int i = 0; i < assetbundleList.Count; ++i)
        {
            var dependencyName = assetbundleList[i];
            RefAssetBundle(dependencyName);
        }

        var bundle = LoadAssetBundleIO(bundleName);
        // Names the bundle after its lookup key.
        bundle.name = bundleName;
        return bundle;
    }

    private void UnloadResourceImp(string relativeName, Type type)
    {
        string fullPath = GetAssetFullPath(relativeName, type);
        // Unloading an asset that is not alive has no effect.
        if (!aliveAssets.ContainsKey(fullPath))
        {
            return;
        }

        var obj = aliveAssets[fullPath];
        obj.SubRef();

        // All references to the asset has been removed
        if (obj.RefCount <= 0)
        {
            // Add it to recycle queue
            if (enableRecycle)
            {
                obj.Timer = 0;
                recycledAssets.Add(fullPath, obj);
            }
            aliveAssets.Remove(fullPath);

            // Dereference corresponding bundle, and all of its dependency
            var bundleName = bundleNameLookupTable[fullPath];
            DerefAssetBundle(bundleName);
        }
    }

    // Dereference bundle and all the asset in it
    // Must be checked that there are no reference to the asset in this bundle by
    // all objects that have finished loading !
    private void DerefAssetBundle(string bundleName, bool checkDependency = true)
    {
        // Every call must be matched by an earlier reference that made the bundle alive; the
        // assert checks this.
        Utils.Assert(aliveBundles.ContainsKey(bundleName), string.Empty);
        var assetbundle = aliveBundles[bundleName];
        assetbundle.SubRef();

        if (assetbundle.RefCount <= 0)
        {
            if (enableRecycle)
            {
                assetbundle.Timer = 0;
                recycledBundles.Add(bundleName, assetbundle);
            }
            else
            {
                assetbundle.Substance.Unload(true);
            }

            aliveBundles.Remove(bundleName);

            if (!checkDependency)
                return;

            // Dereference the dependency
            var bundleNameList = bundleDependency[bundleName];
            for (int i = 0; i < bundleNameList.Count; ++i)
            {
                var depBundleName = bundleNameList[i];
                DerefAssetBundle(depBundleName, checkDependency);
            }
        }
    }

    /// <summary>
    /// Unload(false) releases the bundle data but leaves the objects already loaded from it in
    /// memory. Resources.UnloadUnusedAssets then frees the objects nothing still references. The
    /// lookup tables are left unchanged.
    /// </summary>
    private void UnloadAllImp()
    {
        aliveAssets.Clear();
        recycledAssets.Clear();
        foreach (var pair in aliveBundles)
        {
            pair.Value.Substance.Unload(false);
        }
        aliveBundles.Clear();
        foreach (var pair in recycledBundles)
        {
            pair.Value.Substance.Unload(false);
        }
        recycledBundles.Clear();

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    private void InitBundleUsageInfo()
    {
        // Cached entries are cleared first because they are keyed by the old tables.
        UnloadAllImp();

        if (bundleDependency != null)
            bundleDependency = null;

        if (assetDependency != null)
            assetDependency = null;

        if (bundleNameLookupTable != null)
            bundleNameLookupTable = null;

        if (assetNameMapping != null)
            assetNameMapping = null;

        var bundle = LoadAssetBundleIO(DEPENDENCY_STANDALONE_BUNDLE_NAME);

        // dependency info
        var txt = bundle.LoadAsset<TextAsset>(BUNDLE_DEPENDENCY_FILE);
        bundleDependency = JsonConvert.DeserializeObject<Dictionary<string, List<string>>>(txt.text);

        // bundle name lookup table
        txt = bundle.LoadAsset<TextAsset>(BUNDLE_LOOKUP_TABLE_FILE);
        bundleNameLookupTable = JsonConvert.DeserializeObject<Dictionary<string, string>>(txt.text);

        // asset name mapping
        txt = bundle.LoadAsset<TextAsset>(ASSET_NAME_MAPPING_FILE);
        assetNameMapping = JsonConvert.DeserializeObject<Dictionary<string, string>>(txt.text);

        // The text has already been parsed into the dictionaries, so the bundle and its text
        // assets can be destroyed.
        bundle.Unload(true);
    }

    // Internal use
    private void GetDepBundleList(String bundleName, List<String> depList)
    {
        var list = bundleDependency[bundleName];
        foreach (var depBundle in list)
        {
            GetDepBundleList(depBundle, depList);
            depList.Add(depBundle);
        }
    }

    // Internal use
    // 防止push包外的bundle文件时路径变化
    private string GetAssetBundlePath(string bundleName)
    {
        // An empty or null result from the file manager falls back to the bundle directory set in
        // Awake.
        var path = App.NewFileMgr.GetFileAbsPathPriorityServer(bundleName);
        if(string.IsNullOrEmpty(path))
        {
            path = Path.Combine(AndroidStreamingBundlePath, bundleName);
        }
        return path;
    }

    private AssetBundle LoadAssetBundleIO(string bundleName)
    {
        string path = GetAssetBundlePath(bundleName);
        return AssetBundle.LoadFromFile(path);
    }

    private void Debug_DumpBundleAssetNames(AssetBundle bundle)
    {
        var assetNames = bundle.GetAllAssetNames();
        foreach (var name in assetNames)
        {
        }
    }
}
