/*
 * Handles the server's answer to starting a ruins stage, using the RuinsData stored under
 * DataManager.RUINS. On success with the ruins window open, the window's current stage and the
 * start time are recorded, the battle globals are set for a ruins fight, and the hero selection
 * window opens. Without that window, inside a ruins battle, only the start time is refreshed and
 * the battle moves to Spawn. Errors go to the refresh callbacks when one is set; otherwise they
 * are shown.
 */
using ElviTix.Sociaty;
using UModule.Net;
using com.elvitix.mo.message;

/// <summary>
/// 同步遗迹战场关卡状态
/// </summary>
public class SCLockCopyHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCLockCopy; }

    public void Handle(Packet data)
    {
        // Without a ruins entry the packet is ignored entirely, and not even an error is shown.
        if (!DataManager.Instance.mRuinsDic.ContainsKey(DataManager.RUINS))
            return;

        com.elvitix.mo.message.SCLockCopy packet = data.p as com.elvitix.mo.message.SCLockCopy;
        RuinsData data_ = DataManager.Instance.mRuinsDic[DataManager.RUINS];
        if (packet.err_code == 0)
        {
            RuinsActivity activity = WindowManager.Instance.findWindow("RuinsActivity") as RuinsActivity;
            if (null != activity)
            {
                if (data_ != null)
                {                  
                    data_.mRuinsLeve = activity.curStage.type;
                    data_.mCurStageStartTime = packet.start_time;
                    // This marks the fight as a ruins one; the else branch below checks the same
                    // value to tell a running ruins battle apart from others.
                    GGameLogic.beat_mosterid = (int)BeatMosterMode.RUINS_MOSTER;
                    // The lineup and the battle read the ruins' fight as an instance of entrance
                    // 196609 in the area's copy; the ruins window (back from the fight) and the
                    // lineup's close reset both.
                    GGameLogic.currentSubGameType = (int)GameType.GAME_TYPE_INSTANCE;
                    GGameLogic.fightType = 196609;
                    DataManager.Instance.userInfo.fightFB = (MyInt)activity.curStage.id;
                    DataManager.Instance.mRuinsType.mType = (MyInt)activity.curStage.type;
                    WindowActor.s_stack.JumpToWindow("ChooseHeroWindow", WindowActor.JumpType.forward);

                    LogManager.GetInstance().LogMessage("昆仑界本次战斗开始的时间【1】:" + JDateTime.MillisecondsToLocalTime(data_.mCurStageStartTime) + ";战斗超时时间:" + data_.mCurStageDuration + ";客户端当前的时间" + MoDateUtil.JudgementTime);
                }
            }
            else
            {
                if (BattleSceneManager.GetInstance() != null && GGameLogic.beat_mosterid == (int)BeatMosterMode.RUINS_MOSTER && data_ != null)
                {
                    data_.mCurStageStartTime = packet.start_time;

                    BattleSceneManager.GetInstance()._battle_state_prop = BattleState.Spawn;
                    LogManager.GetInstance().LogMessage("昆仑界本次战斗开始的时间【2】:" + JDateTime.MillisecondsToLocalTime(data_.mCurStageStartTime) + ";战斗超时时间:" + data_.mCurStageDuration + ";客户端当前的时间" + MoDateUtil.JudgementTime);
                }
            }
        }
        else if (packet.err_code == 5807 && data_.OnRefreshCallback != null)
        {
            // Error 5807 with a refresh callback runs that callback instead of a message. Without
            // a callback, it falls through to the last branch and is shown.
            data_.OnRefreshCallback();
		}
		else
		{
			// With a refresh callback set, every other error code goes to curStageState instead of
			// a message.
			if (data_.OnRefreshCallback != null) 
			{
				data_.curStageState(packet.err_code);
			}
			else
			{
        		MsgCenter.ShowMessage(packet.err_code);
			}
        }
    }

}
