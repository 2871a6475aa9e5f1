/// <summary>
/// Result codes that a reply's header carries (PacketHeader.ErrorID); a nonzero code sends the
/// packet to ErrorHandler, which picks the recovery prompt from it.
/// </summary>
public enum ErrorType
{
    E_RC_SUCCESS = 0,
    E_RC_SERVER_RECV_BUFFER_FULL = 1,
    E_RC_SERVER_LOGOUT = 2,
    E_RC_SERVER_NOT_READY = 3,
    E_RC_SERVER_DISCONNECT = 4,
    E_RC_SERVER_TCP_TOKEN_INVALID = 5,
    E_RC_SERVER_KICKOUT = 6,
    E_RC_SERVER_RELOGIN = 7,
    E_RC_PLAYER_TOKEN_INVALID = 8,
    E_RC_PLAYER_NOT_INIT = 9,
    E_RC_PLAYER_CHAT_UNPERMITTED = 10,
    E_RC_PLAYER_MAX_COUNT = 11,
    E_RC_MAP_NOT_FOUND = 12,
    E_RC_ORDER_SERIAL_NO_MISMATCH = 13,
}
