/*
 * Handles the reply to a guild creation request. The result goes to SociatyManager first. On
 * failure a cooldown in minutes is declared for the message text and the error is shown; on
 * success the player's diamond attribute is synced again. MainToolkit is notified last. Nothing
 * runs if the packet cast fails or no SociatyManager exists.
 */
using ElviTix.Sociaty;
using UModule.Net;
using UnityEngine;

/// <summary>
/// 创建工会
/// </summary>
public class SCCreateGangHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCCreateGang; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCCreateGang packet = data.p as com.elvitix.mo.message.SCCreateGang;
        if (packet != null && ElviTix.Sociaty.SociatyManager.instance != null)
        {
            if (ElviTix.Sociaty.SociatyManager.instance != null)
            ElviTix.Sociaty.SociatyManager.instance.HandleCreateGang(packet.err_code, packet.gang_name);
            if (packet.err_code != 0)
            {
                long time;
                if (long.TryParse(packet.cold_time, out time))
                {
                    // The time difference is divided by 60000 with integer division, then 1 is
                    // added. For example, 150000 left gives 1 + 2 = 3, and a cold time already
                    // past is clamped to 1. If cold_time does not parse, no "minutes" value is
                    // declared.
                    UIParamsPool.s_instance.Declare("minutes", Mathf.Max(1, 1 + ((int)(time - JDateTime.now.Timestamp)) / 60000));
                }
                MsgCenter.ShowMessageIgnoreSame(packet.err_code);
            }
            else
            {
                // A successful creation syncs only the diamond attribute, with no callback.
                HeroToolkit.SyncPlayerAtt(null,
                    com.elvitix.mo.message.PlayerAttType.player_diamond);
            }
            MainToolkit.s_instance.OnRecievedNetMsg(com.elvitix.mo.message.MessageID.SCCreateGang, packet.err_code, packet);
        }
    }
}
