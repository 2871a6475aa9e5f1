/*
 * Handles the lineup save reply. Success notifies listeners of the player attribute tied to the
 * lineup type and rechecks the maximum fight value against the lineup type stored in UIStat.
 * Failure logs the error, resyncs that attribute and shows the error. The result always reaches
 * MainToolkit.
 */
using UModule.Net;
using com.elvitix.mo.message;

public class SCSetLineUpRetHandlers : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCSetLineup;
    }

    public void Handle(Packet pkt)
    {
        SCSetLineup msg = pkt.msg as SCSetLineup;

        if (msg.result == 0)
        {
        	//布阵类型对应的属性变化类型更新
			PlayerManager.GetInstance().NotifyValueChanged((int)LineupoAttType((LineupType)msg.type));

            // The UIStat value under ChooseHeroWindow.lineupTypeKey is read as an int and checked
            // together with the reply's lineup type.
            int nType = UIStat.instance.GetValue<int>(ChooseHeroWindow.lineupTypeKey);
            HeroToolkit.CheckFightMax((LineupType)msg.type, nType);
        }
        else
        {
            LogManager.GetInstance().LogError("SCSetLineUpRetHandlers Error: "+msg.result,LogManager.ModuleFilter.Default,null);

			HeroToolkit.SyncPlayerAtt(null, LineupoAttType((LineupType)msg.type));
			MsgCenter.ShowMessage(msg.result);
        }
        MainToolkit.instance.OnRecievedNetMsg(MessageID.SCSetLineup, msg.result, msg);
    }

	/// <summary>
	/// Copy, arena and gods-wars defence lineups map to their own attribute type; any other lineup
	/// type yields player_none.
	/// </summary>
	private static PlayerAttType LineupoAttType (LineupType type)
	{
		switch (type)
		{
			case LineupType.LINEUP_COPY:
				return PlayerAttType.player_lineup_copy;
			case LineupType.LINEUP_ARENA:
				return PlayerAttType.player_lineup_arena;
			case LineupType.LINEUP_GODSWARS_DEFEND:
				return PlayerAttType.player_lineup_godswars;
		default:
				return PlayerAttType.player_none;
		}
	}
}
