/*
 * Forwards the in-draw-card reply straight to MainToolkit listeners with its code, and does no
 * handling of its own.
 */
using UModule.Net;
using com.elvitix.mo.message;

public class SCInDrawCardRetHandler : IPacketHandler
{
    public SCInDrawCardRetHandler()
    {
    }

    public int GetOpcode()
    {
        return 10506;
    }

    public void Handle(Packet root)
    {
        SCInDrawCardRet ret = root.mRoot as SCInDrawCardRet;
        MainToolkit.instance.OnRecievedNetMsg(MessageID.SCInDrawCardRet, ret.code, ret);
    }
}
