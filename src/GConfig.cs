using UnityEngine;

/// <summary>
/// Game-wide settings: the player's setting choices (quality, sound, music, screen lock) saved in
/// PlayerPrefs, and the switches for guides and cutscenes. The server addresses are in
/// GConfig.Net.cs.
/// </summary>
public static partial class GConfig
{
    public enum CameraMode
    {
        Normal,
        Simple,
    }

    // Login scene flag: set on entering Login, cleared in Main once the user-info function opens.
    public static bool isLogin;

    // Guides and cutscenes (tutorial) switches.
    public static bool GUIDE = true;
    public static bool SITCOM = true;
    public static bool EnableGuide { get { return GUIDE; } set { GUIDE = value; } }
    public static bool watchStoryVisiable = true;
    public static bool chevalierOn = true;
    public static bool is_local_story_fb;
    public static bool BNEW_VERSION = true;
    public static int camera_mode = (int)CameraMode.Normal;
    public static int voiceLevel = 1;

    // Device level (GDevice.Level), set by GDevice.init.
    public static int level = 2;
    public static int gpu_level { get { return level; } set { level = value; } }
    // Highest quality index the device may pick in the settings window.
    public static int DEFINE_UISTATUS { get { return level; } }

    // Player settings, saved by SavePlayerSetting.
    public static int sGameQuality = PlayerPrefs.GetInt("Setting.Quality", 1);
    public static bool sMusicEffect = PlayerPrefs.GetInt("Setting.Sound", 1) != 0;
    public static bool sMusicCallback = PlayerPrefs.GetInt("Setting.Music", 1) != 0;
    public static bool bLockScreen = PlayerPrefs.GetInt("Setting.LockScreen", 0) != 0;

    public static int g_GameQuality { get { return sGameQuality; } set { sGameQuality = value; } }
    public static int qualityLevel { get { return sGameQuality; } }
    public static bool bPlaySound { get { return sMusicEffect; } set { sMusicEffect = value; } }
    public static bool s_bSoundOn { get { return sMusicEffect; } }
    public static bool bPlayMusic { get { return sMusicCallback; } set { sMusicCallback = value; } }
    public static bool isMusicOn { get { return sMusicCallback; } }

    public static void SavePlayerSetting()
    {
        PlayerPrefs.SetInt("Setting.Quality", sGameQuality);
        PlayerPrefs.SetInt("Setting.Sound", sMusicEffect ? 1 : 0);
        PlayerPrefs.SetInt("Setting.Music", sMusicCallback ? 1 : 0);
        PlayerPrefs.SetInt("Setting.LockScreen", bLockScreen ? 1 : 0);
        PlayerPrefs.Save();
    }
}
