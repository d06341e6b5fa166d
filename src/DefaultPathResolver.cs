using System.IO;
using UnityEngine;

/// <summary>
/// Where the game's data files live. The packaged files are under
/// streamingAssetsPath/NewFileSystem/Data/&lt;dir&gt;, their first-run copies under
/// persistentDataPath/NewFileSystem/Data/&lt;dir&gt; and the files synced from the resource server
/// under persistentDataPath/NewFileSystem/Server/&lt;dir&gt;. A lookup prefers the server copy.
/// </summary>
public class DefaultPathResolver
{
    public const string ROOT_DIR = "NewFileSystem";
    public const string FILE_LIST = "filelist.json";

    public const string GDS_DIR = "GDS";
    public const string LOCALE_DIR = "Locale";
    public const string BUNDLE_DIR = "Bundle";

    public string GetCategoryDir(FileMirrorDef.FileCategory category)
    {
        switch (category)
        {
            case FileMirrorDef.FileCategory.GDS:
                return GDS_DIR;
            case FileMirrorDef.FileCategory.LOCALE:
                return LOCALE_DIR;
            default:
                // OTHER: the asset bundles.
                return BUNDLE_DIR;
        }
    }

    /// <summary>
    /// The packaged file list: streamingAssetsPath/NewFileSystem/filelist.json.
    /// </summary>
    public string GetStreamingFileListPath()
    {
        return Path.Combine(Path.Combine(Application.streamingAssetsPath, ROOT_DIR), FILE_LIST);
    }

    public string GetStreamingPath(string dir, string name)
    {
        return Path.Combine(Path.Combine(Path.Combine(Application.streamingAssetsPath, ROOT_DIR), "Data"), Path.Combine(dir, name));
    }

    public string GetLocalPath(string dir, string name)
    {
        return Path.Combine(GetLocalDir(dir), name);
    }

    public string GetServerPath(string dir, string name)
    {
        return Path.Combine(GetServerDir(dir), name);
    }

    public string GetLocalDir(string dir)
    {
        return Path.Combine(Path.Combine(Path.Combine(Application.persistentDataPath, ROOT_DIR), "Data"), dir);
    }

    public string GetServerDir(string dir)
    {
        return Path.Combine(Path.Combine(Path.Combine(Application.persistentDataPath, ROOT_DIR), "Server"), dir);
    }

    /// <summary>
    /// The newest copy of a file: the server copy, else the copy of the packaged file, else the
    /// packaged file itself; "" if there is none.
    /// </summary>
    public string ResolvePath(string dir, string name)
    {
        string path = GetServerPath(dir, name);
        if (File.Exists(path))
        {
            return path;
        }
        path = GetLocalPath(dir, name);
        if (File.Exists(path))
        {
            return path;
        }
        path = GetStreamingPath(dir, name);
        if (File.Exists(path))
        {
            return path;
        }
        return string.Empty;
    }
}
