// Stands in for Unity's WWW (local files only: the client reads its bundles and archives through it) and
// AssetBundle (the stand-in reads no bundle format: a bundle opens empty, so callers take their plain path).
using System;
using System.IO;

namespace UnityEngine
{
    public partial class WWW : CustomYieldInstruction, IDisposable
    {
        readonly byte[] m_Bytes = new byte[0];
        /// <summary>
        /// Reads the whole file here in the constructor, so isDone and progress are fixed at true
        /// and 1. Unity's WWW loads asynchronously and also fetches http and other remote URLs; in
        /// this stub such URLs only set error.
        /// </summary>
        public WWW(string url)
        {
            this.url = url;
            string path = LocalPath(url);
            if (path == null) error = "WWW stand-in reads local files only: " + url;
            else if (!File.Exists(path)) error = "Couldn't open file " + path;
            else m_Bytes = File.ReadAllBytes(path);
        }
        static string LocalPath(string url)
        {
            if (url.StartsWith("jar:file://")) { url = url.Substring(4); int bang = url.IndexOf('!'); if (bang >= 0) url = url.Substring(0, bang) + url.Substring(bang + 1); }
            if (url.StartsWith("file://")) { url = url.Substring(7); while (url.StartsWith("//")) url = url.Substring(1); return url; }
            return url.Contains("://") ? null : url;
        }
        public string url { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public byte[] bytes { get { return m_Bytes; } }
        public int size { get { return m_Bytes.Length; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(m_Bytes); } }
        /// <summary>
        /// Any non-empty file gives an empty bundle whose loads return null, whereas Unity parses
        /// the bundle data.
        /// </summary>
        public AssetBundle assetBundle { get { return m_Bytes.Length > 0 ? new AssetBundle() : null; } }
        public override bool keepWaiting { get { return false; } }
        public void Dispose() { }
    }

    public partial class AssetBundle : Object
    {
        public Object mainAsset { get { return null; } }
        public Object Load(string name) { return null; }
        public Object Load(string name, Type type) { return null; }
        public Object[] LoadAll() { return new Object[0]; }
        public Object[] LoadAll(Type type) { return new Object[0]; }
        public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest { m_Done = true }; }
        public void Unload(bool unloadAllLoadedObjects) { }
        public static AssetBundle CreateFromFile(string path) { return File.Exists(path) ? new AssetBundle() : null; }
        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) { return new AssetBundleCreateRequest { assetBundle = new AssetBundle(), m_Done = true }; }
        public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return new AssetBundle(); }
    }
    public partial class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
    public partial class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    /// <summary>Immediate-mode GUI: OnGUI is never sent here, so nothing is drawn.</summary>
    public static partial class GUI
    {
        public delegate void WindowFunction(int id);
        public static GUISkin skin { get; set; } = new GUISkin();
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return clientRect; }
    }
    public partial class GUISkin : Object { public GUIStyle label { get; } = new GUIStyle(); }
    public partial class GUIStyle { public bool richText { get; set; } }
    public static partial class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
    }
    public sealed partial class GUILayoutOption { }

    public static partial class Handheld
    {
        public static bool PlayFullScreenMovie(string path) { return false; }
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { return false; }
    }
    public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }
    public enum TouchScreenKeyboardType { Default = 0 }
    public partial class TouchScreenKeyboard
    {
        public static bool hideInput { get; set; }
        /// <summary>The keyboard last opened and not yet done: the screen stand-in's `type` command types into it.</summary>
        public static TouchScreenKeyboard current;
        public string text { get; set; }
        bool m_Done;
        public bool done { get { return m_Done; } }
        /// <summary>There is no on-screen keyboard to cancel.</summary>
        public bool wasCanceled { get { return false; } }
        public bool active { get; set; }
        /// <summary>The player typed text and pressed done.</summary>
        public void Finish(string typed) { text = typed; m_Done = true; if (current == this) current = null; }
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType) { return current = new TouchScreenKeyboard { text = text, active = true }; }
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) { return Open(text, keyboardType); }
    }
    /// <summary>No Android runtime: a Java class never loads.</summary>
    public partial class AndroidJavaClass : IDisposable
    {
        public AndroidJavaClass(string className) { throw new Exception("AndroidJavaClass " + className + ": no Android runtime here"); }
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
        public void Dispose() { }
    }
}
