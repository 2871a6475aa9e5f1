/*
 * Handles the reply to feeding the guild machine beast. On success the rewards are granted through
 * TaskManager.PutReward, which also fills a result list. That list becomes the beast's current
 * feed rewards, and then the beast's update callback fires with DataChangeType.donate. On failure
 * the machine beast window's is_feed_request flag is cleared and the error is shown.
 */
using System.Collections.Generic;
using ElviTix.Sociaty;
using UModule.Net;

public class SCRaiseBeastHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCRaiseBeast; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCRaiseBeast packet = data.p as com.elvitix.mo.message.SCRaiseBeast;
        if (packet.err_code == 0)
        {
            List<TaskReward> result = new List<TaskReward>();
            // The rewards are granted even when no beast is stored; the filled list is kept only
            // if a beast exists.
            TaskManager.PutReward(packet.rewards, false, result, "饲喂机关兽");

            SociatyMachineBeast beast = SociatyManager.instance.player_sociaty_member.guild_beast;
            if (beast != null)
            {
                beast.cur_beast_raise_reward_list = result;
                beast.need_raise_again = false;

                beast.update_cb(DataChangeType.donate, null);
            }

        }
        else
        {
            MachineBeastWindow bw = WindowManager.Instance.findWindow("MachineBeastWindow") as MachineBeastWindow;
            if(null != bw)
            {
                bw.is_feed_request = false;
            }

            MsgCenter.ShowMessage(packet.err_code);
        }
    }
}
