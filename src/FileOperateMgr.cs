using System.IO;
using UnityEngine;

/// <summary>
/// File system helpers. A relative path is taken under persistentDataPath.
/// </summary>
public class FileOperateMgr
{
    public string GetFullPath(string path)
    {
        if (Path.IsPathRooted(path))
        {
            return path;
        }
        return Path.Combine(Application.persistentDataPath, path);
    }

    public bool IsFileExist(string path)
    {
        return File.Exists(GetFullPath(path));
    }

    public void CreateDirIfNotExist(string path)
    {
        string fullPath = GetFullPath(path);
        if (!Directory.Exists(fullPath))
        {
            Directory.CreateDirectory(fullPath);
        }
    }

    /// <summary>
    /// Deletes everything inside the directory and keeps the directory.
    /// </summary>
    public void ClearDirectory(string path)
    {
        DirectoryInfo dir = new DirectoryInfo(GetFullPath(path));
        if (!dir.Exists)
        {
            return;
        }
        foreach (FileInfo file in dir.GetFiles())
        {
            file.Delete();
        }
        foreach (DirectoryInfo sub in dir.GetDirectories())
        {
            sub.Delete(true);
        }
    }

    /// <summary>
    /// Writes through a temporary file, so a failed write leaves the old file in place.
    /// </summary>
    public void WriteFile(string path, byte[] data)
    {
        string fullPath = GetFullPath(path);
        CreateDirIfNotExist(Path.GetDirectoryName(fullPath));
        string tempPath = fullPath + ".tmp";
        File.WriteAllBytes(tempPath, data);
        if (File.Exists(fullPath))
        {
            File.Delete(fullPath);
        }
        File.Move(tempPath, fullPath);
    }

    public void DeleteFile(string path)
    {
        string fullPath = GetFullPath(path);
        if (File.Exists(fullPath))
        {
            File.Delete(fullPath);
        }
    }
}
