// Stands in for Unity's serialization where the project relies on it: Instantiate copies a GameObject tree and
// its components' serialized fields (public or [SerializeField]; references into the copied tree are pointed at
// the copies), and views loaded from Resources get their unset serialized fields filled (a serializable class's
// field with an instance, as Unity's serializer gives it).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly object Skip = new object();
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject;
            if (source == null && original is Component) source = ((Component)original).gameObject;
            if (source == null)
            {
                Object copy = original.CloneObject();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            root.name = source.name + "(Clone)";
            if (position.HasValue) root.m_Transform.position = position.Value;
            if (rotation.HasValue) root.m_Transform.rotation = rotation.Value;
            if (root.activeInHierarchy) EngineLoop.Activate(root);
            return original is Component ? map[original] : root;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.layer = source.layer;
            go.tag = source.tag;
            go.m_ActiveSelf = source.m_ActiveSelf;
            map[source] = go;
            Transform t = go.m_Transform, st = source.m_Transform;
            map[st] = t;
            t.m_LocalPosition = st.m_LocalPosition; t.m_LocalRotation = st.m_LocalRotation; t.m_LocalScale = st.m_LocalScale;
            if (parent != null) { EngineLoop.RemoveRoot(go); t.m_Parent = parent; parent.m_Children.Add(t); }
            foreach (Component c in source.m_Components)
            {
                if (c is Transform) continue;
                Component copy = EngineLoop.Attach(go, c.GetType());
                if (c is Behaviour) ((Behaviour)copy).m_Enabled = ((Behaviour)c).m_Enabled;
                map[c] = copy;
            }
            foreach (Transform child in st.m_Children) CopyTree(child.m_GameObject, t, map);
            return go;
        }

        /// <summary>The fields Unity serializes: on stand-in engine types all their own fields; on the others
        /// public or [SerializeField] ones, neither [NonSerialized] nor readonly.</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || f.IsLiteral) continue;
                    if (t.Assembly == typeof(Object).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) yield return f;
                }
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType()))
            {
                object v = CopyValue(f.GetValue(source), map, 0);
                if (v != Skip) f.SetValue(target, v);
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null value is copied as null here, unlike Unity, whose serializer gives the copied
            // script an empty string, an empty array or list, or a new instance of a serializable
            // class where the original holds null.
            if (v == null) return null;
            Object o = v as Object;
            if (o != null) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Delegate || depth > 8) return Skip;
            if (t.IsArray && t.GetArrayRank() == 1)
            {
                Array a = (Array)v, r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { object e = CopyValue(a.GetValue(i), map, depth + 1); r.SetValue(e == Skip ? a.GetValue(i) : e, i); }
                return r;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)v, r = (IList)Activator.CreateInstance(t);
                foreach (object item in list) { object e = CopyValue(item, map, depth + 1); r.Add(e == Skip ? item : e); }
                return r;
            }
            if ((t.Attributes & TypeAttributes.Serializable) != 0 && t.GetConstructor(Declared & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null)
            {
                object r = Activator.CreateInstance(t, true);
                foreach (FieldInfo f in SerializedFields(t))
                {
                    object e = CopyValue(f.GetValue(v), map, depth + 1);
                    if (e != Skip) f.SetValue(r, e);
                }
                return r;
            }
            return Skip;
        }

        /// <summary>A component class by name (simple or full) from any loaded assembly.</summary>
        internal static Type FindType(string name)
        {
            lock (s_Types)
            {
                Type found;
                if (s_Types.TryGetValue(name, out found)) return found;
                foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                    foreach (Type t in types)
                        if (t != null && (t.FullName == name || t.Name == name) && (found == null || typeof(Component).IsAssignableFrom(t))) found = t;
                }
                return s_Types[name] = found;
            }
        }

        /// <summary>Fills each unset serialized GameObject or Component field of the game's scripts in a loaded
        /// view with a child named after the field (an existing child of that name, or a blank one carrying a
        /// component of the field's type); unset arrays and lists become empty, strings "", [Serializable] classes new.</summary>
        internal static void FillUnset(GameObject go, int depth)
        {
            // the view's own children; the blank ones made here are filled to the depth limit only
            Transform[] children = go.m_Transform.m_Children.ToArray();
            foreach (Component c in go.m_Components.ToArray()) FillComponent(c, depth);
            if (depth == 0) foreach (Transform child in children) FillUnset(child.m_GameObject, 0);
        }
        static void FillComponent(Component c, int depth)
        {
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                Assembly asm = f.DeclaringType.Assembly;
                if (asm == typeof(Object).Assembly || asm.GetName().Name == "NGUI") continue;
                Type ft = f.FieldType;
                object v = f.GetValue(c);
                if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))
                {
                    // A field of the component's own kind links to another one (UIResize.m_Referenced): left unset.
                    if ((v as Object) != null || depth >= 3 || ft.IsAbstract || ft.IsInstanceOfType(c)) continue;
                    Transform child = null;
                    foreach (Transform t in c.transform.m_Children) if (t.name == f.Name) { child = t; break; }
                    bool blank = child == null;
                    if (blank) { child = new GameObject(f.Name).m_Transform; child.m_Parent = c.transform; c.transform.m_Children.Add(child); }
                    Object value = ft == typeof(GameObject) ? child.m_GameObject : child.m_GameObject.GetComponent(ft) ?? EngineLoop.AddComponent(child.m_GameObject, ft, false);
                    f.SetValue(c, value);
                    if (blank) FillUnset(child.m_GameObject, depth + 1);
                }
                else if (v == null && ft == typeof(string)) f.SetValue(c, "");
                else if (v == null && ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                else if (v == null && ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && ft.GetConstructor(Type.EmptyTypes) != null) f.SetValue(c, Activator.CreateInstance(ft));
                else if (v == null && ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                else if (v == null && ft.IsClass && (ft.Attributes & TypeAttributes.Serializable) != 0 && ft.GetConstructor(Type.EmptyTypes) != null) f.SetValue(c, Activator.CreateInstance(ft));
            }
        }
    }
}
