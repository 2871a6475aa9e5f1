/*
 * Handles the dispatch sync reply. On success it rebuilds the mission list and marks each listed
 * actor as dispatched through HeroManager. It then passes Operate and timeout to HandleMyDispatch
 * and refreshes an open dispatch window. A nonzero Operate is logged and shown as a fixed message,
 * and listeners are notified either way.
 */
using UModule.Net;
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using Apprentice;

public class SCDispatchSyncHandler : IPacketHandler
{

    public SCDispatchSyncHandler()
    {

    }

    public int GetOpcode()
    {
        return 11406;
    }

    public void Handle(Packet root)
    {
        SCDispatchSync ret = root.mRoot as SCDispatchSync;
        if (ret.Operate == 0)
        {
            int[] roles = null;
            // The list is cleared first so that it holds only this reply's missions.
            DispatchManager.GetInstance().missionList.Clear();
            foreach (DispatchMissionInfo info in ret.dataList)
            {
                if (null != DispatchManager.dispatchManager)
                {
                    DispatchManager.GetInstance().missionList.Add(info);
                    // roleProto holds actor ids separated by commas, and each id is looked up and
                    // passed to UpdateDispatchHero.
                    roles = MainToolkit.StringToIntArray(info.roleProto, ',');
                    if (roles.Length > 0)
                    {
                        for (int i = 0; i < roles.Length; i++)
                        {
                            ActorData old = HeroManager.GetInstance().GetUnlockedActor(roles[i]);
                            ActorData dispatch = HeroManager.GetInstance().UpdateDispatchHero(old);
                            // While UIStat flag 2 is not set, each non-null actor overwrites
                            // DispatchHero. The last actor of the last mission is the one that
                            // remains.
                            if (!UIStat.HasAnyFlags(2ul) && old != null)
                                UIStat.instance.SetValue("DispatchHero", old.actorID.ToString());
                        }
                    }
                }
            }
            if (null != DispatchManager.dispatchManager)
            {
                DispatchManager.GetInstance().HandleMyDispatch(ret.Operate, ret.timeout);                
            }
            DispatchWindow window = WindowManager.mWinMgr.findWindow("UI_Dispatch") as DispatchWindow;
            if (null != window)
            {
                window.InitAllValue();
            }
        }
        else
        {
            LogManager.GetInstance().LogError("同步派遣任务错误:" + ret.Operate);
            MsgCenter.ShowMessageIgnoreSame(5002, new string[0]);
        }
        MainToolkit.instance.OnRecievedNetMsg(MessageID.SCDispatchSync, ret.Operate, ret);
    }
}
