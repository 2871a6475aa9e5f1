using ElviTix.Sociaty;
using UModule.Net;

/// <summary>
/// 获取工会消息记录
/// </summary>
public class SCGetGangNewsHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCGetGangNews; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCGetGangNews packet = data.p as com.elvitix.mo.message.SCGetGangNews;
        if (packet != null && ElviTix.Sociaty.SociatyManager.instance != null)
        {
            // The second argument is false here, the same as for pushed news.
            SociatyManager.instance.HandleNews(packet.news, false);
            // This reports under the SCGetGangNews id, so listeners waiting on that id are the
            // ones that react.
            MainToolkit.s_instance.OnRecievedNetMsg(com.elvitix.mo.message.MessageID.SCGetGangNews, packet.err_code, packet);
        }
    }
}
