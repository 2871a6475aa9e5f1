/*
 * Applies the result of a biography operation to client state. On success it looks up the
 * biography by id, clears the shared reward list and branches on the Operate command. RESET, FIRST
 * and ALLDONE set flags, MOVE and JUMPTO advance the task line, and SITOVER unlocks points. For
 * every command, any reward and counter data in the reply are then applied. Three error codes also
 * trigger a full biography sync request. Listeners are notified at the end, except when the
 * biography id is not found.
 */
using UModule.Net;
using com.elvitix.mo.message;
using ElviTix.TableUtility;

public class SCOperateBiographyRetHandler : IPacketHandler
{
    public SCOperateBiographyRetHandler()
    {

    }

    public int GetOpcode()
    {
        return 10144;
    }

    public void Handle(Packet root)
    {
        SCOperateBiographyRet ret = root.mRoot as SCOperateBiographyRet;
        if (ret.mErrorCode == 0)
        {            
            long id = ret.PlayerBiographyId;
            BiographyData.Biography mBiographyData = DataManager.instance.mBiographyData.getById(id);
            // An unknown biography id returns at once, which skips rewards and the listener
            // notification.
            if (mBiographyData == null) return;
            BiographyWindow windowControl = WindowManager.mWinMgr.findWindow("BiographyWindow") as BiographyWindow;
            BiographyMainWindow _windowControl = WindowManager.mWinMgr.findWindow("BiographyMainWindow") as BiographyMainWindow;
            // The list is cleared on every success, so only the MOVE and JUMPTO branches can leave
            // rewards in it.
            BiographyManager.mRewards.Clear();
            if ((BiographyCommand)ret.Operate == BiographyCommand.DEBLOCKING)
            {
            }
            else  if ((BiographyCommand)ret.Operate == BiographyCommand.RESET)
            {
                mBiographyData.isReset = true;
            }
            else if ((BiographyCommand)ret.Operate == BiographyCommand.FIRST)
            {
                mBiographyData.isFirst = true;
                // FIRST and ALLDONE refresh the main window's details only while its content
                // object is active.
                if (_windowControl != null && _windowControl.mContent.gameObject.activeSelf == true)
                {
                    _windowControl.ShowBiographyDetails();
                }
            }
            else if ((BiographyCommand)ret.Operate == BiographyCommand.ALLDONE)
            {
                mBiographyData.isAllDone = true;
                if (_windowControl != null && _windowControl.mContent.gameObject.activeSelf == true)
                {
                    _windowControl.ShowBiographyDetails();
                }
            }
            else if ((BiographyCommand)ret.Operate == BiographyCommand.MOVE)
            {               
                // MOVE shifts the task line. The current id becomes the last id, and the next id
                // becomes current on both the biography record and the manager. The move also
                // reduces the remaining biography count by one.
                BiographyManager.GetInstance().mLastTaskLineId = BiographyManager.GetInstance().mCurTaskLineId;
                mBiographyData.mCurTaskLineId = BiographyManager.GetInstance().mNextTaskLineId;
                PlayerManager.GetInstance().mLeftBiographyCount -= 1;
                BiographyManager.GetInstance().mCurTaskLineId = BiographyManager.GetInstance().mNextTaskLineId;
                // The table row for the new current line decides the task-type handling below.
                BiographyDetails mDetail = TableManager.GetInstance().GetData<BiographyDetails>(mBiographyData.mCurTaskLineId);
                // Task types 7 and 8 unlock points and reveal the next ones. They skip the
                // reward capture and the protagonist move below; the shared reward grant after
                // the branch still runs.
                if (mDetail.mTaskType == 7)
                {
                    if (ret.hasValue)
                    {
                        BiographyManager.GetInstance().mNeedJump = true;
                        // When a value is present, it sets mNeedJump and becomes the biography's
                        // end time.
                        mBiographyData.mEndTime = ret.Value;
                    }
                    BiographyManager.GetInstance().UnLockThePoints(mBiographyData.mTaskLid, false, false);
                    BiographyManager.GetInstance().UnLockPreEndPoints(mBiographyData.mTaskLid);
                    BiographyManager.GetInstance().ShowNextPoints(mBiographyData.mTaskLid, true, true);
                }
                else if (mDetail.mTaskType == 8)
                {
                    if (ret.hasValue)
                    {
                        BiographyManager.GetInstance().mNeedJump = true;
                        mBiographyData.mEndTime = ret.Value;
                    }
                    BiographyManager.GetInstance().UnLockThePoints(mBiographyData.mTaskLid, false, false);
                    BiographyManager.GetInstance().UnLockPreEndPoints(mBiographyData.mTaskLid);
                    BiographyManager.GetInstance().ShowNextPoints(mBiographyData.mTaskLid, true, true);
                }
                else if (mDetail.mTaskType == 17)
                {
                    if (ret.hasValue)
                    {
                        // Type 17 stores the reply value as the office id, narrowed to int.
                        mBiographyData.mOfficeId = (int)ret.Value;
                    }
                }
                // Types 4 and 5 keep the reward entries in BiographyManager.mRewards. The grant
                // itself happens after the branch.
                if (mDetail.mTaskType == 4 || mDetail.mTaskType == 5)
                {
                    if (ret.isReward)
                    {
                        BiographyManager.mRewards = TaskReward.GetRewards(ret.Reward);
                    }
                }
                if (mDetail.mTaskType != 7 && mDetail.mTaskType != 8)
                {
                    // All other types unlock points on the manager's current biography and move
                    // the protagonist in BiographyWindow.
                    BiographyManager.GetInstance().UnLockThePoints(BiographyManager.GetInstance().mCurBiography.mTaskLid, false, false);
                    windowControl.MoveProtagonist();
                }
            }
            else if ((BiographyCommand)ret.Operate == BiographyCommand.JUMPTO)
            {              
                // JUMPTO advances the line like MOVE, but it leaves the remaining count unchanged
                // and never moves the protagonist.
                BiographyManager.GetInstance().mLastTaskLineId = BiographyManager.GetInstance().mCurTaskLineId;
                mBiographyData.mCurTaskLineId = BiographyManager.GetInstance().mNextTaskLineId;
                BiographyManager.GetInstance().mCurTaskLineId = BiographyManager.GetInstance().mNextTaskLineId;
                BiographyDetails mDetail = TableManager.GetInstance().GetData<BiographyDetails>(mBiographyData.mCurTaskLineId);
                
                if (mDetail.mTaskType == 4 || mDetail.mTaskType == 5)
                {
                    if (ret.isReward)
                    {
                        BiographyManager.mRewards = TaskReward.GetRewards(ret.Reward);
                    }
                }
                else if (mDetail.mTaskType == 17)
                {
                    if (ret.hasValue)
                    {
                        mBiographyData.mOfficeId = (int)ret.Value;
                    }
                }
                // Both unlock calls use the manager's current biography rather than the record
                // looked up by id. Current points are unlocked before the general unlock.
                BiographyManager.GetInstance().UnLockCurPoints(BiographyManager.GetInstance().mCurBiography.mTaskLid, true, false);
                BiographyManager.GetInstance().UnLockThePoints(BiographyManager.GetInstance().mCurBiography.mTaskLid, true, false);
            }
            else if ((BiographyCommand)ret.Operate == BiographyCommand.SITOVER)
            {
                // SITOVER unlocks points. If BiographyWindow is open, the window sets the current
                // item with DisTween; otherwise DisTween is recorded in the manager's state.
                BiographyManager.GetInstance().UnLockThePoints(BiographyManager.GetInstance().mCurBiography.mTaskLid, true, false);
                if (windowControl)
                {
                    // mIsInWindow records which of the two paths ran.
                    BiographyManager.GetInstance().mIsInWindow = true;
                    windowControl.SetBiographyItem(BiographyManager.GetInstance().mCurTaskLineId, false, BiographyManager.State.DisTween);
                }
                else
                {
                    BiographyManager.GetInstance().mIsInWindow = false;
                    BiographyManager.GetInstance().mState = BiographyManager.State.DisTween;
                }
            }
            // This runs after every successful command, so the reward grant and counter update
            // follow any branch.
            if (ret.isReward)
            {
                TaskManager.PutReward(ret.Reward, false, null, "人物传记相关消耗与奖励");
            }
            // Counter data is applied only when CountNum is positive.
            if (ret.CountNum > 0)
            {
                TaskDataProvider.ConsumptiveManager.UpdateDatas(ret.CountCon);
            }
        }
        else
        {
            LogManager.GetInstance().LogError("操作人物传记失败:" + ret.mErrorCode);
            MsgCenter.ShowMessageIgnoreSame(ret.mErrorCode, new string[0]);

            // These three codes also send a CSBiographySync request, with SCBiographySyncRet as
            // the expected reply.
            if (ret.mErrorCode == 5951 || ret.mErrorCode == 5956 || ret.mErrorCode == 5952)
            {
                CSBiographySync req = PacketDistributed.CreatePacket(MessageID.CSBiographySync) as CSBiographySync;
                MainToolkit.instance.Request(req, MessageID.SCBiographySyncRet, new MainToolkit.RecieveNetMsgBrodcast[0]);
            }
        }
        MainToolkit.instance.OnRecievedNetMsg(MessageID.SCOperateBiographyRet, ret.mErrorCode, ret);

    }
}
