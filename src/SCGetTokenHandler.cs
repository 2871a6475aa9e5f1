using UModule.Net;
using com.elvitix.mo.message;

/// <summary>
/// A socket token reply (asked by NetworkManager.TryConnectToSocketServer or by the arena): opens
/// the socket link of the reply's type at the reply's address ("ip:port", or "host:port" when only
/// a host name is given), or hands the token to the arena, which knows its room's address.
/// </summary>
public class SCGetTokenHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCGetToken;
    }

    public void Handle(Packet packet)
    {
        SCGetToken msg = packet.msg as SCGetToken;
        if (msg.RetCode != 0)
        {
            MsgCenter.ShowMessage(msg.RetCode);
            return;
        }
        int serverType = NetworkManager.GetServerType(msg.ServerType);
        string address = string.IsNullOrEmpty(msg.Address) ? msg.Hostname : msg.Address;
        if (serverType == (int)NetworkManager.ServerType.PVP && string.IsNullOrEmpty(address))
        {
            ArenaProcessManager.instance.ConnectToArenaServerByToken(msg.Token);
            return;
        }
        int port = 0;
        int colon = address.LastIndexOf(':');
        if (colon > 0)
        {
            int.TryParse(address.Substring(colon + 1), out port);
            address = address.Substring(0, colon);
        }
        if (string.IsNullOrEmpty(msg.Address))
        {
            NetworkManager.Instance.ConnectToSocketServer(serverType, msg.Token, null, address, port);
        }
        else
        {
            NetworkManager.Instance.ConnectToSocketServer(serverType, msg.Token, address, null, port);
        }
    }
}
