/// <summary>
/// Socket links by game module, as ProvocateWindow sends on them: the PVP invites (CSArenaPVP) go
/// over the logic socket, server type 2 (NetworkManager.ServerType.Chat), where InviteBattleWindow
/// sends their answers.
/// </summary>
public enum ENetModule : byte
{
    EMODULE_PVP = 2,
}
