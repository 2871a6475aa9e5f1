/*
 * Handles the reply to a biography step purchase. On a zero error code it grants any attached
 * reward; otherwise it logs and shows the error code. In both cases the reply is forwarded to
 * MainToolkit listeners.
 */
using UModule.Net;
using com.elvitix.mo.message;

public class SCBiographyBuyRetHandler : IPacketHandler
{
    public SCBiographyBuyRetHandler()
    {

    }

    public int GetOpcode()
    {
        return 10146;
    }

    public void Handle(Packet root)
    {
        SCBiographyBuyRet ret = root.mRoot as SCBiographyBuyRet;
        if (ret.mErrorCode == 0)
        {
            if (ret.isReward)
            {
                TaskManager.PutReward(ret.Reward, false, null, "人物传记购买步数");
            }
        }
        else
        {
            LogManager.GetInstance().LogError("购买人物传记步数失败：" + ret.mErrorCode);
            MsgCenter.ShowMessageIgnoreSame(ret.mErrorCode, new string[0]);
        }

        MainToolkit.instance.OnRecievedNetMsg(MessageID.SCBiographyBuyRet, ret.mErrorCode, ret);
    }
}
