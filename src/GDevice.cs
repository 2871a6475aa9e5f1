using UnityEngine;
using Newtonsoft.Json.Linq;

/// <summary>
/// The device: its performance level (kept in GConfig.level) and the system details sent with
/// each login request.
/// </summary>
public static class GDevice
{
    public enum Level
    {
        Low = 0,
        Middle = 1,
        High = 2,
    }

    // Unique id of this device, the account of a quick login.
    public static string deviceId { get { return SystemInfo.deviceUniqueIdentifier; } }

    public static void init()
    {
        // Devices with little memory get the low level, the rest by their graphics memory.
        if (SystemInfo.systemMemorySize > 0 && SystemInfo.systemMemorySize < 1024)
            GConfig.level = (int)Level.Low;
        else if (SystemInfo.graphicsMemorySize > 0 && SystemInfo.graphicsMemorySize < 256)
            GConfig.level = (int)Level.Middle;
        else
            GConfig.level = (int)Level.High;
    }

    public static void SetSystemInfoJson(JObject json)
    {
        json["device_model"] = new JValue(SystemInfo.deviceModel);
        json["device_id"] = new JValue(deviceId);
        json["os"] = new JValue(SystemInfo.operatingSystem);
        json["memory"] = new JValue(SystemInfo.systemMemorySize);
        json["level"] = new JValue(GConfig.level);
    }
}
