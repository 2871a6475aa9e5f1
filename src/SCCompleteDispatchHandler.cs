/*
 * Rebuilds the client's dispatch mission list from a completed-dispatch reply and refreshes the
 * dispatch window if it is open. A nonzero Operate value is logged and shown as a fixed message
 * instead. Listeners receive the reply either way.
 */
using UModule.Net;
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using Apprentice;

public class SCCompleteDispatchHandler : IPacketHandler
{
    public SCCompleteDispatchHandler()
    {

    }

    public int GetOpcode()
    {
        return 30034;
    }

    public void Handle(Packet root)
    {
        SCCompleteDispatch ret = root.mRoot as SCCompleteDispatch;
        if (ret.Operate == 0)
        {
            // The list is cleared before any entries are added, so a reply with an empty dataList
            // leaves it empty.
            DispatchManager.GetInstance().missionList.Clear();
            foreach (DispatchMissionInfo info in ret.dataList)
            {
                if (null != DispatchManager.dispatchManager)
                {
                    DispatchManager.GetInstance().missionList.Add(info);
                }
            }
            DispatchWindow window = WindowManager.mWinMgr.findWindow("UI_Dispatch") as DispatchWindow;
            if (null != window)
            {
                window.InitAllValue();
            }
        }
        else
        {
            LogManager.GetInstance().LogError("完成派遣任务错误:" + ret.Operate);
            MsgCenter.ShowMessageIgnoreSame(5002, new string[0]);
        }
        MainToolkit.instance.OnRecievedNetMsg(MessageID.SCCompleteDispatch, ret.Operate, ret);
    }
}
