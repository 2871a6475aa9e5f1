/// <summary>
/// Which way a pet (artifact) faces when it acts: toward its own team or toward the enemy
/// (ArtifactBase.orientation).
/// </summary>
public enum PetOritation
{
    Team,
    Enemy,
}
