/*
 * Handles the coop-box sync reply. On success it stores the box data. If the box's table row
 * exists and the remaining bonus time is below its max count, it first checks that the player is
 * in a suitable guild. It then opens CoopBoxWindow and gives it the box id. Each failed guild
 * check shows a message and returns early, which also skips the listener notification at the end.
 * JoinSocietyNotice is the callback for the no-guild prompt.
 */
using UModule.Net;
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using ElviTix.Sociaty;

public class SCCoopBoxSyncRetHandler : IPacketHandler
{
    public SCCoopBoxSyncRetHandler()
    {

    }

    public int GetOpcode()
    {
        return 12112;
    }

    public void Handle(Packet root)
    {
        SCCoopBoxSyncRet ret = root.mRoot as SCCoopBoxSyncRet;
        if (ret.mErrorCode == 0)
        {
            // The box is stored before any guild check, so it is kept even when the window is
            // never opened.
            DataManager.instance.mCoopBoxData.AddCoopBoxItem(ret);

            CoopBoxTable table = TableManager.GetInstance().GetData<CoopBoxTable>(ret.bonusId);

            if (table != null && ret.mRemainBonusTime < table.mMaxCount && ret.mRemainBonusTime < table.mMaxCount)
            {
                SociatyManager mSoMgr = SociatyManager.instance;

                // Having no guild, or a zero host society id, prompts the player to join one. The
                // prompt's result is passed to JoinSocietyNotice.
                if (mSoMgr.mMySociety == null || mSoMgr.mMemberInfo.mHostSocietyId == 0)
                {
                    MsgCenter.ShowMessage(1021, new MsgCenter.MsgResult(JoinSocietyNotice), new string[0]);
                    return;
                }

                if (mSoMgr.mMySociety.mGangType == 1)
                {
                    MsgCenter.ShowMessageIgnoreSame(148, new string[0]);
                    return;
                }

                // A guild whose member array holds a single entry also refreshes the member list
                // and syncs the four guild attributes before returning.
                if (mSoMgr.mMySociety.mMembers.Length == 1)
                {
                    MsgCenter.ShowMessageIgnoreSame(143, new string[0]);
                    mSoMgr.mMySociety.GetMembers();
                    HeroToolkit.SyncPlayerAtt(null,
                        new PlayerAttType[]
                        {
                            PlayerAttType.player_gang_id,
                            PlayerAttType.player_gang_title,
                            PlayerAttType.player_gang_contribution,
                            PlayerAttType.player_gang_feats
                        });
                    return;
                }
            }

            WindowManager.mWinMgr.showWindow("CoopBoxWindow", true, "CT");
            CoopBoxWindow boxWindow = WindowManager.mWinMgr.findWindow("CoopBoxWindow") as CoopBoxWindow;
            if (boxWindow != null)
            {
                boxWindow.dataId = ret.bonusId;
            }
        }
        else
        {
            LogManager.GetInstance().LogError("同步公会宝箱信息失败：" + ret.mErrorCode);
            MsgCenter.ShowMessageIgnoreSame(ret.mErrorCode, new string[0]);
        }
        MainToolkit.instance.OnRecievedNetMsg(MessageID.SCCoopBoxSyncRet, ret.mErrorCode, ret);
    }

    /// <summary>
    /// Redirects forward to the SociatyJoin window when the prompt result is 1 or 3, and returns
    /// true for every result.
    /// </summary>
    public bool JoinSocietyNotice(int msgOwner)
    {
        if (msgOwner == 3 || msgOwner == 1)
        {
            WindowActor.instance.RedirectToWindow("SociatyJoin", WindowActor.JumpType.forward);
        }
        return true;
    }
}
