// Stands in for Unity's player loop: the scene's root objects, script lifecycle in Unity's order, coroutines,
// Invoke, deferred Destroy and level loads. start/ and the tests drive it one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class EngineLoop
    {
        /// <summary>Seconds that one frame lasts (Time.deltaTime before timeScale).</summary>
        public static float FrameDelta = 1f / 30f;
        /// <summary>Scenes are not written: the host builds the root objects of the named level here when a level
        /// loads (after the old scene's objects are dropped, before OnLevelWasLoaded is sent).</summary>
        public static Action<string> LevelBuilder;

        internal static int s_LoadingAsset;
        static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        static string s_PendingLevel;
        static AsyncOperation s_PendingLevelOp;

        class InvokeEntry { public MonoBehaviour owner; public string name; public float due, rate; public bool cancelled; }

        /// <summary>One frame: Start of new scripts, FixedUpdate, Update, coroutines, Invoke, LateUpdate,
        /// end-of-frame coroutines, then destroys and a requested level load.</summary>
        public static void Frame()
        {
            Time.Advance(FrameDelta);
            RunStarts();
            // FixedUpdate and the coroutines that wait for it run exactly once per frame here,
            // unlike Unity, which runs FixedUpdate zero or more times per frame on its own fixed
            // timestep.
            Each("FixedUpdate");
            ResumeCoroutines(Phase.Fixed);
            Each("Update");
            NavMeshAgent.Tick();
            Animator.Tick();
            ResumeCoroutines(Phase.Normal);
            RunInvokes();
            Each("LateUpdate");
            ResumeCoroutines(Phase.EndOfFrame);
            RunDestroys();
            if (s_PendingLevel != null && (s_PendingLevelOp == null || s_PendingLevelOp.allowSceneActivation)) LoadLevelNow();
        }
        public static void Run(int frames) { for (int i = 0; i < frames; i++) Frame(); }
        /// <summary>Runs frames until done() is true (checked before each frame); false if maxFrames ran out.</summary>
        public static bool RunUntil(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++) { if (done()) return true; Frame(); }
            return done();
        }

        /// <summary>Drops every object (no messages) and clears timers, coroutines and loaded assets.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Roots.ToArray()) MarkDestroyed(go);
            s_Roots.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_Destroys.Clear();
            s_PendingLevel = null; s_PendingLevelOp = null;
            Time.ResetTime();
            Application.s_LoadedLevelName = "";
            Resources.ClearCache();
        }

        // ---- the scene ----
        internal static void AddRoot(GameObject go) { if (!s_Roots.Contains(go)) s_Roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { s_Roots.Remove(go); }
        internal static int RootIndex(GameObject go) { return s_Roots.IndexOf(go); }
        /// <summary>Every scene object, depth first from the roots (only active ones when activeOnly).</summary>
        internal static List<GameObject> SceneObjects(bool activeOnly)
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in s_Roots.ToArray()) Walk(root, activeOnly, all);
            return all;
        }
        static void Walk(GameObject go, bool activeOnly, List<GameObject> into)
        {
            if (go.m_Destroyed || (activeOnly && !go.m_ActiveSelf)) return;
            into.Add(go);
            foreach (Transform c in go.m_Transform.m_Children.ToArray()) Walk(c.m_GameObject, activeOnly, into);
        }

        // ---- components and lifecycle ----
        internal static Component AddComponent(GameObject go, Type type, bool lifecycle)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
            {
                Debug.LogError("AddComponent: cannot add " + (type == null ? "an unknown type" : type.Name) + " to " + go.name);
                return null;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && go.GetComponent(t) == null) AddComponent(go, t, lifecycle);
            Component c = Attach(go, type);
            MonoBehaviour mb = c as MonoBehaviour;
            if (lifecycle && mb != null && !go.m_Asset && go.activeInHierarchy)
            {
                Awake(mb);
                if (mb.m_Enabled && go.activeInHierarchy && !mb.m_Destroyed) Messages.Call(mb, "OnEnable");
            }
            return c;
        }
        internal static Component Attach(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            return c;
        }
        static void Awake(MonoBehaviour mb)
        {
            mb.m_Awoken = true;
            if (!mb.m_Registered) { mb.m_Registered = true; s_Behaviours.Add(mb); }
            Messages.Call(mb, "Awake");
        }

        /// <summary>The object went active or inactive in the hierarchy (SetActive, SetParent, Instantiate).</summary>
        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (go.m_Asset) return;
            if (nowActive) Activate(go); else Deactivate(go);
        }
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed || !go.activeInHierarchy) continue;
                if (!mb.m_Awoken) Awake(mb);
                if (mb.m_Enabled && go.activeInHierarchy && !mb.m_Destroyed) Messages.Call(mb, "OnEnable");
            }
            foreach (Transform t in go.m_Transform.m_Children.ToArray())
                if (t.m_GameObject.m_ActiveSelf && go.activeInHierarchy) Activate(t.m_GameObject);
        }
        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || !mb.m_Awoken || mb.m_Destroyed) continue;
                StopCoroutines(mb, co => true);
                if (mb.m_Enabled) Messages.Call(mb, "OnDisable");
            }
            foreach (Transform t in go.m_Transform.m_Children.ToArray())
                if (t.m_GameObject.m_ActiveSelf) Deactivate(t.m_GameObject);
        }
        internal static void EnabledChanged(MonoBehaviour mb, bool enabled)
        {
            GameObject go = mb.m_GameObject;
            if ((object)go == null || go.m_Asset || mb.m_Destroyed || !go.activeInHierarchy) return;
            if (!mb.m_Awoken) Awake(mb);
            Messages.Call(mb, enabled ? "OnEnable" : "OnDisable");
        }

        static void RunStarts()
        {
            for (int round = 0; round < 16; round++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                {
                    if (mb.m_Started || mb.m_Destroyed || !mb.isActiveAndEnabled) continue;
                    mb.m_Started = any = true;
                    Messages.Call(mb, "Start");
                }
                if (!any) break;
            }
        }
        static void Each(string message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled && Messages.Has(mb, message)) Messages.Call(mb, message);
        }

        // ---- destroy ----
        internal static void QueueDestroy(Object obj, float delay)
        {
            obj.m_DestroyPending = true;
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }
        static void RunDestroys()
        {
            for (int round = 0; round < 16; round++)
            {
                List<KeyValuePair<Object, float>> due = s_Destroys.FindAll(d => d.Value <= Time.time);
                if (due.Count == 0) break;
                s_Destroys.RemoveAll(d => d.Value <= Time.time);
                foreach (KeyValuePair<Object, float> d in due) DestroyNow(d.Key);
            }
        }
        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null) { DestroyGameObject(go); return; }
            if (obj is Transform) { Debug.LogError("Can't destroy Transform component of '" + obj.name + "'."); return; }
            Component c = obj as Component;
            if (c != null && (object)c.m_GameObject != null)
            {
                DestroyComponent(c, c.m_GameObject.activeInHierarchy && !c.m_GameObject.m_Asset);
                c.m_GameObject.m_Components.Remove(c);
            }
            obj.m_Destroyed = true;
        }
        static void DestroyComponent(Component c, bool active)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && mb.m_Awoken && !mb.m_Destroyed)
            {
                StopCoroutines(mb, co => true);
                CancelInvoke(mb, null);
                if (active && mb.m_Enabled) Messages.Call(mb, "OnDisable");
                Messages.Call(mb, "OnDestroy");
                s_Behaviours.Remove(mb);
            }
            c.m_Destroyed = true;
        }
        static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroying) return;
            go.m_Destroying = true;
            SendDestroy(go, go.activeInHierarchy && !go.m_Asset);
            Transform t = go.m_Transform;
            if ((object)t.m_Parent != null) { t.m_Parent.m_Children.Remove(t); t.m_Parent = null; }
            else s_Roots.Remove(go);
            MarkDestroyed(go);
        }
        /// <summary>OnDisable and OnDestroy to the tree's scripts; the objects stay alive while they run.</summary>
        static void SendDestroy(GameObject go, bool active)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || !mb.m_Awoken || mb.m_Destroyed) continue;
                StopCoroutines(mb, co => true);
                CancelInvoke(mb, null);
                if (active && mb.m_Enabled) Messages.Call(mb, "OnDisable");
                Messages.Call(mb, "OnDestroy");
                s_Behaviours.Remove(mb);
                mb.m_Awoken = false;
            }
            foreach (Transform t in go.m_Transform.m_Children.ToArray()) SendDestroy(t.m_GameObject, active && t.m_GameObject.m_ActiveSelf);
        }
        static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (Component c in go.m_Components) c.m_Destroyed = true;
            foreach (Transform t in go.m_Transform.m_Children) MarkDestroyed(t.m_GameObject);
        }

        // ---- coroutines ----
        enum Phase { Fixed, Normal, EndOfFrame }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if ((object)owner.m_GameObject != null && !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { m_Owner = owner, m_Root = routine, m_MethodName = methodName };
            c.m_Stack.Push(routine);
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }
        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
                if (c.m_Owner == (object)owner && !c.m_Done && which(c)) Finish(c);
        }
        static void Finish(Coroutine c) { c.m_Done = true; s_Coroutines.Remove(c); }

        /// <summary>Runs the coroutine to its next yield; a yielded IEnumerator runs nested at once.</summary>
        static void Step(Coroutine c)
        {
            while (!c.m_Done)
            {
                IEnumerator top = c.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(c); return; }
                if (c.m_Done) return;
                if (!more)
                {
                    c.m_Stack.Pop();
                    if (c.m_Stack.Count > 0) continue;
                    Finish(c);
                    // A coroutine waiting for this one goes on at once, as Unity resumes it.
                    foreach (Coroutine waiting in s_Coroutines.ToArray()) if (waiting.m_Wait == c && !waiting.m_Done) Step(waiting);
                    return;
                }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null) { c.m_Stack.Push(nested); continue; }
                c.m_Wait = y;
                c.m_WaitFrame = Time.frameCount;
                WaitForSeconds w = y as WaitForSeconds;
                if (w != null) c.m_ResumeTime = Time.time + w.m_Seconds;
                return;
            }
        }
        static bool Ready(Coroutine c, Phase phase)
        {
            object w = c.m_Wait;
            if (phase == Phase.EndOfFrame) return w is WaitForEndOfFrame;
            if (phase == Phase.Fixed) return w is WaitForFixedUpdate && Time.frameCount > c.m_WaitFrame;
            if (w is WaitForEndOfFrame || w is WaitForFixedUpdate || Time.frameCount <= c.m_WaitFrame) return false;
            if (w is WaitForSeconds) return Time.time >= c.m_ResumeTime;
            if (w is Coroutine) return ((Coroutine)w).m_Done;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            return true;
        }
        static void ResumeCoroutines(Phase phase)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Done) continue;
                if (c.m_Owner.m_Destroyed) { Finish(c); continue; }
                if (Ready(c, phase)) Step(c);
            }
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
        {
            s_Invokes.Add(new InvokeEntry { owner = owner, name = name, due = Time.time + time, rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string name)
        {
            foreach (InvokeEntry e in s_Invokes) if (e.owner == (object)owner && (name == null || e.name == name)) e.cancelled = true;
            s_Invokes.RemoveAll(e => e.cancelled);
        }
        internal static bool IsInvoking(MonoBehaviour owner, string name)
        {
            return s_Invokes.Exists(e => !e.cancelled && e.owner == (object)owner && (name == null || e.name == name));
        }
        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.cancelled || e.owner.m_Destroyed) { e.cancelled = true; continue; }
                if (Time.time < e.due) continue;
                if (e.rate > 0f) e.due += e.rate; else e.cancelled = true;
                if (!Messages.Call(e.owner, e.name)) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
            }
            s_Invokes.RemoveAll(e => e.cancelled);
        }

        // ---- levels ----
        internal static void RequestLevel(string name, AsyncOperation op) { s_PendingLevel = name; s_PendingLevelOp = op; }
        static void LoadLevelNow()
        {
            string name = s_PendingLevel;
            AsyncOperation op = s_PendingLevelOp;
            s_PendingLevel = null; s_PendingLevelOp = null;
            foreach (GameObject root in s_Roots.ToArray()) if (!root.m_KeepOnLoad) DestroyNow(root);
            Application.SetLoadedLevel(name);
            Time.timeSinceLevelLoad = 0f;
            if (LevelBuilder != null) LevelBuilder(name);
            if (op != null) op.m_Done = true;
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.isActiveAndEnabled) Messages.Call(mb, "OnLevelWasLoaded", Application.loadedLevel);
        }
    }
}
