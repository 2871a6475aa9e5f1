/// <summary>
/// The kind of level loaded; camp war levels move the camera their own way.
/// </summary>
public enum LevelTpye
{
	Normal,
	CampWar,
}
