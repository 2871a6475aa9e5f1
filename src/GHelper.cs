using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helpers used all over the client: texts by id (Dictionary table), sprites, child lookup by
/// path, number lists written as text, times between the server's clock and the device's, videos
/// and animations.
/// </summary>
public static class GHelper
{
    // The server's times are milliseconds since 1970-01-01 UTC.
    static readonly long EpochTicks = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;

    // Text of the Dictionary table row with this id (Strings.LookUpDictionary).
    public static string id2Str(int id)
    {
        return Strings.LookUpDictionary(id);
    }

    public static string id2Str(string id)
    {
        return Strings.LookUpDictionary(id);
    }

    public static void setSprite(UISprite sprite, string spriteName)
    {
        if (sprite == null)
            return;
        sprite.spriteName = spriteName;
    }

    // A texture widget shows the picture Texture/NAME.
    public static void setSprite(UITexture texture, string textureName)
    {
        if (texture == null)
            return;
        texture.mainTexture = ResManager.Instance.loadAssetSync("Texture/" + textureName, ResManager.ResideType.InView) as Texture;
    }
    public static void copySprite(UISprite from, UISprite to)
    {
        if (from == null || to == null)
            return;
        to.atlas = from.atlas;
        to.spriteName = from.spriteName;
    }

    // The child at path ("A/B/C") under go; go itself for an empty path; null when absent.
    public static GameObject getSubGameObjectByPath(GameObject go, string path)
    {
        if (go == null)
            return null;
        if (string.IsNullOrEmpty(path))
            return go;
        Transform t = go.transform.Find(path);
        return t == null ? null : t.gameObject;
    }

    public static GameObject[] getGameObjectByName(string[] names)
    {
        GameObject[] objs = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
            objs[i] = GameObject.Find(names[i].Trim());
        return objs;
    }

    public static void destroyChilds(Transform parent)
    {
        if (parent == null)
            return;
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            Transform child = parent.GetChild(i);
            child.parent = null;
            UnityEngine.Object.Destroy(child.gameObject);
        }
    }

    // Lists written as "1,2,3" (also ';' or '|' between items).
    static string[] splitList(string s)
    {
        if (string.IsNullOrEmpty(s))
            return new string[0];
        return s.Split(new char[] { ',', ';', '|' }, StringSplitOptions.RemoveEmptyEntries);
    }

    public static int[] toIntArray(string s)
    {
        string[] items = splitList(s);
        int[] values = new int[items.Length];
        for (int i = 0; i < items.Length; i++)
            values[i] = int.Parse(items[i].Trim());
        return values;
    }

    // Groups written as "1,10;11,20" (';' or '|' between groups): the ints of group number
    // index, counted from 1; null when there is no such group.
    public static int[] toIntArray(string s, int index)
    {
        string[] groups = string.IsNullOrEmpty(s) ? new string[0] : s.Split(new char[] { ';', '|' }, StringSplitOptions.RemoveEmptyEntries);
        if (index < 1 || index > groups.Length)
            return null;
        return toIntArray(groups[index - 1]);
    }

    public static float[] toFloatArray(string s)
    {
        string[] items = splitList(s);
        float[] values = new float[items.Length];
        for (int i = 0; i < items.Length; i++)
            values[i] = float.Parse(items[i].Trim(), System.Globalization.CultureInfo.InvariantCulture);
        return values;
    }

    public static bool[] toBoolArray(string s)
    {
        string[] items = splitList(s);
        bool[] values = new bool[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            string v = items[i].Trim();
            values[i] = v == "1" || v.Equals("true", StringComparison.OrdinalIgnoreCase);
        }
        return values;
    }

    // Device ticks (local time) to server milliseconds.
    public static long localTick2Remote(long localTicks)
    {
        long utc = new DateTime(localTicks, DateTimeKind.Local).ToUniversalTime().Ticks;
        return (utc - EpochTicks) / TimeSpan.TicksPerMillisecond;
    }

    // Server milliseconds to device ticks (local time).
    public static long remoteTick2Local(long remoteMs)
    {
        DateTime utc = new DateTime(EpochTicks + remoteMs * TimeSpan.TicksPerMillisecond, DateTimeKind.Utc);
        return utc.ToLocalTime().Ticks;
    }

    public static long tick2minute(long ticks)
    {
        return ticks / TimeSpan.TicksPerMinute;
    }

    // NGUI colour prefix of an item quality (0 white, 1 green, 2 blue, 3 purple, 4 orange, 5 red).
    public static string getQualityColor(int quality)
    {
        switch (quality)
        {
            case 1: return "[00ff00]";
            case 2: return "[0096ff]";
            case 3: return "[c800ff]";
            case 4: return "[ff9600]";
            case 5: return "[ff0000]";
            default: return "[ffffff]";
        }
    }

    public static Vector3[] reverse(Vector3[] path)
    {
        Vector3[] result = (Vector3[])path.Clone();
        Array.Reverse(result);
        return result;
    }

    // Plays the named clip on the object's Animation; onOver is called at its end.
    public static void playAnim(GameObject go, string clip, bool rewind, Action onOver)
    {
        if (go == null)
            return;
        Animation anim = go.GetComponent<Animation>();
        if (anim != null && !string.IsNullOrEmpty(clip))
        {
            if (rewind)
                anim.Rewind(clip);
            anim.Play(clip);
        }
        if (onOver != null)
            onOver();
    }

    // Centre of the object's widgets, in the camera's world.
    public static Vector3 getGameObjectWordPos(GameObject go, Camera cam)
    {
        Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds(go.transform);
        return bounds.center;
    }

    public static Vector3 getGameObjectWordSize(GameObject go, Camera cam)
    {
        Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds(go.transform);
        return bounds.size;
    }

    // A wait that runs on real time, so it ends while the game is paused (Time.timeScale 0).
    public static IEnumerator WaitForRealSeconds(float seconds)
    {
        float end = Time.realtimeSinceStartup + seconds;
        while (Time.realtimeSinceStartup < end)
            yield return null;
    }

    // Value of factor between start and end, scaled to 0..1.
    public static float FactorValue(float start, float end, float factor)
    {
        if (end == start)
            return factor >= end ? 1f : 0f;
        return (factor - start) / (end - start);
    }

    // str with the first occurrence of match removed.
    public static string GetRemainStr(string str, string match)
    {
        int index = str.IndexOf(match, StringComparison.Ordinal);
        if (index < 0)
            return str;
        return str.Remove(index, match.Length);
    }

    // Removes from the scene the objects the device level is too low for (QualitySwitch).
    public static void filterGameObjectByQuality()
    {
        foreach (QualitySwitch qs in UnityEngine.Object.FindObjectsOfType<QualitySwitch>())
        {
            if (GConfig.gpu_level < (int)qs.minLevel)
                UnityEngine.Object.Destroy(qs.gameObject);
        }
    }

    // Plays videos in VedioWindow, one after another; the window starts them itself when autoPlay is set.
    public static void playVedio(string[] names, UIMovie.OnPlayStateChange onStateChange, bool autoPlay = false, bool storyMode = false)
    {
        WindowManager.Instance.showWindow("VedioWindow", true, "CT2", delegate (Window win)
        {
            VedioWindow vedio = win as VedioWindow;
            vedio.onPlayStateChange = onStateChange;
            vedio.autoPlay = autoPlay;
            vedio.storyMode = storyMode;
            for (int i = 0; i < names.Length; i++)
                vedio.addVedio(names[i]);
        });
    }
}
