using ElviTix.TableUtility;
using UnityEngine;

/// <summary>
/// Sound effects of skills, heroes, items and effects. The Skillsound table maps an id (a skill, a
/// hero model, an item) to the sound it plays; effect sounds are played by their own id.
/// </summary>
public static class SEToolkit
{
    // The source of a sound with this id that is still playing, or null.
    public static AudioSource FindAudioSrc(int id)
    {
        foreach (AudioSystem.Audio audio in AudioSystem.Instance.playing)
        {
            if (audio.id == id && audio.m_State == AudioSystem.StateType.Run && audio.source != null && audio.source.isPlaying)
                return audio.source;
        }
        return null;
    }

    // [0] the skill's sound, [1] a second sound (none yet): ActorDummy pauses and resumes both.
    public static AudioSystem.Audio[] PlayHeroSkillSE(int skillId)
    {
        return new AudioSystem.Audio[] { PlayTableSound(skillId), null };
    }

    public static AudioSystem.Audio PlayHeroSelectSound(HeroModel model)
    {
        return model == null ? null : PlayTableSound(model.DropID);
    }

    public static AudioSystem.Audio PlayUseItemSE(BagData.Item item)
    {
        return item == null || item.mConfig == null ? null : PlayTableSound(item.mConfig.DropID);
    }

    public static AudioSystem.Audio PlayEffectSE(int soundId)
    {
        return AudioSystem.Instance.play(soundId);
    }

    static AudioSystem.Audio PlayTableSound(int id)
    {
        Skillsound row = TableManager.GetInstance().GetData<Skillsound>(id);
        if (row == null || row.MusicId == 0)
            return null;
        return AudioSystem.Instance.play(row.MusicId);
    }
}
