/*
 * Handles opcode 30006: a zero-result reply that carries a hero updates that hero through
 * HeroToolkit, and every reply, failed or not, is then forwarded with its result to MainToolkit.
 */
using com.elvitix.mo.message;
using UModule.Net;

public class SCAddHeroRetHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 30006;
    }

    public void Handle(Packet packet)
    {
        SCAddHeroRet message;
        message = packet.message as SCAddHeroRet;
        if ((message.result == 0) && message.hasHero)
        {
            RewardHero hero;
            hero = message.hero;
            HeroToolkit.UpdateRewardHero(hero);
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCAddHeroRet, message.result, message);
    }
}
