// Stands in for Unity's Resources and TextAsset. Assets are files under the Resources root ($GAME_RESOURCES, or
// the first folder named Resources found walking up from the current directory, then from the program's
// folder): PATH.prefab is a view (one line an object: "PATH: Type1, Type2", "." for the root, '#' comments);
// "PATH: activeSelf = False" leaves an object inactive; a field set to the path of another view refers to that view, as to a prefab asset;
// PATH.txt/.bytes/.json/.xml (or the exact name) is a TextAsset, PATH.controller an animator controller; missing art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public partial class TextAsset : Object
    {
        byte[] m_Bytes;
        public TextAsset() { m_Bytes = new byte[0]; }
        internal TextAsset(string name, byte[] bytes) { this.name = name; m_Bytes = bytes; }
        public byte[] bytes { get { return m_Bytes; } }
        public string text { get { return new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true).ReadToEnd(); } }
        public override string ToString() { return text; }
    }

    public partial class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static partial class Resources
    {
        static readonly string[] TextExtensions = { ".txt", ".bytes", ".json", ".xml", "" };
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static readonly HashSet<string> s_Missing = new HashSet<string>();
        static string s_Root;

        internal static string Root
        {
            get
            {
                if (s_Root != null) return s_Root;
                string env = Environment.GetEnvironmentVariable("GAME_RESOURCES");
                if (!string.IsNullOrEmpty(env)) return s_Root = Path.GetFullPath(env);
                foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                    for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                        if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) return s_Root = Path.Combine(d.FullName, "Resources");
                return s_Root = Path.GetFullPath("Resources");
            }
        }
        internal static void ClearCache() { s_Cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string key = systemTypeInstance.FullName + ":" + path;
            Object asset;
            if (s_Cache.TryGetValue(key, out asset) && asset != null) return asset;
            asset = LoadFile(path, systemTypeInstance);
            if (asset != null) s_Cache[key] = asset;
            return asset;
        }
        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        /// <summary>
        /// Completes at once: the asset is loaded before the request is returned, and the request
        /// is already marked done. Unity may finish the load on a later frame.
        /// </summary>
        public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest { asset = Load(path, type), m_Done = true }; }
        /// <summary>
        /// Only drops the cache entries that hold this object, so the next Load reads the file
        /// again. Unity frees the asset itself and refuses GameObjects and components, which this
        /// stub accepts.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (KeyValuePair<string, Object> kv in new List<KeyValuePair<string, Object>>(s_Cache))
                if (kv.Value == (object)assetToUnload) s_Cache.Remove(kv.Key);
        }
        /// <summary>
        /// Only empties the cache and returns an operation that is already done. Nothing is freed
        /// or destroyed, while Unity unloads the assets that are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { s_Cache.Clear(); return new AsyncOperation { m_Done = true }; }

        static Object LoadFile(string path, Type type)
        {
            string file = Path.Combine(Root, path);
            string name = Path.GetFileName(path);
            bool wantsObject = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            if (wantsObject && File.Exists(file + ".prefab"))
            {
                GameObject view = LoadView(name, File.ReadAllLines(file + ".prefab"));
                return type == typeof(Object) || type == typeof(GameObject) ? (Object)view : view.GetComponent(type);
            }
            if (type == typeof(RuntimeAnimatorController) && File.Exists(file + ".controller"))
                return RuntimeAnimatorController.Parse(name, File.ReadAllLines(file + ".controller"));
            if (type == typeof(Object) || type == typeof(TextAsset))
                foreach (string ext in TextExtensions)
                    if (File.Exists(file + ext)) return new TextAsset(name, File.ReadAllBytes(file + ext));
            if (type == typeof(TextAsset) || typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
            // A missing asset gives a named blank instead of the null that Unity returns. This
            // covers a GameObject, a plain Object, or any other concrete type that is not a
            // component, such as a material. TextAssets, components and abstract types have
            // already returned null above. The warning shows once per path, because s_Missing
            // keeps each path it has reported.
            if (s_Missing.Add(path)) Debug.LogWarning("Resources: no asset at " + path + "; a blank placeholder stands in");
            if (type == typeof(Object) || type == typeof(GameObject))
            {
                EngineLoop.s_LoadingAsset++;
                try { return new GameObject(name); } finally { EngineLoop.s_LoadingAsset--; }
            }
            Object blank = (Object)Activator.CreateInstance(type, true);
            blank.name = name;
            return blank;
        }

        /// <summary>What a field of that type holds for an object of the view: the object, or its component.</summary>
        static object ObjectAs(Type type, GameObject go)
        {
            return typeof(Component).IsAssignableFrom(type) ? (object)go.GetComponent(type) : go;
        }

        static void SetField(string view, GameObject root, Transform node, string assignment)
        {
            string field = assignment.Substring(0, assignment.IndexOf('=')).Trim(), value = assignment.Substring(assignment.IndexOf('=') + 1).Trim();
            if (field == "activeSelf") { node.m_GameObject.m_ActiveSelf = bool.Parse(value); return; }
            // a value of one entry of a list or array of serializable entries: FIELD[i].ENTRYFIELD = VALUE
            string entry = null, member = null;
            int index = 0;
            if (field.Contains("]."))
            {
                entry = field.Substring(field.IndexOf("].") + 2);
                index = int.Parse(field.Substring(field.IndexOf('[') + 1, field.IndexOf(']') - field.IndexOf('[') - 1));
                field = field.Substring(0, field.IndexOf('['));
            }
            else if (field.Contains('.'))
            {
                // a member of a field of a serializable class: FIELD.MEMBER = VALUE, read as a field's value is
                member = field.Substring(field.IndexOf('.') + 1);
                field = field.Substring(0, field.IndexOf('.'));
            }
            foreach (Component o in node.m_GameObject.m_Components)
                foreach (System.Reflection.FieldInfo g in Cloner.SerializedFields(o.GetType()))
                {
                    if (g.Name != field) continue;
                    object c = o;
                    System.Reflection.FieldInfo f = g;
                    if (member != null)
                    {
                        c = g.GetValue(o) ?? Activator.CreateInstance(g.FieldType);
                        g.SetValue(o, c);
                        f = g.FieldType.GetField(member);
                    }
                    Type ft = f.FieldType;
                    Type et = ft.IsArray ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
                    if (entry != null)
                    {
                        object item = ((System.Collections.IList)f.GetValue(c))[index];
                        System.Reflection.FieldInfo e = et.GetField(entry);
                        e.SetValue(item, Literal(e.FieldType, value));
                        return;
                    }
                    if (et != null && typeof(Object).IsAssignableFrom(et))
                    {
                        // an array or list of the view's objects: their paths, comma-separated
                        string[] paths = value.Split(',');
                        Array items = Array.CreateInstance(et, paths.Length);
                        for (int i = 0; i < paths.Length; i++)
                        {
                            Transform item = root.m_Transform.Find(paths[i].Trim());
                            if (item == null) { Debug.LogError("View " + view + ": no object " + paths[i]); return; }
                            items.SetValue(ObjectAs(et, item.m_GameObject), i);
                        }
                        f.SetValue(c, ft.IsArray ? items : Activator.CreateInstance(ft, items));
                    }
                    else if (et != null && !et.IsPrimitive && et != typeof(Vector2) && et != typeof(Vector3) && et != typeof(Vector4) && et.IsDefined(typeof(SerializableAttribute), false))
                    {
                        // an array or list of serializable entries, one an object of the view: each entry's first Transform field is that object;
                        // an entry with no Transform field takes its object fields from that object's children of their names
                        string[] paths = value.Split(',');
                        Array items = Array.CreateInstance(et, paths.Length);
                        System.Reflection.FieldInfo slot = Array.Find(et.GetFields(), e => e.FieldType == typeof(Transform));
                        for (int i = 0; i < paths.Length; i++)
                        {
                            object item = Activator.CreateInstance(et);
                            // its arrays empty, as Unity's serializer leaves them, until set
                            foreach (System.Reflection.FieldInfo e in et.GetFields()) if (e.FieldType.IsArray) e.SetValue(item, Array.CreateInstance(e.FieldType.GetElementType(), 0));
                            Transform at = paths[i].Trim() == "." ? root.m_Transform : root.m_Transform.Find(paths[i].Trim());
                            if (slot != null) slot.SetValue(item, at);
                            else
                                foreach (System.Reflection.FieldInfo e in et.GetFields())
                                {
                                    Transform part = at.Find(e.Name);
                                    if (part != null && (e.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(e.FieldType))) e.SetValue(item, ObjectAs(e.FieldType, part.m_GameObject));
                                }
                            items.SetValue(item, i);
                        }
                        f.SetValue(c, ft.IsArray ? items : Activator.CreateInstance(ft, items));
                    }
                    else if (typeof(Object).IsAssignableFrom(ft) && ft != typeof(Object) && ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft))
                        f.SetValue(c, Load(value, ft)); // another asset (an animator controller, ...) by its path
                    else if (typeof(Object).IsAssignableFrom(ft))
                    {
                        if (value == "none") { f.SetValue(c, null); return; } // a reference left empty, set after the blank children are made
                        Transform target = value == "." ? root.m_Transform : root.m_Transform.Find(value);
                        if (target == null && File.Exists(Path.Combine(Root, value + ".prefab"))) target = Load<GameObject>(value).m_Transform;
                        if (target == null) { Debug.LogError("View " + view + ": no object " + value); return; }
                        f.SetValue(c, ObjectAs(ft, target.m_GameObject));
                    }
                    else f.SetValue(c, Literal(ft, value));
                    return;
                }
            Debug.LogError("View " + view + ": no field " + field + " at " + node.name);
        }

        /// <summary>A field's literal value: an enum by its name, a vector by its numbers and a curve by its
        /// keys' times and values (comma-separated pairs), an array or a list by its items (comma-separated, vectors semicolon-separated), else the
        /// text converted to the field's type.</summary>
        static object Literal(Type type, string value)
        {
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4))
            {
                float[] n = Array.ConvertAll(value.Split(','), x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture));
                return type == typeof(Vector2) ? new Vector2(n[0], n[1]) : type == typeof(Vector3) ? new Vector3(n[0], n[1], n[2]) : (object)new Vector4(n[0], n[1], n[2], n[3]);
            }
            if (type == typeof(AnimationCurve))
            {
                float[] n = Array.ConvertAll(value.Split(','), x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture));
                Keyframe[] keys = new Keyframe[n.Length / 2];
                for (int i = 0; i < keys.Length; i++) keys[i] = new Keyframe(n[2 * i], n[2 * i + 1]);
                return new AnimationCurve(keys);
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return Activator.CreateInstance(type, Literal(type.GetGenericArguments()[0].MakeArrayType(), value)); // a list of values: as an array
            if (type.IsArray)
            {
                // an array of values: its items, comma-separated (vectors, themselves numbers, semicolon-separated)
                Type item = type.GetElementType();
                string[] items = value.Split(item == typeof(Vector2) || item == typeof(Vector3) || item == typeof(Vector4) ? ';' : ',');
                Array array = Array.CreateInstance(item, items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(Literal(item, items[i].Trim()), i);
                return array;
            }
            return type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Builds a view (an asset, outside the scene) from the lines of its .prefab file.</summary>
        internal static GameObject LoadView(string name, string[] lines)
        {
            EngineLoop.s_LoadingAsset++;
            try
            {
                GameObject root = new GameObject(name);
                List<KeyValuePair<Transform, string>> sets = new List<KeyValuePair<Transform, string>>();
                foreach (string raw in lines)
                {
                    string line = raw.Trim();
                    if (line.Length == 0 || line.StartsWith("#")) continue;
                    int colon = line.IndexOf(':');
                    string path = (colon < 0 ? line : line.Substring(0, colon)).Trim();
                    Transform node = root.m_Transform;
                    if (path != ".")
                        foreach (string part in path.Split('/'))
                        {
                            if (part.Length == 0 || part == ".") continue;
                            Transform next = node.Find(part);
                            if (next == null) { next = new GameObject(part).m_Transform; next.m_Parent = node; node.m_Children.Add(next); }
                            node = next;
                        }
                    if (colon < 0) continue;
                    if (line.IndexOf('=', colon) > 0) { sets.Add(new KeyValuePair<Transform, string>(node, line.Substring(colon + 1))); continue; }
                    foreach (string typeName in line.Substring(colon + 1).Split(','))
                    {
                        if (typeName.Trim().Length == 0) continue;
                        Type t = Cloner.FindType(typeName.Trim());
                        if (t == null) Debug.LogError("View " + name + ": no component class " + typeName.Trim());
                        else EngineLoop.AddComponent(node.m_GameObject, t, false);
                    }
                }
                foreach (KeyValuePair<Transform, string> set in sets) if (!set.Value.EndsWith("= none")) SetField(name, root, set.Key, set.Value);
                Cloner.FillUnset(root, 0);
                foreach (KeyValuePair<Transform, string> set in sets) if (set.Value.EndsWith("= none")) SetField(name, root, set.Key, set.Value);
                return root;
            }
            finally { EngineLoop.s_LoadingAsset--; }
        }
    }
}
