using System;

/// <summary>
/// One remote file set to mirror: its descriptor (the file list) and how to build the URLs of
/// the descriptor and of each file.
/// </summary>
public class RemoteDescriptorInfo
{
    public FileMirrorDef.FileCategory category;
    public string descriptorUrl;
    public string descriptorMD5;
    public string version;

    /// <summary>
    /// descriptorUrl to the URL the descriptor is downloaded from.
    /// </summary>
    public Func<string, string> descriptorUrlPatcher;

    /// <summary>
    /// (file name, file url from the descriptor) to the URL the file is downloaded from.
    /// </summary>
    public Func<string, string, string> storageUrlPatcher;

    public RemoteDescriptorInfo(FileMirrorDef.FileCategory category, string descriptorUrl, string descriptorMD5, string version)
    {
        this.category = category;
        this.descriptorUrl = descriptorUrl;
        this.descriptorMD5 = descriptorMD5;
        this.version = version;
    }
}
