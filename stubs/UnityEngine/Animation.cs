// Stands in for Unity's animation classes. Nothing is animated: Animator and Animation hold their parameters
// and the state last played (its normalizedTime runs with the game time over a one-second stand-in length);
// an Animator given a controller file (RuntimeAnimatorController) moves between its states by triggers and bools;
// AnimationCurve evaluates its keys for real (Hermite, as Unity does).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    [Serializable]
    public partial struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    [Serializable]
    public partial class AnimationCurve
    {
        [SerializeField] Keyframe[] m_Keys;
        public AnimationCurve(params Keyframe[] keys) { m_Keys = keys != null ? (Keyframe[])keys.Clone() : new Keyframe[0]; SortKeys(); }
        public AnimationCurve() : this(new Keyframe[0]) { }
        public Keyframe[] keys { get { return (Keyframe[])m_Keys.Clone(); } set { m_Keys = value != null ? (Keyframe[])value.Clone() : new Keyframe[0]; SortKeys(); } }
        public int length { get { return m_Keys.Length; } }
        public Keyframe this[int index] { get { return m_Keys[index]; } }
        public WrapMode preWrapMode { get; set; }
        public WrapMode postWrapMode { get; set; }
        void SortKeys() { Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time)); }
        /// <summary>Clamped at the ends; between two keys the cubic Hermite of their values and tangents.</summary>
        public float Evaluate(float time)
        {
            if (m_Keys.Length == 0) return 0f;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            Keyframe last = m_Keys[m_Keys.Length - 1];
            if (time >= last.time) return last.value;
            int i = 1;
            while (m_Keys[i].time < time) i++;
            Keyframe a = m_Keys[i - 1], b = m_Keys[i];
            float dt = b.time - a.time;
            if (dt <= 0f) return b.value;
            float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
            return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * dt * a.outTangent + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * dt * b.inTangent;
        }
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
        }
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
        }
    }

    public partial struct AnimatorStateInfo
    {
        internal string m_Name;
        internal int m_Hash;
        internal float m_Length, m_Time;
        internal bool m_Loop;
        public bool IsName(string name) { return m_Name != null && (m_Name == name || m_Name.EndsWith("." + name)); }
        public int nameHash { get { return m_Hash != 0 ? m_Hash : Animator.StringToHash(m_Name ?? ""); } }
        public int fullPathHash { get { return nameHash; } }
        public int shortNameHash { get { return nameHash; } }
        internal int m_Tag;
        public int tagHash { get { return m_Tag; } }
        public float length { get { return m_Length > 0f ? m_Length : 1f; } }
        public bool loop { get { return m_Loop; } }
        public float normalizedTime { get { return m_Name == null ? 0f : m_Time / length; } }
    }

    /// <summary>A controller (blank art) read from a .controller file under Resources: a state a line,
    /// "NAME: HASH, SECONDS[, loop|hold|bool[, TRIGGER]][, tag TAGHASH]". HASH is the state's name hash as the game compares it (0: the
    /// name's own hash); TAGHASH the hash of its tag. The trigger called NAME (or TRIGGER) enters the state from any state; a bool state is entered from
    /// the first (default) state while the bool called NAME is true and left when it is false; a clip that is
    /// neither loop nor hold goes back to the default state when it has played. A cell "event METHOD" is the clip's
    /// animation event: METHOD is sent to the animator's object when the clip has played.</summary>
    public partial class RuntimeAnimatorController : Object
    {
        internal class State { public string name, trigger, evt; public int hash, tag; public float length; public bool loop, hold, isBool; }
        internal readonly List<State> m_States = new List<State>();

        internal static RuntimeAnimatorController Parse(string name, string[] lines)
        {
            RuntimeAnimatorController c = new RuntimeAnimatorController { name = name };
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int colon = line.IndexOf(':');
                string[] cells = line.Substring(colon + 1).Split(',');
                string kind = cells.Length > 2 ? cells[2].Trim() : "";
                string tag = Array.Find(cells, cell => cell.Trim().StartsWith("tag "));
                string evt = Array.Find(cells, cell => cell.Trim().StartsWith("event "));
                c.m_States.Add(new State
                {
                    name = line.Substring(0, colon).Trim(),
                    hash = int.Parse(cells[0].Trim()),
                    length = float.Parse(cells[1].Trim(), System.Globalization.CultureInfo.InvariantCulture),
                    loop = kind == "loop" || kind == "bool", hold = kind == "hold", isBool = kind == "bool",
                    trigger = cells.Length > 3 && cells[3] != tag && cells[3] != evt ? cells[3].Trim() : line.Substring(0, colon).Trim(),
                    evt = evt != null ? evt.Trim().Substring(6) : null,
                    tag = tag != null ? int.Parse(tag.Trim().Substring(4)) : 0,
                });
            }
            return c;
        }
        internal State Find(string stateName) { return m_States.Find(s => s.name == stateName); }
    }

    public partial class Animator : Behaviour
    {
        readonly Dictionary<int, object> m_Params = new Dictionary<int, object>();
        AnimatorStateInfo m_State;
        float m_Speed = 1f, m_Last;
        public bool applyRootMotion;
        public RuntimeAnimatorController runtimeAnimatorController;
        static readonly List<Animator> s_Animators = new List<Animator>();
        public Animator() { s_Animators.Add(this); }
        /// <summary>Each frame: an animator whose controller has clip events runs its time, so that they are sent.</summary>
        internal static void Tick()
        {
            s_Animators.RemoveAll(a => a.m_Destroyed);
            foreach (Animator a in s_Animators.ToArray())
                if (a.runtimeAnimatorController != null && a.runtimeAnimatorController.m_States.Exists(s => s.evt != null)) a.Advance();
        }
        /// <summary>Playback speed; the state's time runs at the speed it had over each stretch.</summary>
        public float speed { get { return m_Speed; } set { Advance(); m_Speed = value; } }

        /// <summary>A stable hash of the name (Unity's own hash is not needed by any caller's data).</summary>
        public static int StringToHash(string name)
        {
            unchecked { int h = (int)2166136261; foreach (char c in name) h = (h ^ c) * 16777619; return h; }
        }
        T Get<T>(int id) { object v; return m_Params.TryGetValue(id, out v) && v is T ? (T)v : default(T); }
        public void SetTrigger(string name) { m_Params[StringToHash(name)] = true; }
        public void SetTrigger(int id) { m_Params[id] = true; }
        public void ResetTrigger(string name) { m_Params[StringToHash(name)] = false; }
        public void ResetTrigger(int id) { m_Params[id] = false; }
        public void SetBool(string name, bool value) { m_Params[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { m_Params[id] = value; }
        public bool GetBool(string name) { return Get<bool>(StringToHash(name)); }
        public bool GetBool(int id) { return Get<bool>(id); }
        public void SetInteger(string name, int value) { m_Params[StringToHash(name)] = value; }
        public void SetInteger(int id, int value) { m_Params[id] = value; }
        public int GetInteger(string name) { return Get<int>(StringToHash(name)); }
        public void SetFloat(string name, float value) { m_Params[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { m_Params[id] = value; }
        public float GetFloat(string name) { return Get<float>(StringToHash(name)); }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            Advance();
            RuntimeAnimatorController.State s = runtimeAnimatorController != null ? runtimeAnimatorController.Find(stateName) : null;
            if (s != null) Enter(s);
            else m_State = new AnimatorStateInfo { m_Name = stateName };
            m_State.m_Time = normalizedTime * m_State.length;
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { Advance(); return m_State; }
        /// <summary>Transitions are immediate, so there is never a next state.</summary>
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
        public void Update(float deltaTime) { }

        void Enter(RuntimeAnimatorController.State s)
        {
            m_State = new AnimatorStateInfo { m_Name = s.name, m_Hash = s.hash, m_Length = s.length, m_Loop = s.loop, m_Tag = s.tag };
        }
        /// <summary>Runs the state's time up to now, then the controller's transitions (triggers, bools, a clip's end).</summary>
        void Advance()
        {
            m_State.m_Time += (Time.time - m_Last) * m_Speed;
            m_Last = Time.time;
            RuntimeAnimatorController c = runtimeAnimatorController;
            if (c == null || c.m_States.Count == 0) return;
            RuntimeAnimatorController.State current = c.Find(m_State.m_Name), first = c.m_States[0];
            foreach (RuntimeAnimatorController.State s in c.m_States)
            {
                int id = StringToHash(s.trigger);
                if (s.isBool || !Get<bool>(id)) continue;
                m_Params[id] = false;
                Enter(s);
                return;
            }
            if (current == null || (!current.loop && !current.hold && m_State.m_Time >= current.length) || (current.isBool && !GetBool(current.name)))
            {
                if (current != null && current.evt != null && m_State.m_Time >= current.length) gameObject.SendMessage(current.evt, SendMessageOptions.DontRequireReceiver);
                Enter(first);
                current = first;
            }
            if (current == first)
            {
                RuntimeAnimatorController.State run = c.m_States.Find(s => s.isBool && GetBool(s.name));
                if (run != null) Enter(run);
            }
        }
    }

    public partial class AnimationClip : Object
    {
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    public partial class AnimationState
    {
        public string name { get; set; }
        public AnimationClip clip { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float weight { get; set; }
        public bool enabled { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
    }

    /// <summary>Legacy animation: plays nothing; a played clip ends after its length (blank clips at once).</summary>
    public partial class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
        string m_Playing;
        float m_PlayStart;
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!m_States.TryGetValue(name, out s)) m_States[name] = s = new AnimationState { name = name, clip = new AnimationClip { name = name } };
                return s;
            }
        }
        public bool Play() { return Play(clip != null ? clip.name : ""); }
        public bool Play(string animation)
        {
            m_Playing = animation; m_PlayStart = Time.time;
            this[animation].time = 0f;
            return true;
        }
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void Stop() { m_Playing = null; }
        public void Stop(string name) { if (m_Playing == name) m_Playing = null; }
        public void Sample() { }
        public void Rewind(string name) { this[name].time = 0f; if (m_Playing == name) m_PlayStart = Time.time; }
        public bool IsPlaying(string name)
        {
            if (m_Playing != name) return false;
            AnimationState s = this[name];
            return s.wrapMode == WrapMode.Loop || (Time.time - m_PlayStart) * s.speed < s.length;
        }
        public bool isPlaying { get { return m_Playing != null && IsPlaying(m_Playing); } }
        public IEnumerator GetEnumerator() { return new List<AnimationState>(m_States.Values).GetEnumerator(); }
    }
}
