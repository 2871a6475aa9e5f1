using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sounds and background music by id: clips are loaded from Resources "Audio/&lt;id&gt;" and
/// played on AudioSources under one object kept across scenes. Ids below 100 are background
/// music (one at a time; a new one replaces the old), the others sound effects.
/// </summary>
public class AudioSystem
{
    public enum SwitchType
    {
        Fade,
        Loop,
        Cut,
    }

    public enum StateType
    {
        Idle,
        Run,
        Stop,
    }

    public enum Type
    {
        SOUND_UI_CLICK = 100,
    }

    public class Capsule
    {
        public int clipId;
    }

    /// <summary>
    /// One playing sound.
    /// </summary>
    public class Audio
    {
        public int id;
        public string tag;
        public Capsule capsule = new Capsule();
        public AudioSource source;
        public StateType m_State = StateType.Idle;

        public StateType mState { get { return m_State; } }
        // The sound itself and its id, under the names the hero window checks a playing sound by.
        public Audio au { get { return this; } }
        public int rootObj { get { return id; } }
        public StateType state { get { return m_State; } }
        // The sound's id and source under the names callers use.
        public int ID { get { return id; } }
        public int BGMID { get { return id; } }
        public Audio Data { get { return this; } }
        public Audio info { get { return this; } }

        public void stop()
        {
            if (source != null)
                source.Stop();
            m_State = StateType.Stop;
        }
    }

    /// <summary>
    /// The same system under the name some callers use.
    /// </summary>
    public static class AudioManager
    {
        public static AudioSystem Instance { get { return AudioSystem.Instance; } }

        public static Audio play(int id, GameObject target = null, SwitchType type = SwitchType.Fade, string tag = null)
        {
            return AudioSystem.Instance.play(id, target, type, tag);
        }
    }

    public const int MaxMusicId = 100;

    static AudioSystem instance_;
    GameObject root;
    public List<Audio> playing = new List<Audio>();
    Audio music;
    int lastMusicId;

    public static AudioSystem Instance
    {
        get
        {
            if (instance_ == null)
                instance_ = new AudioSystem();
            return instance_;
        }
    }
    public static AudioSystem instance { get { return Instance; } }
    public static AudioSystem _instance { get { return Instance; } }
    public static AudioSystem mInstance { get { return Instance; } }
    public static AudioSystem Instance_ { get { return Instance; } }
    public static AudioSystem Inst { get { return Instance; } }
    public static AudioSystem ref_instance { get { return Instance; } }
    public static AudioSystem Singleton { get { return Instance; } }
    public static AudioSystem mgr { get { return Instance; } }
    public static AudioSystem managerAudio { get { return Instance; } }
    public static AudioSystem GetInstance() { return Instance; }
    public static AudioSystem getInstance() { return Instance; }

    public Audio backgroundMusic { get { return music; } }

    public void init()
    {
        if (root != null)
            return;
        root = new GameObject("AudioSystem");
        Object.DontDestroyOnLoad(root);
    }

    public Audio play(int id, GameObject target = null, SwitchType type = SwitchType.Fade, string tag = null)
    {
        init();
        bool isMusic = id < MaxMusicId;
        if (isMusic)
        {
            if (!GConfig.sMusicCallback)
                return null;
            if (music != null)
                music.stop();
        }
        else if (!GConfig.sMusicEffect)
        {
            return null;
        }
        playing.RemoveAll(a => a.m_State != StateType.Run);

        Audio audio = new Audio();
        audio.id = id;
        audio.tag = tag;
        audio.capsule.clipId = id;
        GameObject holder = target != null ? target : root;
        audio.source = holder.AddComponent<AudioSource>();
        audio.source.clip = Resources.Load("Audio/" + id, typeof(AudioClip)) as AudioClip;
        audio.source.loop = isMusic || type == SwitchType.Loop;
        audio.source.Play();
        audio.m_State = StateType.Run;
        playing.Add(audio);
        if (isMusic)
        {
            music = audio;
            lastMusicId = id;
        }
        return audio;
    }

    // Plays the last background music again.
    public Audio playBackgroundMusic()
    {
        if (lastMusicId == 0)
            return null;
        return play(lastMusicId);
    }

    public void stopBackgroundMusic()
    {
        if (music != null)
            music.stop();
        music = null;
    }
}
