/// <summary>
/// The socket session an error header names in its flag (PacketHeader.SessionID): the battle
/// (PVP) socket or the logic (chat) socket, by their server types.
/// </summary>
public enum SessionType
{
    BATTLE = 1,
    LOGIC = 2,
}
