/*
 * Shows a full-screen debug overlay with the SDK's channel, account and player details, read from
 * SDKManager's static members. A three-finger touch toggles it, and the text size scales with the
 * screen width.
 */
using UnityEngine;

[RequireComponent(typeof(SDKManager))]
public class SDKInfo : MonoBehaviour
{
    public bool m_ShowInfo;

    bool _lock;

    float _scale;

    Vector2 _scroll;

    void Start()
    {
        // For example, a 1200-pixel-wide screen gives a scale of 2.0, and the window uses font
        // size 26; screens narrower than 600 pixels stay at 1.0.
        _scale = Mathf.Clamp(Screen.width / 600.0f, 1.0f, 30.0f);
    }

    void Update()
    {
        // _lock latches the three-finger gesture, so the overlay toggles once, when all fingers
        // are lifted, rather than on every frame they stay down.
        if (Input.touchCount == 3)
            _lock = true;
        else if (Input.touchCount == 0 && _lock)
        {
            _lock = false;
            m_ShowInfo = !m_ShowInfo;
        }
    }
	
	void OnGUI()
    {
        if (m_ShowInfo)
        {
            GUI.skin.label.richText = true;
            // Window id 1 covers the whole screen while the overlay is shown.
            GUI.Window(1, new Rect(0,0,Screen.width,Screen.height), SDKInfoWindow, "SDK Information");
        }
    }

    void SDKInfoWindow(int _windowId)
    {
        int fontSize = (int)(_scale * 13.0f);
        GUILayout.BeginVertical();
        _scroll = GUILayout.BeginScrollView(_scroll);

        GUILayout.Label(string.Format("<size={0}><color=orange><b>Channel:</b></color><color=white>{1}</color></size>",
        fontSize, SDKManager.ChannelName));

        GUILayout.Label(string.Format("<size={0}><color=orange><b>AccountId:</b></color><color=white>{1}</color></size>",
        fontSize, SDKManager.AccountInfo.AccountId));

        GUILayout.Label(string.Format("<size={0}><color=orange><b>AccountChannel:</b></color><color=white>{1}</color></size>",
        fontSize, SDKManager.AccountInfo.AccountChannel));

        GUILayout.Label(string.Format("<size={0}><color=orange><b>PlayerId:</b></color><color=white>{1}</color></size>",
        fontSize, SDKManager.PlayerInfo.PlayerId));

        GUILayout.Label(string.Format("<size={0}><color=orange><b>PlayerName:</b></color><color=white>{1}</color></size>",
        fontSize, SDKManager.PlayerInfo.PlayerName));

        GUILayout.Label(string.Format("<size={0}><color=orange><b>LoginType:</b></color><color=white>{1}</color></size>",
        fontSize, SDKManager.AccountInfo.LoginType));
        GUILayout.EndScrollView();
        GUILayout.EndVertical();
    }
}
