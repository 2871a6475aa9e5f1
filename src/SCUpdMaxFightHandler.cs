/*
 * Resyncs the player's maximum fight attribute on every reply, before the result is looked at, and
 * only logs a nonzero result. Nothing is shown or forwarded to MainToolkit.
 */
using UModule.Net;
using com.elvitix.mo.message;

public class SCUpdMaxFightHandler : IPacketHandler
{
	public int GetOpcode()
	{
		return (int)MessageID.SCUpdMaxFight;
	}
	
	public void Handle (Packet pkt)
	{
		SCUpdMaxFight msg = pkt.msg as SCUpdMaxFight;
		HeroToolkit.SyncPlayerAtt(null, PlayerAttType.player_fight_max);

        if (msg.result != 0)
        {
            LogManager.GetInstance().LogError("SCUpdMaxFightHandler Error: "+msg.result,LogManager.ModuleFilter.Default,null);
        }
	}
}
