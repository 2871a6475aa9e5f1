// Stands in for Unity's script messages: finds a script's methods by name (public or private, declared on the
// class or a base class; cached per type) and calls them as Unity does (one argument or none; an IEnumerator
// result runs as a coroutine; an exception is logged and the game goes on).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_Cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        static MethodInfo[] Candidates(Type type, string name)
        {
            lock (s_Cache)
            {
                Dictionary<string, MethodInfo[]> byName;
                if (!s_Cache.TryGetValue(type, out byName)) s_Cache[type] = byName = new Dictionary<string, MethodInfo[]>();
                MethodInfo[] found;
                if (byName.TryGetValue(name, out found)) return found;
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(Flags))
                        if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1
                            && !list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition()))
                            list.Add(m);
                return byName[name] = list.ToArray();
            }
        }

        /// <summary>The method that takes the argument (or takes nothing), as Unity picks it.</summary>
        internal static MethodInfo Find(Type type, string name, object arg)
        {
            MethodInfo none = null, one = null;
            foreach (MethodInfo m in Candidates(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) { if (none == null) none = m; }
                else if (one == null && (arg == null || ps[0].ParameterType.IsInstanceOfType(arg)))
                    one = m;
            }
            if (arg != null) return one ?? none;
            return none ?? one;
        }

        internal static object Invoke(object target, MethodInfo m, object arg)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                object a = arg;
                if (a == null && ps[0].ParameterType.IsValueType) a = Activator.CreateInstance(ps[0].ParameterType);
                args = new object[] { a };
            }
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        /// <summary>Calls the named message on one script, if it has it; true when it had.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = Find(mb.GetType(), name, arg);
            if (m == null) return false;
            object r = Invoke(mb, m, arg);
            IEnumerator routine = r as IEnumerator;
            if (routine != null) EngineLoop.StartCoroutine(mb, routine, null);
            return true;
        }

        internal static bool Has(MonoBehaviour mb, string name) { return Candidates(mb.GetType(), name).Length > 0; }

        /// <summary>SendMessage to one GameObject: every script on it that has the method (none when the object
        /// is inactive).</summary>
        internal static bool Send(GameObject go, string name, object value)
        {
            if (go == null || !go.activeInHierarchy) return false;
            bool any = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_Destroyed) any |= Call(mb, name, value);
            }
            return any;
        }
    }
}
