/*
 * Handles a pushed ruins battlefield update for the RuinsData of packet.type. When notShow is
 * false, the run is marked as settled, message 139 is shown and the exit callback runs, and
 * nothing else changes. Otherwise the type, leader, member ids and challenge records are loaded,
 * the data is flagged for refresh, and listeners are notified with code 4. A player who is not the
 * leader then has guild data synced or loaded, or is sent to the ruins.
 */
using System.Collections.Generic;
using UModule.Net;
using UnityEngine;
using ElviTix.Sociaty;

/// <summary>
/// 更新遗迹战场信息
/// </summary>
public class SCUpdRunisInfoHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCUpdRunisInfo; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCUpdRunisInfo packet = data.p as com.elvitix.mo.message.SCUpdRunisInfo;

        if (packet.err_code == 0)
        {
            RuinsData data_ = null;
            if (DataManager.Instance.mRuinsDic.ContainsKey(packet.type))
            {
                data_ = DataManager.Instance.mRuinsDic[packet.type];
            }
            if (data_ != null)
            {
                // A false notShow takes the settlement path; only a true one reaches the update
                // below.
                if (!packet.notShow)
                {
                    data_.mIsSettlement = true;
                    MsgCenter.ShowMessage(139);
                    if (data_.OnExitCallback != null)
                    {
                        data_.OnExitCallback();
                    }

                    return;
                }

                data_.mRuinsType = packet.type;
                data_.mLeaderPlayerId = packet.info.leaderId;
                data_.mMembersIdList.Clear();
                data_.mMembersIdList.AddRange(packet.info.memberIds);

                data_.LoadRuinsRecord(packet.info.challenge);
                data_.isRefresh = true;
                data_.notify(4, null);

                if (data_.mLeaderPlayerId != PlayerManager.GetInstance().playerid)
                {
                    // With no guild member record, the RuinsData syncs the member info itself.
                    if (SociatyManager.instance.player_sociaty_member == null)
                    {
                        data_.SyncSociatyMemberInfo();
                    }
                    else if (SociatyManager.instance.player_sociaty_member.members.Length == 1)
                    {
                        // A member list of length 1 triggers a reload: LoadMemberEvent is
                        // registered for append_member before GetMembers, so it can react when
                        // members arrive.
                        SociatyManager.instance.AddEventListener(data_.LoadMemberEvent, GangEvent.append_member);
                        SociatyManager.instance.player_sociaty_member.GetMembers();
                        HeroToolkit.SyncPlayerAtt(null,
                            com.elvitix.mo.message.PlayerAttType.player_gang_id,
                            com.elvitix.mo.message.PlayerAttType.player_gang_title,
                            com.elvitix.mo.message.PlayerAttType.player_gang_contribution,
                            com.elvitix.mo.message.PlayerAttType.player_gang_feats);
                    }
                    else
                    {
                        // Only a non-leader whose loaded member list has more than one entry jumps
                        // straight to the ruins.
                        RuinsActivity.JumpToNewRuins(data_.mRuinsType);
                    }
                }
            }
        }
        else
        {
            MsgCenter.ShowMessage(packet.err_code);
        }
    }
}
