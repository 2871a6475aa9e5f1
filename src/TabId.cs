/// <summary>
/// Second-level tabs of the arena window, recorded under ArenaWindow._secondTabKey.
/// </summary>
public enum TabId
{
	portrait = 0,
}
