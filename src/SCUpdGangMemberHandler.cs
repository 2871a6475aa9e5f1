/*
 * Applies a pushed guild member change. If the player's guild member record is not loaded yet, the
 * packet is dropped and guild data is requested instead: with gang_id 0 the guild attributes are
 * synced, otherwise SociatyManager prepares its guild data. With the record loaded, new or changed
 * members are applied first and quitting members after.
 */
using ElviTix.Sociaty;
using UModule.Net;

/// <summary>
/// 更新工会成员
/// </summary>
public class SCUpdGangMemberHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCUpdGangMembers; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCUpdGangMembers packet = data.p as com.elvitix.mo.message.SCUpdGangMembers;
        if (packet != null && ElviTix.Sociaty.SociatyManager.instance != null)
        {
            if (SociatyManager.instance.player_sociaty_member == null)
            {
                // With gang_id 0, five guild attributes are synced, with
                // MachineBeastEntry.SyncPlayerGangInfoCallback passed as the sync callback.
                if (SociatyManager.instance.player_sociaty_info.gang_id == 0)
                {
                    HeroToolkit.SyncPlayerAtt(MachineBeastEntry.SyncPlayerGangInfoCallback, 
                        com.elvitix.mo.message.PlayerAttType.player_gang_id,
                        com.elvitix.mo.message.PlayerAttType.player_gang_title,
                        com.elvitix.mo.message.PlayerAttType.player_gang_contribution,
                        com.elvitix.mo.message.PlayerAttType.player_gang_feats,
                        com.elvitix.mo.message.PlayerAttType.player_gang_skill);
                }
                else
                {
                    SociatyManager.instance.PrepareSociatyDatas(true);
                }
                // The member lists carried by this packet are never applied on this path.
                return;
            }

            for (int i = 0; i < packet.member_count; ++i)
            {
                SociatyManager.instance.player_sociaty_member.UpdateMember(packet.new_members[i]);
            }
            for (int i = 0; i < packet.quit_member_count; ++i)
            {
                SociatyManager.instance.player_sociaty_member.QuitGangResult(packet.quit_members[i]);
            }
        }
    }
}
