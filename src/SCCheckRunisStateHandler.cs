/*
 * Appends the ruins battle records the server sends to the RuinsData kept in DataManager for the
 * packet's type, in order. Packets for a type with no entry, or a null entry, are dropped.
 */
using UModule.Net;
using ElviTix.Sociaty;

/// <summary>
/// 同步遗迹战场状态
/// </summary>
public class SCCheckRunisStateHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCCheckRunisState; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCCheckRunisState packet = data.p as com.elvitix.mo.message.SCCheckRunisState;
        if (DataManager.Instance.mRuinsDic.ContainsKey(packet.type))
        {
            RuinsData data_ = DataManager.Instance.mRuinsDic[packet.type];
            if (data_ != null)
            {
                // Only the first record_count entries of record are read, so record_count must not
                // exceed the list's length.
                for (int i = 0; i < packet.record_count; ++i)
                {
                    data_.AddRuinsRecord(packet.record[i]);
                }
            }
        }
    }
}
