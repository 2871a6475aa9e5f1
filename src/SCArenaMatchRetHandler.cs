/*
 * Handles opcode 11111 by passing the arena match reply to ArenaProcessManager's onMatchResult
 * callback; with no callback set, the reply is dropped.
 */
using com.elvitix.mo.message;
using UModule.Net;

public class SCArenaMatchRetHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 11111;
    }

    public void Handle(Packet packet)
    {
        if (ArenaProcessManager.Instance.onMatchResult != null)
        {
            ArenaProcessManager.Instance.onMatchResult(packet.message as SCArenaMatch);
        }
    }
}
