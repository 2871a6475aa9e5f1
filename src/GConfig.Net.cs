using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The client's settings. The server addresses come from the settings text
/// Resources/Config/ServerSettings.txt (key=value lines): httpServerIP is the URL of the HTTP link,
/// resUpdateUrl and resServerUrlFmt those of resource updates. A run or a test may set the fields
/// before GRoot starts.
/// </summary>
public static partial class GConfig
{
    public static string httpServerIP = Setting("httpServerIP");
    public static string ResUpdateURL = Setting("resUpdateUrl");
    public static string resServerUrlFmt = Setting("resServerUrlFmt");

    // The login flow and its resets read the HTTP link's URL under these names.
    public static string serverUrl { get { return httpServerIP; } }
    public static string ServerUrl { get { return httpServerIP; } }

    private static Dictionary<string, string> serverSettings;

    private static string Setting(string key)
    {
        if (serverSettings == null)
        {
            serverSettings = new Dictionary<string, string>();
            TextAsset text = Resources.Load<TextAsset>("Config/ServerSettings");
            if (text != null)
            {
                foreach (string line in text.text.Split('\n'))
                {
                    string row = line.Trim();
                    int equal = row.IndexOf('=');
                    if (row.StartsWith("#") || equal <= 0)
                    {
                        continue;
                    }
                    serverSettings[row.Substring(0, equal).Trim()] = row.Substring(equal + 1).Trim();
                }
            }
        }
        string value;
        return serverSettings.TryGetValue(key, out value) ? value : string.Empty;
    }
}
