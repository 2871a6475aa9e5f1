/*
 * Handles the dispatch reset reply. On success with a positive count, it rebuilds the mission list
 * and marks each listed actor as dispatched, as the sync handler does. HandleMyDispatch runs only
 * when isChange is set. An open dispatch window is refreshed on any success. A nonzero Operate is
 * logged and shown as a fixed message, and listeners are always notified.
 */
using UModule.Net;
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using Apprentice;

public class SCResetDispatchHandler : IPacketHandler
{
    public SCResetDispatchHandler()
    {

    }

    public int GetOpcode()
    {
        return 30032;
    }

    public void Handle(Packet root)
    {
        SCResetDispatch ret = root.mRoot as SCResetDispatch;
        if (ret.Operate == 0)
        {
            // With a count of 0 or less, the existing mission list is kept untouched, even if
            // dataList has entries.
            if (ret.count > 0)
            {
                int[] roles = null;
                DispatchManager.GetInstance().missionList.Clear();
                foreach (DispatchMissionInfo info in ret.dataList)
                {
                    if (null != DispatchManager.dispatchManager)
                    {
                        DispatchManager.GetInstance().missionList.Add(info);
                        roles = MainToolkit.StringToIntArray(info.roleProto, ',');
                        if (roles.Length > 0)
                        {
                            for (int i = 0; i < roles.Length; i++)
                            {
                                ActorData old = HeroManager.GetInstance().GetUnlockedActor(roles[i]);
                                ActorData dispatch = HeroManager.GetInstance().UpdateDispatchHero(old);
                                // While UIStat flag 2 is not set, each non-null actor overwrites
                                // DispatchHero, so the last actor of the last mission remains.
                                if (!UIStat.HasAnyFlags(2ul) && old != null)
                                    UIStat.instance.SetValue("DispatchHero", old.actorID.ToString());
                            }
                        }
                    }
                }
            }

            if (null != DispatchManager.dispatchManager && ret.isChange)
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
            LogManager.GetInstance().LogError("重置派遣任务错误:" + ret.Operate);
            MsgCenter.ShowMessageIgnoreSame(5002, new string[0]);
        }
        MainToolkit.instance.OnRecievedNetMsg(MessageID.SCResetDispatch, ret.Operate, ret);
    }
}
