/*
 * Handles the reply to starting a single dispatch mission. On success it stores the mission info
 * and marks its actors as dispatched. It then passes ret.count to UpdateDispatchComplete and
 * refreshes the dispatch window. A nonzero op is logged and shown as a fixed message, and
 * listeners are notified in both cases.
 */
using UModule.Net;
using com.elvitix.mo.message;

public class SCDispatchTaskStartHandler : IPacketHandler
{

    public SCDispatchTaskStartHandler()
    {

    }

    public int GetOpcode()
    {
        return 11402;
    }

    public void Handle(Packet root)
    {
        SCDispatchTaskStart ret = root.mRoot as SCDispatchTaskStart;
        if (ret.op == 0)
        {
            DispatchMissionInfo dispatchInfo = ret.data;
            int[] roles = null;
            int i;
            ActorData actor;
            ActorData dispatch;
            if (null != DispatchManager.dispatchManager)
            {
                DispatchManager.dispatchManager.UpdateDispatchInfo(dispatchInfo);
                // Actor ids come from the mission's comma-separated roleProto, and each one is
                // passed through UpdateDispatchHero.
                roles = MainToolkit.StringToIntArray(dispatchInfo.roleProto, ',');
                if (roles.Length > 0)
                {
                    for (i = 0; i < roles.Length; i++)
                    {
                        actor = HeroManager.GetInstance().GetUnlockedActor(roles[i]);
                        dispatch = HeroManager.GetInstance().UpdateDispatchHero(actor);
                        // Unlike the sync and reset handlers, this stores the id of the actor that
                        // UpdateDispatchHero returned, and only when that actor is non-null.
                        if (!UIStat.HasAnyFlags(2ul) && dispatch != null)
                            UIStat.instance.SetValue("DispatchHero", dispatch.actorID.ToString());                    
                    }
                }
            }
            if (null != DispatchManager.dispatchManager)
                DispatchManager.dispatchManager.UpdateDispatchComplete(ret.count);
            DispatchWindow window = WindowManager.mWinMgr.findWindow("UI_Dispatch") as DispatchWindow;
            if (null != window)
            {
                window.InitAllValue();
            }
        }
        else
        {
            LogManager.GetInstance().LogError("新加派遣任务错误：" + ret.op);
            MsgCenter.ShowMessageIgnoreSame(5002, new string[0]);
        }
        MainToolkit.instance.OnRecievedNetMsg(MessageID.SCDispatchTaskStart, ret.op, ret);
    }
}
