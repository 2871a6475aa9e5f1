using com.elvitix.mo.message;

/// <summary>
/// Player attributes under the names player data listeners compare with; each is a PlayerAttType value.
/// </summary>
public enum EPlayerAtt
{
    EPlayerAtt_Vip = PlayerAttType.player_vip,
    EPlayerAtt_Diamond = PlayerAttType.player_diamond,
}
