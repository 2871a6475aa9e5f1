/// <summary>
/// Kind flags of an actor (ActorData.IsType/AddType). The low bits come from HeroBase.actortype;
/// the bits from 16 up come from a support row's Affect shifted left by 16 (HeroManager).
/// </summary>
[System.Flags]
public enum ActorType
{
    None = 0,
    Friend = 1,
    Enemy = 2,
    Pet = 4,
    magic = 8,
    physic = 16,
    DisableArtifact = 1 << 16,
    DisableSocial = 1 << 17,
}
