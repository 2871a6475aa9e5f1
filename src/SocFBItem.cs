/*
 * Shows one altar slot on the grave selection panel. SetGrave binds a GraveField and a shared
 * TreasureDisplay. DoUpdateGrave refreshes labels and buttons and chooses the model: a boss model
 * while the grave is challengeable, a chest otherwise, both loaded asynchronously into
 * OnModelLoaded. A fight click plays the boss intro animation; Update waits for it, then selects
 * the grave and opens SocFBview. A claimable grave raises mNeedOpenBox, and Update hands the chest
 * to the TreasureDisplay, whose callbacks request the reward and show it. Outside code sets
 * GraveInfoChanged or calls ResumeAnim, and Update acts on those flags in the next frame.
 */
using ElviTix.Sociaty;
using com.elvitix.mo.message;
using UnityEngine;
using System;

public class SocFBItem : AutoBindMono
{
    const int MAX_GRAVE_LV = 214;
    const int FIRST_KILL_DONT_SEAL = 215;
    const int SOCIATY_JOB = 178;
    const int GRAVE_DEAL_WITH_IT = 240855;
    const int GRAVES_WILL_REFRESH = 240612;

    public UILabel mRoleNameLabel;
    public UILabel mPainOrderLabel;
    public Transform mRoleInfoCell;
    public UILabel mDeityName;
    public Transform mModelParent;
    public Transform mChestParent;
    /// <summary>
    /// Exists only while a boss model is loaded; Fight_Click and Update use it for animation.
    /// </summary>
    ModelAI mPreviewAI;
    GameObject mModel;
    /// <summary>
    /// Record which model kind was last requested (boss or chest), so UpdateModel does not reload
    /// the same kind. Both are set when the load starts, not when it finishes.
    /// </summary>
    bool bOpenBox, bCloseBox;
    public UILabel mHpTitleLabel;
    public ButtonAgent mHpTitleBtn;
    public ButtonAgent mFightBtn;
    public ButtonAgent mReduceBtn;
    public UILabel m_CDMsg;
    
    public TimeManager.CountDownTimer mGraveRstTimer;
    GraveField mInfo;
    bool mBattledClicked = false;
    TreasureDisplay mTreasureDisplayer;
    string mFightBtnValue;
    /// <summary>
    /// Raised for CAN_REWARD graves and kept set until Update can start the treasure display.
    /// </summary>
    bool mNeedOpenBox = false;
    /// <summary>
    /// Rewards saved when the claim is sent, and shown when the server answers.
    /// </summary>
    TaskReward[] mGoodItems;
    bool mNeedResumeAnim = false;

    /// <summary>
    /// 是否更新祭坛信息
    /// </summary>
    bool mGraveInforChanged = false;
    /// <summary>
    /// Both paths are the same, so either branch of the isGold choice in UpdateModel loads this
    /// chest asset.
    /// </summary>
    private string fightbtnDefaultEffectKey = "Game/Model/Characters/saotabaoxiang/saotabaoxiangjin";
    private string modelPath = "Game/Model/Characters/saotabaoxiang/saotabaoxiangjin";

    #region 属性
    /// <summary>
    /// 是否需要刷新祭坛信息
    /// </summary>
    public bool GraveInfoChanged
    {
        get { return mGraveInforChanged; }
        set { mGraveInforChanged = value; }
    }
    /// <summary>
    /// An alias of GraveInfoChanged that reads and writes the same flag.
    /// </summary>
    public bool m_toUpdate { get { return GraveInfoChanged; } set { GraveInfoChanged = value; } }
    #endregion
    
    public void SetGrave(GraveField grave, TreasureDisplay td)
    {
        // Captured once before UpdateFightBtnState can overwrite the label.
        if (mFightBtnValue == null)
        {
            mFightBtnValue = mFightBtn.ButtonLabel;
        }
        // Rebinding the same grave does nothing, so refreshes go through GraveInfoChanged instead.
        if (mInfo == grave)
        {
            return;
        }
        mInfo = grave;
        if (mInfo == null)
        {
            // A null grave clears mInfo but leaves the previous display as it is.
            return;
        }
        mTreasureDisplayer = td;
        if (mRoleNameLabel)
        {
            this.mRoleNameLabel.Text = grave.bossData.i18nName;
        }
        if (mFightBtn)
        {
            mFightBtn.onPress = this.Fight_Click;
        }
        if (mReduceBtn)
        {
            mReduceBtn.onPress = this.LowerDifficulty_Click;
        }
        // The display is refreshed before the button state.
        DoUpdateGrave();
        UpdateFightBtnState();
    }
    
    private void UpdateModel()
    {
        if (mInfo == null || !mModelParent)
        {
            return;
        }
        bool iswaiting = mInfo.state == GraveBossState.CAN_CHG;
        // Skips a reload when a model of the same kind was already requested.
        if (iswaiting && bOpenBox)
        {
            return;
        }
        if (!iswaiting && bCloseBox)
        {
            return;
        }
        // The old model and its AI are discarded before the new load, so only one model exists at
        // a time.
        if (mModel)
        {
            UnityEngine.Object.Destroy(mModel);
            mModel = null;
            mPreviewAI = null;
        }
        if (iswaiting)
        {
            bOpenBox = true;
            bCloseBox = false;
            // The third argument is passed back to OnModelLoaded as its state, and the switch
            // there decides where the asset goes.
            ResHelper.SingleLoadAsset(mInfo.bossData.modelData.modelName, OnModelLoaded, 0);
            //石像怪状态
        }
        else
        {
            bOpenBox = false;
            bCloseBox = true;
            // The grave's current state is passed, so OnModelLoaded handles the asset as a closed
            // or opened chest.
            ResHelper.SingleLoadAsset(mInfo.isGold ? this.modelPath : fightbtnDefaultEffectKey, OnModelLoaded, (int)mInfo.state);
            //宝箱状态
        }
    }
    private void DoUpdateGrave()
    {
        if (mInfo == null)
        {
            return;
        }
        if (mPainOrderLabel)
        {
            // Shown one-based; currLevel 0 displays "1".
            mPainOrderLabel.Text = (mInfo.currLevel + 1).ToString();
        }
        if (mRoleInfoCell)
        {
            // Role info is shown only for gang-owned graves that can still be challenged.
            mRoleInfoCell.gameObject.SetActive((mInfo.isInSociaty) && mInfo.state == GraveBossState.CAN_CHG);
        }
        
        if (mDeityName)
        {
            mDeityName.gameObject.SetActive(mInfo.isInSociaty);
            GangMember fighter = mInfo.fighter;
            // Falls back to a dictionary text when no fighter is assigned.
            mDeityName.Text = fighter != null ? fighter.Name : Strings.LookUpDictionary(GRAVE_DEAL_WITH_IT);
        }
        if (mFightBtn)
        {
            mFightBtn.gameObject.SetActive(mInfo.state == GraveBossState.CAN_CHG);
        }
        //需要显示奖励标识
        if (mInfo.state == GraveBossState.CAN_REWARD && mTreasureDisplayer)
        {
            // Only raises the flag; Update opens the box once the displayer is free.
            mNeedOpenBox = true;
        }
        if (mHpTitleLabel)
        {
            // Compares the state's numeric value, so only states above 0 show the HP title.
            mHpTitleLabel.gameObject.SetActive((int)mInfo.state > 0);
        }

        // Called last, so the labels are already current when the model changes.
        UpdateModel();
    }
    
    private void OnModelLoaded(int state, UnityEngine.Object go)
    {
        // Each case also checks bOpenBox or bCloseBox, so a load that finishes after the grave
        // changed kind is dropped.
        switch ((GraveBossState)state)
        {
            case GraveBossState.CAN_CHG:
                if (bOpenBox)
                {
                    mModel = ComponentToolkit.Instantiate(mModelParent, "model", go);
                    mPreviewAI = mModel.AddComponent<ModelAI>();
                    mPreviewAI.SetUIStatus(UpdateRenderQAsParentPanel.RenderType.bottom, -1);
                    mPreviewAI.transform.localScale = mInfo.bossData.modelData.modelScale * Vector3.one;
                    mPreviewAI.transform.localPosition = Vector3.zero;
                    // Gang-owned graves freeze on "Idle01", others on "Idle".
                    mPreviewAI.FrozeAnim(mInfo.isInSociaty ? "Idle01" : "Idle");
                }
                break;
            case GraveBossState.CAN_REWARD:
                {
                    if (bCloseBox)
                    {
                        mModel = ComponentToolkit.Instantiate(mChestParent, "box", go);
                    }
                    break;
                }
            case GraveBossState.END:
                {
                    if (bCloseBox)
                    {
                        mModel = ComponentToolkit.Instantiate(mChestParent, "box", go);
                        Animator box = mModel.GetComponent<Animator>();
                        if (box)
                        {
                            // Finished graves show the chest already opened.
                            box.SetTrigger("open");
                        }
                    }
                    break;
                }
        }
    }
    
    /// <summary>
    /// Called by TreasureDisplay. A success sends the claim request; the return is true in both
    /// branches.
    /// </summary>
    private bool OpenRewardBox(bool success)
    {
        if (success)
        {
            //请求领取奖励
            mGoodItems = mInfo.rewards;
            CSGetGraveReward req = PacketDistributed.CreatePacket(MessageID.CSGetGraveReward) as CSGetGraveReward;
            req.grave = mInfo.id;
            // OnGetReward is called with the server result for this grave's claim.
            SociatyManager.Instance.SendMessage(req, MessageID.SCGetGraveReward, this.OnGetReward);
            return true;//先假设服务器响应会成功
        }    
        return true;
    }
    private void OnGetReward(int result, object arg)
    {
        if (result == 0)
        {
            // Shows the rewards saved when the claim was sent; a failure ends the display.
            mTreasureDisplayer.SetRewards(mGoodItems, false);
        }
        else
        {
            mTreasureDisplayer.StopShow();
        }
    }
    private bool BoxStateChanged(bool opened)
    {
        if (!opened)
        {
            // When the display reports the box not opened, the chest it was handed is put back
            // under mChestParent with unit scale at the origin.
            mModel.transform.parent = mChestParent;
            mModel.transform.localScale = Vector3.one;
            mModel.transform.localPosition = Vector3.zero;
        }
        return true;
    }
    
    /// <summary>
    /// 开始动画
    /// </summary>
    /// <param name="go"></param>
    void Fight_Click(GameObject go)
    {
        if (mInfo == null)
        {
            return;
        }
        // Compares the state's numeric value with 0. The button stays locked until Update finishes
        // the transition. mPreviewAI must have been created by the boss model load.
        if (mInfo.state == 0)
        {
            mBattledClicked = true;
            mFightBtn.mbLocked = true;
            mPreviewAI.mAnimator.SetTrigger("Show01");
            AudioSystem.Instance.play(mInfo.battleSoundID, null, AudioSystem.SwitchType.Fade, null);
        }
    }
    /// <summary>
    /// 恢复动画
    /// </summary>
    public void ResumeAnim()
    {
        // Acted on in Update, which retries each frame until a model exists.
        mNeedResumeAnim = true;
    }
    
    void Update()
    {
        if (mBattledClicked && mPreviewAI)
        {
            AnimatorStateInfo curState = mPreviewAI.mCurState;
            //show01动画播放完成时
            if ((curState.IsName("show01") && curState.normalizedTime > 1) || curState.IsName("idle"))
            {
                //进入场景
                GraveManager.Instance.SelectGrave(mInfo.id, true);
                // willFirstKill is 1 when the grave has no first kill yet (firstKill == 0),
                // otherwise 0.
                UIParamsPool.Instance.Declare("willFirstKill", (mInfo.firstKill != 0 ? 0 : 1));
                WindowActor.Instance.RedirectToWindow("SocFBview", WindowActor.JumpType.forward, null);
                // Reset so that the redirect happens only once per click.
                mBattledClicked = false;
                mFightBtn.mbLocked = false;
            }
        }
        if (mNeedResumeAnim)
        {
            if (mPreviewAI)
            {
                AnimatorStateInfo param = mPreviewAI.mCurState;
                // The boss path applies only to gang-owned graves; others are left in their
                // current state.
                if (mInfo.isInSociaty && !param.IsName("idle01"))
                {
                    mPreviewAI.mAnimator.SetTrigger("Idle01");
                }
                mNeedResumeAnim = false;
            }
            else if (mModel && mInfo != null)
            {
                Animator box = mModel.GetComponent<Animator>();
                AnimatorStateInfo info = box.GetCurrentAnimatorStateInfo(0);
                // The chest is reset to "idle" while claimable and to "open" once finished.
                if (mInfo.state == GraveBossState.CAN_REWARD && !info.IsName("idle"))
                {
                    box.SetTrigger("idle");
                }
                else if (mInfo.state == GraveBossState.END && !info.IsName("open"))
                {
                    box.SetTrigger("open");
                }
                mNeedResumeAnim = false;
            }
        }
        if (GraveInfoChanged)
        {
            // Cleared before DoUpdateGrave so that a change set during it is not lost.
            GraveInfoChanged = false;
            DoUpdateGrave();
        }
        if (mNeedOpenBox)
        {
            //默认为领取箱子，有冗余判断，避免异常情况
            if (!mTreasureDisplayer.gameObject.activeSelf && mModel)
            {
                mNeedOpenBox = false;
                // Passes OpenRewardBox and BoxStateChanged as the callbacks and the chest model as
                // the object to show.
                mTreasureDisplayer.StartShow(this.OpenRewardBox, this.BoxStateChanged, mModel, false, null);
            }
        }
    }
    
    void OnDestroy()
    {
        if (mFightBtn)
        {
            // Unlocks the button in case the object is destroyed mid-transition.
            mFightBtn.mbLocked = false;
        }
    }
    
    void LowerDifficulty_Click(GameObject go)
    {
        if (mInfo == null) return;
        // The difficulty cannot drop to or below escapeLevel. A grave with a first kill cannot be
        // lowered either.
        if (mInfo.escapeLevel >= mInfo.currLevel)
        {
            MsgCenter.ShowMessageIgnoreSame(MAX_GRAVE_LV);
            return;
        }
        if (mInfo.firstKill != 0)
        {
            MsgCenter.ShowMessageIgnoreSame(FIRST_KILL_DONT_SEAL);
            return;
        }
        GangMember member = SociatyManager.Instance.MyMember;
        // The local member also needs the reduce_grave_dif permission.
        if (!member.HasPermission(GangCMDID.reduce_grave_dif))
        {
            MsgCenter.ShowMessage(SOCIATY_JOB);
            return;
        }
        if (mInfo.escapeLevel >= mInfo.currLevel || mInfo.firstKill != 0)
        {
            return;
        }
        // The command carries mInfo.index, not mInfo.id, as graveID.
        SociatyManager.Instance.SendCmd(GangCMDID.reduce_grave_dif, "graveID", mInfo.index);
    }
    
    /// <summary>
    /// 更新战斗按键
    /// </summary>
    public void UpdateFightBtnState()
    {
        // The button is disabled while GraveManager reports closed, and its label then shows the
        // refresh notice.
        mFightBtn.mbEnabled = !GraveManager.Instance.isClose;
        if (mFightBtn.mbEnabled)
        {
            mFightBtn.ButtonLabel = mFightBtnValue;
        }
        else
        {
            mFightBtn.ButtonLabel = Strings.LookUpDictionary(GRAVES_WILL_REFRESH);
        }
    }
}
