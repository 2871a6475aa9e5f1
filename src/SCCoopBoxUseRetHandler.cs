/*
 * Handles the coop-box use reply. On success it grants any reward through TaskManager.PutReward,
 * with its second argument true, and then calls WindowActor.JumpToWindow with the forback type. On
 * failure it logs and shows the code. A null reply returns before listeners are notified.
 */
using UModule.Net;
using com.elvitix.mo.message;

public class SCCoopBoxUseRetHandler : IPacketHandler
{
    public SCCoopBoxUseRetHandler()
    {

    }

    public int GetOpcode()
    {
        return 12119;
    }

    public void Handle(Packet root)
    {
        SCCoopBoxUseRet ret = root.mRoot as SCCoopBoxUseRet;
        if (ret == null)
        {
            return;
        }

        if (ret.mErrorCode == 0)
        {
            if (ret.isReward)
            {
                TaskManager.PutReward(ret.Reward, true, null, "公会宝箱使用");
            }
            WindowActor.instance.JumpToWindow(null, WindowActor.JumpType.forback);
        }
        else
        {
            LogManager.GetInstance().LogError("使用公会宝箱失败：" + ret.mErrorCode);
            MsgCenter.ShowMessageIgnoreSame(ret.mErrorCode, new string[0]);
        }
        MainToolkit.instance.OnRecievedNetMsg(MessageID.SCCoopBoxUseRet, ret.mErrorCode, ret);
    }
}
