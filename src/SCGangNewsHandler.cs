/*
 * Passes the pushed guild news list to SociatyManager.HandleNews with false as its flag. There is
 * no error handling or MainToolkit notification, and a null packet or manager is ignored.
 */
using ElviTix.Sociaty;
using UModule.Net;

/// <summary>
/// 同步工会消息记录
/// </summary>
public class SCGangNewsHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCGangNews; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCGangNews packet = data.p as com.elvitix.mo.message.SCGangNews;
        if (packet != null && ElviTix.Sociaty.SociatyManager.instance != null)
        {
            SociatyManager.instance.HandleNews(packet.news, false);
        }
    }
}
