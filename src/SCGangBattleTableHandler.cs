/*
 * Holds one small IPacketHandler per guild-battle reply, each returning its fixed opcode. Most
 * hand the packet to the GuildBattleManager singleton first, so its state is updated before
 * MainToolkit is notified with the message ID, a code and the body. The code passed is 0 except
 * for the fight reply, which passes body.index, and the fight-end reply, which passes body.m_ret.
 * The fight-info, vote-info and HP-change handlers only call the manager and send nothing to
 * MainToolkit.
 */
using UModule.Net;
using com.elvitix.mo.message;

public class SCGangBattleTableHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 12002;
    }

    public void Handle(Packet packet)
    {
        // No manager call: the table reply goes straight to MainToolkit with code 0.
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGangBattleTable, 0, packet.body);
    }
}

public class SCGangBattleJoinHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 12013;
    }

    public void Handle(Packet packet)
    {
        // HandleJoinBattle takes the raw packet, so the body is not cast here.
        GuildBattleManager.GetInstance().HandleJoinBattle(packet);
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGangBattleJoin, 0, packet.body);
    }
}

public class SCGangBattleMatchHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 12023;
    }

    public void Handle(Packet packet)
    {
        GuildBattleManager.GetInstance().HandleMatch(packet);
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGangBattleMatch, 0, packet.body);
    }
}

public class SCGangBattleStartFightHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 12026;
    }

    public void Handle(Packet packet)
    {
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGangBattleStartFight, 0, packet.body);
    }
}

public class SCGangBattleFightHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 12028;
    }

    public void Handle(Packet packet)
    {
        // The reply's index field, not a return code, is what MainToolkit receives as the second
        // argument.
        var body = packet.body as SCGangBattleFight;        
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGangBattleFight, body.index, body);
    }
}

public class SCGangBattleFightEndHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 12030;
    }

    public void Handle(Packet packet)
    {
        var body = packet.body as SCGangBattleFightEnd;
        // UpdBattleInfo runs before MainToolkit is notified; m_ret is forwarded as the code.
        GuildBattleManager.GetInstance().UpdBattleInfo(body);
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGangBattleFightEnd, body.m_ret, packet.body);
    }
}

public class SCGangBattleFightOverHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 12035;
    }

    public void Handle(Packet packet)
    {
        GuildBattleManager.GetInstance().HandleFightOver(packet);
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGangBattleFightOver, 0, packet.body);
    }
}

public class SCGangBattleInfoHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 12008;
    }

    public void Handle(Packet packet)
    {
        GuildBattleManager.GetInstance().HandleGetBattleInfo(packet);
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGangBattleInfo, 0, packet.body);
    }
}

public class SCGangBattleDestroyHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 12021;
    }

    public void Handle(Packet packet)
    {
        GuildBattleManager.GetInstance().HandleDestory(packet);
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGangBattleDestroy, 0, packet.body);
    }
}

public class SCGangBattleDestroyBeforeHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 12019;
    }

    public void Handle(Packet packet)
    {
        // HandleGetPoem is the manager call made for the destroy-before reply; the body is cast
        // only to be forwarded.
        GuildBattleManager.GetInstance().HandleGetPoem(packet);
        var body = packet.body as SCGangBattleDestroyBefore;
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGangBattleDestroyBefore, 0, body);
    }
}

public class SCGangBattleFightInfoHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 12031;
    }

    public void Handle(Packet packet)
    {
        // Only the manager is told; no MainToolkit notification follows.
        GuildBattleManager.GetInstance().HandleFightInfo(packet);
    }
}

public class SCGangBattleVoteHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 12016;
    }

    public void Handle(Packet packet) 
    {
        GuildBattleManager.GetInstance().HandleVote(packet);
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGangBattleVote, 0, packet.body);
    }
}

public class GangBattleVoteInfoHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 12017;
    }

    public void Handle(Packet packet)
    {
        // Vote updates go only to HandleUpdVote, unlike the vote reply above, which also notifies
        // MainToolkit.
        GuildBattleManager.GetInstance().HandleUpdVote(packet);
    }
}

public class SCUpdGangHPHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 12045;
    }

    public void Handle(Packet packet)
    {
        // HP changes are passed to the manager only.
        GuildBattleManager.GetInstance().HandleHPChange(packet);
    }
}

public class SCGetNoMatchInfoHandler : IPacketHandler 
{
    public int GetOpcode()
    {
        return 12047;
    }

    public void Handle(Packet packet)
    {
        GuildBattleManager.GetInstance().HandleNoMatchInfo(packet);
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGetNoMatchInfo, 0, packet.body);
    }
}
