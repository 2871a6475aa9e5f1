/// <summary>
/// Pet filter of a target search (TargetDetector): NonePet drops pets, Pet keeps only pets.
/// </summary>
public enum TargetType
{
    All = 0,
    NonePet = 1,
    Pet = 2,
}
