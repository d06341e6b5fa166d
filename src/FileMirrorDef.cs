using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// 镜像文件功能的定义.
/// </summary>
public static class FileMirrorDef
{
    /// <summary>
    /// 表示镜像文件的全局类型(分为三类，一类是GDS一类是本地化，
    /// 另一类是其他，目前只有这三类).
    /// </summary>
    public enum FileCategory
    {
        /// <summary>
        /// Explicit zero base; LOCALE and OTHER take 1 and 2 by order.
        /// </summary>
        GDS = 0,
        LOCALE,
        OTHER
    }

    /// <summary>
    /// Values are implicit and follow declaration order, so inserting a member shifts every later
    /// code; append new codes at the end.
    /// </summary>
    public enum FileSyncErrorCode
    {
        FATAL_ERROR = 0,

        /// <summary>
        /// 下载描述文件失败.
        /// </summary>
        DOWNLOAD_DESCRIPTOR_FAILED,

        /// <summary>
        /// 非法的描述文件格式.
        /// </summary>
        ILLEGAL_DESCRIPTOR_FORMAT,

        /// <summary>
        /// 镜像下载失败.
        /// </summary>
        DOWNLOAD_STORAGE_FAILED,

        /// <summary>
        /// 下载的文件大小异常.
        /// </summary>
        INCONSISTENT_STORAGE_SIZE,

        /// <summary>
        /// 文件系统无权限.
        /// </summary>
        FILESYSTEM_NO_PERMISSION,

        /// <summary>
        /// 磁盘空间不足.
        /// </summary>
        FILESYSTEM_NO_SPACE,

        /// <summary>
        /// 文件系统无法操作.
        /// </summary>
        FILESYSTEM_UNKNOWN_ERROR
    }
}
