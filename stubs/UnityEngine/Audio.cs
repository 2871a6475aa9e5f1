// Stands in for Unity's audio, particle, physics-body and navigation components. Nothing sounds, emits or
// simulates: each holds its values, and plays for its length (blank clips end at once).
using System;

namespace UnityEngine
{
    public partial class AudioClip : Object
    {
        public float length { get; set; }
    }

    public partial class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop, mute, playOnAwake = true;
        [NonSerialized] float m_PlayStart = -1f;
        /// <summary>
        /// Runs with Time.time and ignores pitch, and keeps growing past the clip's end even when
        /// looping; Unity's time follows the audio at its pitch and wraps on a loop.
        /// </summary>
        public float time { get { return m_PlayStart < 0f ? 0f : Time.time - m_PlayStart; } set { m_PlayStart = Time.time - value; } }
        public bool isPlaying { get { return m_PlayStart >= 0f && clip != null && (loop || time < clip.length); } }
        public void Play() { m_PlayStart = Time.time; }
        /// <summary>
        /// The delay is ignored and the clip starts at once, unlike Unity.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void Stop() { m_PlayStart = -1f; }
        /// <summary>
        /// Same as Stop here: the position is lost, where Unity keeps it so that UnPause resumes.
        /// </summary>
        public void Pause() { m_PlayStart = -1f; }
    }

    public partial class ParticleSystem : Component
    {
        public float startSize = 1f, startSpeed = 5f, startLifetime = 5f, startDelay, duration = 5f, playbackSpeed = 1f, gravityModifier;
        public Color startColor = Color.white;
        public bool loop = true, playOnAwake = true, enableEmission = true;
        [NonSerialized] float m_PlayStart = -1f;
        [NonSerialized] bool m_Paused;
        public bool isPlaying { get { return m_PlayStart >= 0f && !m_Paused && (loop || Time.time - m_PlayStart < duration + startLifetime); } }
        public bool isStopped { get { return m_PlayStart < 0f; } }
        public bool isPaused { get { return m_Paused; } }
        public int particleCount { get { return 0; } }
        public float time { get { return m_PlayStart < 0f ? 0f : Time.time - m_PlayStart; } }
        public void Play() { Play(true); }
        public void Play(bool withChildren) { Each(withChildren, p => { if (p.m_PlayStart < 0f || !p.m_Paused) p.m_PlayStart = Time.time; p.m_Paused = false; }); }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { Each(withChildren, p => { p.m_PlayStart = -1f; p.m_Paused = false; }); }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { Each(withChildren, p => p.m_Paused = true); }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { }
        public void Simulate(float t, bool withChildren) { }
        public void Simulate(float t, bool withChildren, bool restart) { }
        void Each(bool withChildren, Action<ParticleSystem> act)
        {
            if (!withChildren) { act(this); return; }
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) act(p);
        }
    }

    public partial class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        /// <summary>
        /// A zero-size box at the object's position, ignoring center and size; Unity's bounds cover
        /// the collider's shape.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }
    public partial class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }
    public partial class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        /// <summary>
        /// Always grounded, and Move shifts the object by the whole motion with no collision,
        /// unlike Unity.
        /// </summary>
        public bool isGrounded { get { return true; } }
        public CollisionFlags Move(Vector3 motion) { transform.position += motion; return CollisionFlags.None; }
        public bool SimpleMove(Vector3 speed) { transform.position += speed * Time.deltaTime; return true; }
    }
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
    public partial class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic, useGravity = true;
    }

    /// <summary>No navigation mesh: an agent heads straight for its destination at its speed while enabled. Its
    /// simulated position leaves from where its object stands when given a destination; the object follows it
    /// when updatePosition is set, or when the object's Animator applies root motion (the clips' root motion is
    /// blank art: the agent's steering stands in for it).</summary>
    public partial class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance, radius = 0.5f, acceleration = 8f, angularSpeed = 120f;
        public bool updatePosition = true, updateRotation = true;
        [NonSerialized] Vector3 m_Destination, m_Position;
        [NonSerialized] bool m_HasPath, m_Stopped;
        public Vector3 destination { get { return m_Destination; } set { SetDestination(value); } }
        public bool SetDestination(Vector3 target) { m_Position = transform.position; m_Destination = target; m_HasPath = true; m_Stopped = false; return true; }
        public bool hasPath { get { return m_HasPath; } }
        public bool pathPending { get { return false; } }
        public Vector3 steeringTarget { get { return m_HasPath ? m_Destination : transform.position; } }
        public float remainingDistance { get { return m_HasPath ? Vector3.Distance(m_Position, m_Destination) : 0f; } }
        public bool isStopped { get { return m_Stopped; } set { m_Stopped = value; } }
        public void Stop() { m_Stopped = true; }
        public void Resume() { m_Stopped = false; }
        public void ResetPath() { m_HasPath = false; }
        public bool Warp(Vector3 newPosition) { transform.position = newPosition; m_HasPath = false; return true; }
        public Vector3 velocity { get { return Moving ? (m_Destination - m_Position).normalized * speed : Vector3.zero; } }
        bool Moving { get { return m_HasPath && !m_Stopped && isActiveAndEnabled && remainingDistance > stoppingDistance; } }

        static readonly System.Collections.Generic.List<NavMeshAgent> s_Agents = new System.Collections.Generic.List<NavMeshAgent>();
        public NavMeshAgent() { s_Agents.Add(this); }
        /// <summary>Moves each moving agent one frame's way (EngineLoop.Frame).</summary>
        internal static void Tick()
        {
            s_Agents.RemoveAll(a => a.m_Destroyed);
            foreach (NavMeshAgent a in s_Agents.ToArray())
            {
                if ((object)a.m_GameObject == null || !a.Moving) continue;
                a.m_Position = Vector3.MoveTowards(a.m_Position, a.m_Destination, a.speed * Time.deltaTime);
                Animator animator = a.GetComponent<Animator>();
                if (a.updatePosition || (animator != null && animator.applyRootMotion)) a.transform.position = a.m_Position;
            }
        }
    }
}
