/*
 * Handles the draw attribute sync reply. On a zero code it passes the first countNum draw
 * attribute entries to DrawDatas one at a time. Listeners are notified whatever the code.
 */
using UModule.Net;
using com.elvitix.mo.message;

public class SCSyncAttDrawRetHandler : IPacketHandler
{
    public SCSyncAttDrawRetHandler()
    {

    }

    public int GetOpcode()
    {
        return 10504;
    }

    public void Handle(Packet root)
    {
        SCSyncAttDrawRet ret = root.mRoot as SCSyncAttDrawRet;
        if (ret.code == 0)
        {
            for (int i = 0; i < ret.countNum; i++)
            {
                DrawDatas.instance.UpdateDrawData(ret.GetDrawAttArray(i));
            }
        }
        MainToolkit.instance.OnRecievedNetMsg(MessageID.SCSyncAttDrawRet, ret.code, ret);
    }
}
