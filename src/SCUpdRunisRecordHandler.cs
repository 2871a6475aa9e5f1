/*
 * Appends the single record pushed by the server to the RuinsData of packet.type through
 * AddRuinsRecord. Unknown types and null entries are ignored, and there is no error check or
 * notification.
 */
using UModule.Net;
using ElviTix.Sociaty;

/// <summary>
/// 同步遗迹战场记录
/// </summary>
public class SCUpdRunisRecordHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCUpdRunisRecord; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCUpdRunisRecord packet = data.p as com.elvitix.mo.message.SCUpdRunisRecord;
        if (DataManager.Instance.mRuinsDic.ContainsKey(packet.type))
        {
            RuinsData data_ = DataManager.Instance.mRuinsDic[packet.type];
            if (data_ != null)
            {
                data_.AddRuinsRecord(packet.record);
            }
        }
    }
}
