using System.Collections.Generic;

/// <summary>
/// An arena opponent's lineup as stored in JSON (robot packages, saved enemy lineups), read with
/// JObject.ToObject: the player's level, the heroes, which hero is the elite and the artifact
/// (id * 100 + index) with its level.
/// </summary>
public class ArenaPlayerInfo
{
    public int m_player_level;
    public List<MannualHeroInfo> m_hero_list = new List<MannualHeroInfo>();
    public int m_elite_index;
    public int m_artifact_id;
    public int m_artifact_level;
}
