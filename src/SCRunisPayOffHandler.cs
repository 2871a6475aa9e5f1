/*
 * Settles a ruins battle round. On success, a win grants the rewards, sorts them with
 * RuinsRewardSort and stores them on the RuinsData for packet.type; the win callback runs only
 * when this player is the leader. Then isOver chooses between closing the run and requesting the
 * battle result. On failure the error is shown, the fail callback runs if set, the scene's grave
 * boss flag is cleared, and a result is requested if the battle window is open.
 */
using System;
using System.Collections.Generic;
using ElviTix.Sociaty;
using UModule.Net;

/// <summary>
/// 遗迹战场回合
/// </summary>
public class SCRunisPayOffHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCRunisPayOff; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCRunisPayOff packet = data.p as com.elvitix.mo.message.SCRunisPayOff;
        if (packet.err_code == 0)
        {
            RuinsData data_ = null;
            if (DataManager.Instance.mRuinsDic.ContainsKey(packet.type))
            {
                data_ = DataManager.Instance.mRuinsDic[packet.type];
            }
            if (packet.win)
            {
                // PutReward fills result with the granted rewards, and the list is sorted before
                // it is stored.
                List<TaskReward> result = new List<TaskReward>();
                TaskManager.PutReward(packet.rewards, false, result, "遗迹战场结算奖励");
                result.Sort(new RuinsData.RuinsRewardSort());
                if (data_ != null)
                {
                    data_.mWinRewardList = result;
                    if (data_.mLeaderPlayerId == PlayerManager.GetInstance().playerid && data_.OnWinCallback != null)
                    {
                        data_.OnWinCallback();
                    }
                }
            }

            if(packet.isOver == 1)
            {
                //是否遗迹最后一层
                MsgCenter.MsgDialog messageInstance = MsgCenter.instance.curMsgDialog;
                if (messageInstance != null)
                {
                    // An open dialog is submitted with result 0 before message 144 is shown with
                    // RuinsActivity.onConfirm as its handler.
                    MsgCenter.Submit(messageInstance.id, 0);
                }

                // While loading, none of the closing steps run, including the pause and message
                // 144.
                if (GGameLogic.eGameState != GGameLogic.GameState.Loading)
                {
                    BattleWindow bw = WindowManager.Instance.findWindow("BattleWindow") as BattleWindow;
                    if (null != bw)
                    {
                        bw.b_end_continue = true;
                    }

                    ChooseHeroWindow cw = WindowManager.Instance.findWindow("ChooseHeroWindow") as ChooseHeroWindow;
                    if (null != cw)
                    {
                        cw.isFinish = true;
                    }

                    GRoot.instance.pause();
                    MsgCenter.ShowMessage(144,new MsgCenter.MsgResult(RuinsActivity.onConfirm));
                }
            }
            else
            {
                // The battle result is requested only when a battle window is found.
                if(WindowManager.Instance.findWindow("BattleWindow"))
                {
                    GGameLogic.reqBattleResult();
                }
            }
        }
        else
        {
            MsgCenter.ShowMessage(packet.err_code);
            if (DataManager.Instance.mRuinsDic.ContainsKey(packet.type) &&
                    DataManager.Instance.mRuinsDic[packet.type].OnFailCallback != null)
            {
                DataManager.Instance.mRuinsDic[packet.type].OnFailCallback();
            }

            DataManager.Instance.mSceneData.isSelectGraveBoss = false;
            if (WindowManager.Instance.findWindow("BattleWindow"))
            {
                GGameLogic.reqBattleResult();
            }
        }
    }
}
