using UnityEngine;

/// <summary>
/// Rates the device for the default detail levels (GameSettingMgr): 1 low, 2 middle, 3 high,
/// by the memory it has.
/// </summary>
public static class DeviceCapability
{
    private const int MIDDLE_MEMORY_MB = 1536;
    private const int HIGH_MEMORY_MB = 3072;

    public static int GetDeviceCapability()
    {
        int memory = SystemInfo.systemMemorySize;
        if (memory >= HIGH_MEMORY_MB)
        {
            return 3;
        }
        if (memory >= MIDDLE_MEMORY_MB)
        {
            return 2;
        }
        return 1;
    }
}
