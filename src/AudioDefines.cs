/// <summary>
/// Ids of the background music (below AudioSystem.MaxMusicId) and sound effects that code plays
/// by name.
/// </summary>
public static class AudioDefines
{
    public enum BGM
    {
        BGM001 = 1,
        BGM002 = 2,
        BGM055 = 55,
    }

    public enum SE
    {
        SE126 = 126,
    }
}
