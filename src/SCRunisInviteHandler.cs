/*
 * Handles the ruins invite reply. The RuinsData for packet.type is looked up first, so an unknown
 * type leaves it null. On success message 133 is shown, and if the data exists, its member ids are
 * replaced by id_list and listeners are notified with code 4. On failure the error is shown.
 */
using System.Collections.Generic;
using ElviTix.Sociaty;
using UModule.Net;

/// <summary>
/// 邀请遗迹战场
/// </summary>
public class SCRunisInviteHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCRunisInvite; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCRunisInvite packet = data.p as com.elvitix.mo.message.SCRunisInvite;
        RuinsData data_ = null;
        if (DataManager.Instance.mRuinsDic.ContainsKey(packet.type))
        {
            data_ = DataManager.Instance.mRuinsDic[packet.type];
        }
        if (packet.err_code == 0)
        {
            MsgCenter.ShowMessage(133);
            if (data_ != null)
            {
                data_.mMembersIdList.Clear();
                data_.mMembersIdList.AddRange(packet.id_list);
                data_.notify(4, null);
            }
        }
        else
        {
            MsgCenter.ShowMessage(packet.err_code);
        }
    }
}
