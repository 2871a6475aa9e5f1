/*
 * Handles the reply to a guild join request. SociatyManager is told the result first. A failure
 * declares a cooldown in minutes and shows the error. A success shows one of two messages, chosen
 * by SociatyManager.selected_jonning_gang_id. MainToolkit is notified last.
 */
using ElviTix.Sociaty;
using UModule.Net;
using UnityEngine;

/// <summary>
/// 加入工会
/// </summary>
public class SCJoinGangHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCJoinGang; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCJoinGang packet = data.p as com.elvitix.mo.message.SCJoinGang;
        if (packet != null && ElviTix.Sociaty.SociatyManager.instance != null)
        {
            if (ElviTix.Sociaty.SociatyManager.instance != null)
            ElviTix.Sociaty.SociatyManager.instance.HandleJoinApplication(packet.err_code);
            if (packet.err_code != 0)
            {
                long time;
                if (long.TryParse(packet.cold_time, out time))
                {
                    // Uses the same rounding as guild creation: 59999 left gives 1 + 0 = 1, and
                    // 60000 gives 2. Nothing is declared if cold_time does not parse.
                    UIParamsPool.s_instance.Declare("minutes", Mathf.Max(1, 1 + ((int)(time - JDateTime.now.Timestamp)) / 60000));
                }
                MsgCenter.ShowMessageIgnoreSame(packet.err_code);
            }
            else
            {
                // The choice depends only on whether selected_jonning_gang_id is non-zero:
                // non-zero shows 207, zero shows 206.
                MsgCenter.ShowMessageIgnoreSame(SociatyManager.selected_jonning_gang_id != 0 ? 207 : 206);
            }
            MainToolkit.s_instance.OnRecievedNetMsg(com.elvitix.mo.message.MessageID.SCJoinGang, packet.err_code, packet);
        }
    }
}
