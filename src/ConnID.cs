/// <summary>
/// Socket links by what they carry, as RuinsData sends on them: the gang (guild) messages go over
/// the logic socket, server type 2 (NetworkManager.ServerType.Chat), as SociatyManager's do.
/// </summary>
public enum ConnID
{
    gang = 2,
}
