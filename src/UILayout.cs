using UnityEngine;

/// <summary>
/// Layout of the UI on the screen: the design resolution, how the UI root is fitted to the screen
/// (FitType), the size that results, and where the UI prefabs are found under Resources.
/// </summary>
public static class UILayout
{
    public enum FitType
    {
        FitHeight,
        FitWidth,
        FitAll,
    }

    public const string BasePath = "UI/";
    public static string UIPrefabPath { get { return BasePath; } }
    public static string FromRoot { get { return BasePath; } }

    // Design resolution of the views.
    public const int DesignWidth = 1136;
    public const int DesignHeight = 640;

    // UI size after fitting to the screen (set by setUILayout).
    static int width = DesignWidth;
    static int height = DesignHeight;
    public static int UI_WIDTH { get { return width; } }
    public static int UI_HEIGHT { get { return height; } }
    public static int ws { get { return width; } }
    public static int hs { get { return height; } }
    public static int kWidth { get { return width; } }
    public static int RefWidth { get { return width; } }
    public static int RefHeight { get { return height; } }

    public static void setUILayout(FitType type, UIRoot root, Camera camera)
    {
        float aspect = Screen.height > 0 ? (float)Screen.width / Screen.height : (float)DesignWidth / DesignHeight;
        float design = (float)DesignWidth / DesignHeight;
        // FitHeight keeps the design height; FitWidth keeps the design width; FitAll keeps the
        // whole design area on screen.
        bool keepHeight = type == FitType.FitHeight || (type == FitType.FitAll && aspect >= design);
        if (keepHeight)
        {
            height = DesignHeight;
            width = Mathf.RoundToInt(DesignHeight * aspect);
        }
        else
        {
            width = DesignWidth;
            height = Mathf.RoundToInt(DesignWidth / aspect);
        }
        if (root != null)
        {
            root.manualHeight = height;
        }
    }

    // The game camera's pixel rect: the whole screen.
    public static Rect getGameCameraViewport()
    {
        return new Rect(0, 0, Screen.width, Screen.height);
    }
}
