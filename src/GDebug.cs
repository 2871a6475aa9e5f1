using UnityEngine;

/// <summary>
/// Debug helper added to the root in debug builds: logs every scene that is loaded.
/// </summary>
public class GDebug : MonoBehaviour
{
    void OnLevelWasLoaded()
    {
        Debug.Log("level loaded: " + Application.loadedLevelName);
    }
}
