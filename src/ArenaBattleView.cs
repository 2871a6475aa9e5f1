/*
 * Drives the arena battle HUD. On Start it binds portraits, names, blood bars, chat presets and
 * the give-up button, and for replays seen from another client it binds play, speed and exit
 * controls. The shared ArenaData pushes changes through its onDataChanged delegate into
 * onDataChange, which routes each event flag to the blood bars, the defeat marker or the
 * slash-ball slider. OnDestroy removes that subscription and clears the data. Chat works as a lock
 * toggle: a head-icon click opens three preset lines, and a preset click sends a weighted-random
 * line and locks chat for a table-defined delay. Update fades the replay controls after idle time
 * and raises the balance buff hint on a schedule.
 */
using System.Collections;
using System.Collections.Generic;
using ElviTix.CommonUtils;
using UnityEngine;
using ElviTix.TableUtility;
using com.elvitix.mo.message;
using com.elvitix.mo.dto;



/**
 * The view in battle for Arena process
 */
public class ArenaBattleView : MonoBehaviour
{
    public GameObject battleUI;                 // 友方
    public GameObject battleUITop;              // 敌方

    public UISprite myIcon;                     // 友方头像

    public UILabel myName;                      // 友方名字
    public UIGradientBlood myBlood;             // 友方血量管理器
    public UISprite hisIcon;                    // 敌方头像
    public UILabel hisName;                     // 敌方名字
    public UIGradientBlood hisBlood;            // 敌方血量管理器

    public UILabel mySay;                       // 友方说话
    public UISprite mySayBack;                  // 友方说话框
    public UILabel hisSay;                      // 敌方说话
    public UISprite hisSayBack;                 // 敌方说话框

    public UISprite hisState;
    public UILabel clockLb;                     // 时间
    public UILabel preset1;                     // 快捷
    public UILabel preset2;                 
    public UILabel preset3;                 
    public GameObject giveupBt;                 // 认输按钮
    public UISprite countSp;                    // 倒计时
    public UISprite readySp;                    // ready
    public UISprite fightSp;                    // fight!!!
    public Transform comboMount;                // 连击
    public Transform skillStackMount;
    public ButtonAgent talkBt;                  // 切对话的按钮
    public TweenCtrl talkTween;                 // 切对话的动画
    public TweenCtrl myTalkTween;               // 友方对话动画
    public TweenCtrl hisTalkTween;              // 敌方对话动画
    public RollingText rollingText;             // 滚动字幕
    public GameObject week_network_effect;      // 本服战斗的arena封神榜显示弱网络效果
    public GameObject go_waiting;               // 读秒时需要叠加显示的waiting
    public ButtonAgent go_back_button;          // 读秒界面允许点击返回没按钮

    /// <summary>
    /// Seconds the replay controls stay at full alpha after a click, and also the total time
    /// ShadeReplayRoot spends fading them.
    /// </summary>
    public float m_ReplayShowTime = 1.5f;
    /// <summary>
    /// Resting alpha of the replay controls; the fade stops at this value.
    /// </summary>
    public float m_ReplayAlpha = 0.5f;        
    public Transform m_ArenaBattleReplayRoot;           // 竞技场战斗回放按钮
    public ButtonAgent m_BtnPlay;
    public ButtonAgent m_BtnQuick;
    public ButtonAgent m_BtnOut;
    public GameObject mSkipBtn;

    public UISprite m_SprPlay;
    public UISprite m_SprPause;
    public UISprite m_SprFast;
    public UISprite m_SprDouble;

    public GameObject balance_icon;             //平衡药水提示
    public UISlider slashBallSd;

    // balance hint
    public GameObject buff_icon;
    public UILabel buff_level;
    public UILabel buff_desc;
    private BattleWindow m_battleWindow;

    private float m_replayHoldTime;
    /// <summary>
    /// Speed used while the double-speed sprite is shown; BtnQuick_Click halves or doubles around
    /// it.
    /// </summary>
    private int m_fastTimeScale = 2;            // 回放快进倍速
    private bool m_holdReplayRoot;


    /// <summary>
    /// Next balance step to announce; Update shows step n once battle time passes
    /// BALANCE_FIRST_DELAY times n, then increments it so each step fires once.
    /// </summary>
    private int balance_count = 1;

    /// <summary>
    /// Starts false; the changeTalkState call at the end of Start flips it to true, so chat is open
    /// from the start.
    /// </summary>
    private bool m_isTalking;

    /// <summary>
    /// Offset from m_emoId of the next preset row; each updatePreset call advances it by three,
    /// wrapping at m_emoCount.
    /// </summary>
    private int m_talkCount;        // 设置对话的topic
    private int m_emoCount;         // 表情数量
    /// <summary>
    /// strId of the first channel-1 row met while enumerating the table pool; preset rows are
    /// looked up at this key plus an offset, so those rows must sit under consecutive keys.
    /// </summary>
    private int m_emoId;            // 表情Id

    private bool m_isBattleStart;

    /// <summary>
    /// Seconds chat stays locked after sending; Start replaces this default with the PVP_CHAT_DELAY
    /// constant.
    /// </summary>
    private float skipDelay = 6.0f;

    private Effect m_highLightEffect = null;

    /// <summary>
    /// Set while updateHisSlashBall runs, so onDataChange does not start a second coroutine.
    /// </summary>
    private bool m_isHisSlashPlaying;

    /// <summary>
    /// Event flags passed through ArenaData.onDataChanged; onDataChange ignores any other value.
    /// </summary>
    private const int EVENT_BLOOD = 2;
    private const int EVENT_SELF_BLOOD = 3;
    private const int EVENT_OTHER_BLOOD = 4;
    private const int EVENT_OTHER_STATE = 5;
    private const int EVENT_SKILL_STACK = 6;

    /// <summary>
    /// Field initializer, so the shared ArenaData is fetched when the component is created, before
    /// Start subscribes to it.
    /// </summary>
    private ArenaData m_ArenaData = DataManager.getInstance().mArenaData;

	// Use this for initialization
	void Start () 
    {
        m_battleWindow = WindowManager.Instance.findWindow("BattleWindow") as BattleWindow;

        var tween = GetComponent<TweenCtrl>();
        tween.PlayForward();

        //
        // 添加事件监听
        //
        m_ArenaData.onDataChanged += this.onDataChange;


        //
        // 数据更新
        //
        m_ArenaData.onDataChanged(EVENT_SKILL_STACK, null);

        battleUI.SetActive(true);
        battleUITop.SetActive(false);

        hisState.gameObject.SetActive(false);

        // Reset after the skill-stack push above, so the slider starts empty; later
        // EVENT_SKILL_STACK events animate it from here.
        slashBallSd.value = 0.0f;

        myIcon.mHasSetDirty = true;
        hisIcon.mHasSetDirty = true;
        // The own icon is resolved from the player's head id through FoundHeadIcon, while the
        // opponent's head icon id is used directly.
        GHelper.setSprite(myIcon, MainToolkit.FoundHeadIcon(PlayerManager.GetInstance().mSelfHead));
        GHelper.setSprite(hisIcon, ArenaProcessManager.mInstance.mOther.mHeadIconId);
        myName.text = ArenaProcessManager.mInstance.mSelf.mName;
        hisName.text = ArenaProcessManager.mInstance.mOther.mName;
        mySay.text = string.Empty;

        // All three presets share one handler, which tells them apart by comparing the clicked
        // object.
        UIEventListener.Get(preset1.gameObject).onClick = onPresetClick;
        UIEventListener.Get(preset2.gameObject).onClick = onPresetClick;
        UIEventListener.Get(preset3.gameObject).onClick = onPresetClick;

        //
        // 跳过战斗
        //
        UIEventListener.Get(mSkipBtn).onClick = onSkipClick;
        talkBt.onClick = onHeadIconClick;
        // Give-up is offered only when this client is a fighter and the arena type is not
        // GODSWARS; otherwise the button is hidden and no handler is bound.
        if (ArenaProcessManager.mInstance.IsOtherClient == false && ArenaSummaryWindow.ArenaTypeForReplay != ArenaType.GODSWARS)
        {
            UIEventListener.Get(giveupBt).onClick = onGiveUp;
            giveupBt.SetActive(true);
        }
        else
        {
            giveupBt.SetActive(false);
        }

        //
        // 如果战前的时候有平衡药水，就显示出来
        //
        balance_icon.SetActive(ArenaProcessManager.mInstance.BalanceCount > 0);

        //
        // 打开评论回放功能
        //
        if (ArenaProcessManager.mInstance.IsOtherClient && ArenaSummaryWindow.NowWindowState )
        {
            // This replay case swaps chat for play, speed and exit controls, which start in the
            // running state: the pause sprite and the normal-speed sprite show.
            talkTween.gameObject.SetActive(false);
            talkBt.gameObject.SetActive(false);


            m_ArenaBattleReplayRoot.gameObject.SetActive(true);
            m_BtnPlay.onClick = BtnPlay_Click;
            m_BtnQuick.onClick = BtnQuick_Click;
            m_BtnOut.onClick = BtnOut_Click;
            
            m_SprFast.gameObject.SetActive(true);
            m_SprDouble.gameObject.SetActive(false);
            
            giveupBt.SetActive(false);
            m_SprPlay.gameObject.SetActive(false);
            m_SprPause.gameObject.SetActive(true);  

            // The controls start dimmed to m_ReplayAlpha until a click highlights them.
            UIWidget widget = m_ArenaBattleReplayRoot.GetComponentInChildren<UIWidget>();
            if (widget)
            {
                widget.alpha = m_ReplayAlpha;
            }
        }
        else
        {
            m_ArenaBattleReplayRoot.gameObject.SetActive(false);

            // Outside replays, chat is shown except for GODSWARS, where these objects are left as
            // they are.
            if (ArenaSummaryWindow.ArenaTypeForReplay != ArenaType.GODSWARS)
            {
                talkBt.gameObject.SetActive(true);
                talkTween.gameObject.SetActive(true);
            }
        }

        //
        // 设置对话预设
        //
        Dictionary<int, TableBase> poolList = TableManager.GetInstance().GetDataPool(typeof(ArenaExpression));
        // Counts channel-1 rows and keeps the first one's strId; rows of other channels are
        // skipped. Example: rows with channels 1, 2, 1, 1 give m_emoCount 3.
        foreach (var iter in poolList)
        {
            ArenaExpression emo = iter.Value as ArenaExpression;
            if (1 != emo.channel)
                continue;
            ++m_emoCount;
            if (0 == m_emoId) m_emoId = emo.strId;
        }
        skipDelay = TableManager.GetInstance().GetData<ConstDefinition>((int)eConstDefineID.PVP_CHAT_DELAY).value;

        m_isBattleStart = true;
        // updatePreset fills the three labels before changeTalkState opens chat, so they already
        // have text.
        this.updatePreset();
        this.changeTalkState();

        //
        // 初始化血量和状态
        //
        this.onDataChange(EVENT_BLOOD);
        // Called directly rather than through the delegate, so only this view redraws: EVENT_BLOOD
        // initializes both bars and EVENT_OTHER_STATE syncs the defeat marker.
        this.onDataChange(EVENT_OTHER_STATE);
	}

    void OnDestroy()
    {
        // Unsubscribes so the shared delegate keeps no reference to the destroyed view, then
        // clears the shared data this battle filled.
        m_ArenaData.onDataChanged -= this.onDataChange;
        m_ArenaData.clear();
    }

    /// <summary>
    /// 逐步更新连斩球进度，满时播放高亮特效
    /// </summary>
    /// <returns></returns>
    private IEnumerator updateHisSlashBall()
    {
        const float TIME = 0.5f;
        float acc = 0.0f;

        float delay = 0.05f;
        WaitForSeconds wait = new WaitForSeconds(delay);
        // Start is set one frame back, so the first step already moves the slider.
        float start = Time.time - Time.deltaTime;
        
        m_isHisSlashPlaying = true;
        // acc is the time since the start, however many frames each 0.05 s wait lasts.
        while (acc <= TIME)
        {
            acc = Time.time - start;
            // Each step closes the fraction acc/TIME of the remaining gap to mSkillStack. The
            // stack is read on every step, so changes during the run are followed. Example: slider
            // 0.2, stack 0.6 and acc 0.25 give 0.2 + 0.5 × 0.4 = 0.4.
            slashBallSd.value += (acc / TIME) * (m_ArenaData.mSkillStack - slashBallSd.value);
            yield return wait;
        }

        // The highlight starts only when the slider ends full and none is playing; onDataChange
        // stops and clears it when the stack drops to zero.
        if (slashBallSd.value >= 1.0f && m_highLightEffect == null)
        {
            m_highLightEffect = EffectManager.getInstance().play(1155, null, slashBallSd.gameObject);
        }

        m_isHisSlashPlaying = false;
    }
    #region EVENTS
    /// <summary>
    /// Shows an opponent chat line by string id and scrolls it right to left, the opposite
    /// direction to own lines.
    /// </summary>
    public void showMessage(int messageId)
    {
        hisSay.text = GHelper.id2Str(messageId);

        rollingText.addText(hisSay.text, RollingText.Dir.Right2Left);
    }
    #endregion

    #region DATA UPDATED
    /// <summary>
    /// EVENT_BLOOD calls init on both bars, while the per-side blood flags only assign the current
    /// value.
    /// </summary>
    private void onDataChange(int flag, object data = null)
    {
        if (EVENT_BLOOD == flag)
        {
            myBlood.init(m_ArenaData.mSelfBlood);
            hisBlood.init(m_ArenaData.mOtherBlood);
        }
        else if (EVENT_SELF_BLOOD == flag)
        {
            myBlood.value = m_ArenaData.mSelfBlood;
        }
        else if (EVENT_OTHER_BLOOD == flag)
        {
            hisBlood.value = m_ArenaData.mOtherBlood;
        }
        else if (EVENT_OTHER_STATE == flag)
        {
            hisState.gameObject.SetActive(m_ArenaData.mIsOtherDied);
        }
        else if (EVENT_SKILL_STACK == flag)
        {
            // A zero stack resets at once; a nonzero one starts an animation only when none is
            // running, since a running one picks up the new target itself.
            if (m_ArenaData.mSkillStack == 0.0f)
            {
                slashBallSd.value = 0.0f;
                if (m_highLightEffect != null)
                {
                    m_highLightEffect.stop();
                    m_highLightEffect = null;
                }
            }
            else if (!m_isHisSlashPlaying)
            {
                // 延迟播放动画
                StartCoroutine(updateHisSlashBall());
            }
        }
    }
    #endregion

    #region READY_ANIM
    /// <summary>
    /// Shows 3, 2, 1 one second apart using the sprites speed_3, speed_2 and speed_1. It then shows
    /// the fight sprite and the battle UI, starts the battle window clock, and hides the fight
    /// sprite one second later.
    /// </summary>
    private IEnumerator readyAnimation()
    {
        WaitForSeconds wait = new WaitForSeconds(1.0f);
        readySp.gameObject.SetActive(false);
        countSp.gameObject.SetActive(true);

        int num = 3;
        for (; num > 0; --num)
        {
            countSp.spriteName = "speed_" + num.ToString();
            yield return wait;
        }

        countSp.gameObject.SetActive(false);
        fightSp.gameObject.SetActive(true);
        battleUI.SetActive(true);
        
        m_battleWindow = WindowManager.Instance.findWindow("BattleWindow") as BattleWindow;
        m_battleWindow.startClock();

        yield return wait;

        fightSp.gameObject.SetActive(false);
    }
    #endregion

    #region PRESET
    /// <summary>
    /// Fills the three labels from rows at m_emoId plus consecutive offsets and stores each offset
    /// as its label's click parameter. Example: m_emoCount 5 and m_talkCount 3 use offsets 3, 4, 0
    /// and leave m_talkCount at 1.
    /// </summary>
    private void updatePreset()
    {
        ArenaExpression emo = TableManager.GetInstance().GetDataByKey(typeof(ArenaExpression), m_emoId + m_talkCount) as ArenaExpression;
        UIEventListener.Get(preset1.gameObject).parameter = m_talkCount;
        preset1.text = GHelper.id2Str(emo.contentId);
        m_talkCount = (m_talkCount + 1) % m_emoCount;

        emo = TableManager.GetInstance().GetDataByKey(typeof(ArenaExpression), m_emoId + m_talkCount) as ArenaExpression;
        UIEventListener.Get(preset2.gameObject).parameter = m_talkCount;
        preset2.text = GHelper.id2Str(emo.contentId);
        m_talkCount = (m_talkCount + 1) % m_emoCount;

        emo = TableManager.GetInstance().GetDataByKey(typeof(ArenaExpression), m_emoId + m_talkCount) as ArenaExpression;
        UIEventListener.Get(preset3.gameObject).parameter = m_talkCount;
        preset3.text = GHelper.id2Str(emo.contentId);
        m_talkCount = (m_talkCount + 1) % m_emoCount;
    }

    /// <summary>
    /// Picks a line id from the preset row by weighted roll: weights add up until the running sum
    /// exceeds the roll. Example: weights 30, 50, 20 and roll 45 pass 30, stop at 80 and return the
    /// second id. A roll beyond the total returns 0.
    /// </summary>
    private int getPreset(int index)
    {
        ArenaExpression emo = TableManager.GetInstance().GetDataByKey(typeof(ArenaExpression), m_emoId + index) as ArenaExpression;
        int[] ids = emo.id;
        int[] odds = emo.weight;

        int value = GRandom.rand(0, 100);
        int num = 0;
        for (int i = 0, max = odds.Length; i < max; ++i)
        {
            if (value < (num += odds[i]))
            {
                return ids[i];
            }
        }

        return 0;
    }
    #endregion


    #region GIVE_UP
    /// <summary>
    /// Asks for confirmation; only answer 1 sends the forfeit through ArenaProcessManager.
    /// </summary>
    private void onGiveUp(GameObject go)
    {
        MsgCenter.ShowMessage(108, onMsgResult);
    }

    private bool onMsgResult(int id)
    {
        if (id == 1)
        {
            ArenaProcessManager.mInstance.SendMessage_CheatLose();
        }

        return true;
    }
    #endregion

    #region ON PRESET CLICK
    /// <summary>
    /// Ignored while chat is locked. The clicked preset's stored offset picks the row, getPreset
    /// rolls the line id, and that id is both sent and shown as own text.
    /// </summary>
    private void onPresetClick(GameObject go)
    {
        if (!m_isTalking) return;

        int index = 0;
        if (go == preset1.gameObject)
        {
            int iparam = (int)UIEventListener.Get(preset1.gameObject).parameter;
            index = this.getPreset(iparam);
        }
        else if (go == preset2.gameObject)
        {
            int iparam = (int)UIEventListener.Get(preset2.gameObject).parameter;
            index = this.getPreset(iparam);
        }
        else if (go == preset3.gameObject)
        {
            int iparam = (int)UIEventListener.Get(preset3.gameObject).parameter;
            index = this.getPreset(iparam);
        }

        ArenaProcessManager.mInstance.SendMessage_Chat(index);
        talkTween.Play(new TweenCtrl.PlayMode[] { TweenCtrl.PlayMode.forback });
        // Clearing m_isBattleStart makes the next head click reopen the current presets instead of
        // rotating them. changeTalkState locks chat, and the delayed Invoke unlocks it after
        // skipDelay.
        m_isBattleStart = false;
        this.changeTalkState();
        
        Invoke("changeTalkState", skipDelay);

        #region SET MY TALK
        mySay.text = GHelper.id2Str(index);
        
        // 滚动文字总是在字幕的右边出现
        rollingText.addText(mySay.text, RollingText.Dir.Left2Right);
        #endregion
    }
    #endregion

    #region ON HEAD-ICON-CLICK
    /// <summary>
    /// Opens the preset panel only while chat is unlocked and this client is a fighter; the presets
    /// rotate unless the last action was sending a line.
    /// </summary>
    private void onHeadIconClick(GameObject go)
    {
        if (!m_isTalking || ArenaProcessManager.mInstance.IsOtherClient) return;

        if (m_isBattleStart)
        {
            this.updatePreset();
        }
        m_isBattleStart = true;

        talkTween.Play(new TweenCtrl.PlayMode[] { TweenCtrl.PlayMode.forward });
    }
    #endregion

    private void onSkipClick(GameObject go)
    {
        PVPArenaBattleCtrl.GetPVPInstance().EndFight();
    }

    #region TALK ACTION
    /// <summary>
    /// Toggles m_isTalking and plays the talk button's tween forward when unlocking and backward
    /// when locking. It is also called by name through Invoke, so the name must stay.
    /// </summary>
    private void changeTalkState()
    {
        m_isTalking = !m_isTalking;

        if (m_isTalking)
        {
            talkBt.GetComponent<TweenCtrl>().PlayForward();
        }
        else
        {
            talkBt.GetComponent<TweenCtrl>().PlayForback();
        }
    }

    private void hideMyTalk()
    {
        myTalkTween.Play(new TweenCtrl.PlayMode[] { TweenCtrl.PlayMode.forback });
    }

    private void hideHisTalk()
    {
        hisTalkTween.Play(new TweenCtrl.PlayMode[] { TweenCtrl.PlayMode.forback });
    }
    #endregion

    /// <summary>
    /// Toggles between paused and running. It first flips the play and pause sprites, then pauses
    /// or resumes skill sound on every hero of both teams. Finally it sets timeScale to 0, or back
    /// to the fast scale if the double sprite shows, otherwise to 1.
    /// </summary>
    private void BtnPlay_Click(GameObject go)
    {
        HighlightReplayRoot();

        if (m_SprPlay.gameObject.activeSelf)
        {
            m_SprPlay.gameObject.SetActive(false);
            m_SprPause.gameObject.SetActive(true);
        }
        else
        {
            m_SprPlay.gameObject.SetActive(true);
            m_SprPause.gameObject.SetActive(false);
        }
        
        if (Time.timeScale == 0)
        {
            for (int i = 0; i < PVPArenaBattleCtrl.GetPVPInstance().m_attackerTeamHeros.Count; i++)
            {
                PVPArenaBattleCtrl.GetPVPInstance().m_attackerTeamHeros[i].ResumeSkillSE(true);
            }

            for (int i = 0; i < PVPArenaBattleCtrl.GetPVPInstance().m_defenderTeamHeros.Count; i++)
            {
                PVPArenaBattleCtrl.GetPVPInstance().m_defenderTeamHeros[i].ResumeSkillSE(true);
            }
        }
        else
        {
            for (int i = 0; i < PVPArenaBattleCtrl.GetPVPInstance().m_attackerTeamHeros.Count; i++)
            {
                PVPArenaBattleCtrl.GetPVPInstance().m_attackerTeamHeros[i].PauseSkillSE(true);
            }

            for (int i = 0; i < PVPArenaBattleCtrl.GetPVPInstance().m_defenderTeamHeros.Count; i++)
            {
                PVPArenaBattleCtrl.GetPVPInstance().m_defenderTeamHeros[i].PauseSkillSE(true);
            }
        }

        Time.timeScale = Time.timeScale > 0? 0: (m_SprDouble.gameObject.activeSelf ? m_fastTimeScale : 1);
    }

    /// <summary>
    /// Halves the speed at or above the fast scale and doubles it below, so with the default of 2
    /// the speed alternates 1, 2, 1; the sprites follow the new value.
    /// </summary>
    private void BtnQuick_Click(GameObject go)
    {
        HighlightReplayRoot();

        float iTimeScale = Time.timeScale;

        float timeScale;
        if (iTimeScale >= m_fastTimeScale)
        {
            timeScale = iTimeScale / 2;
        }
        else
        {
            timeScale = iTimeScale * 2;
        }
        Time.timeScale = timeScale;
        
        m_SprFast.gameObject.SetActive(timeScale < m_fastTimeScale);
        m_SprDouble.gameObject.SetActive(timeScale >= m_fastTimeScale);
    }

    private void BtnOut_Click(GameObject go)
    {
        HighlightReplayRoot();
        
        MsgCenter.ShowMessage(120, OnStopReplayConfirm);
    }

    /// <summary>
    /// Answers 1 and 3 leave the replay: they close the battle window, queue reopening the GODSWARS
    /// or arena window, load Main and drop the replay flag. Every path returns false.
    /// </summary>
    private bool OnStopReplayConfirm(int id)
    {
        if (id == 3 || id == 1)
        {
            BattleWindow battle = WindowManager.Instance.findWindow("BattleWindow") as BattleWindow;
            if (null != battle)
            {
                battle.closeWindow();
            }

            if (ArenaSummaryWindow.ArenaTypeForReplay == ArenaType.GODSWARS)
            {
                DataManager.getInstance().mNotifyData.addNotify(NotifyData.NotifyType.ShowWindow, "GodsWarsWindow", false);
            }
            else
            {
                DataManager.getInstance().mNotifyData.addNotify(NotifyData.NotifyType.ShowWindow, ArenaWindow.PackageName, false);
            }
            SceneManager.Instance.loadScene("Main");

            UIStat.Instance.RemoveValue<bool>("ArenaSummaryWindow.Replay");
        }

        return false;
    }

    /// <summary>
    /// Called by every replay button: shows the controls at full alpha and restarts the hold timer
    /// that Update uses to fade them.
    /// </summary>
    private void HighlightReplayRoot()
    {
        m_replayHoldTime = 0.0f;
        m_holdReplayRoot = true;

        UIWidget widget = m_ArenaBattleReplayRoot.GetComponentInChildren<UIWidget>();
        if (widget)
        {
            widget.alpha = 1.0f;
        }
    }

    /// <summary>
    /// Fades in steps of 0.02, with waits sized so a fade from 1 to m_ReplayAlpha lasts about
    /// m_ReplayShowTime. With the defaults, each wait is 1.5 / (0.5 / 0.02) = 0.06 s over 25 steps.
    /// </summary>
    IEnumerator ShadeReplayRoot()
    {
        UIWidget widget = m_ArenaBattleReplayRoot.GetComponentInChildren<UIWidget>();
        if (null != widget)
        {
            while (widget.alpha > m_ReplayAlpha)
            {
                widget.alpha -= 0.02f;
                yield return new WaitForSeconds(m_ReplayShowTime/(m_ReplayAlpha/0.02f));
            }
            widget.alpha = m_ReplayAlpha;
        }
    }

    void Update()
    {
        // Counts only while the controls are shown and held; the fade starts once per hold.
        if (m_ArenaBattleReplayRoot.gameObject.activeSelf && m_holdReplayRoot)
        {
            m_replayHoldTime += Time.deltaTime;
            if (m_replayHoldTime > m_ReplayShowTime)
            {
                m_replayHoldTime = 0.0f;
                m_holdReplayRoot = false;
                StartCoroutine(ShadeReplayRoot());
            }
        }

        //
        // Balance tips
        //
        if (m_battleWindow.GetBattleRestSecond() > 0 && 
            m_battleWindow.GetBattleSecond() > GameDefines.BALANCE_FIRST_DELAY * balance_count)
        {
            // Runs while battle time remains. Each time play passes BALANCE_FIRST_DELAY ×
            // balance_count, the hint shows BALANCE_INCREMENT × balance_count and moves to the
            // next step, so a delay of 30 fires steps after 30, 60 and 90 seconds. The level label
            // appears from step 2.
            buff_icon.SetActive(true);

            buff_desc.text = string.Format(GHelper.id2Str(240647), GameDefines.BALANCE_INCREMENT * balance_count);
            if (balance_count > 1)
            {
                buff_level.gameObject.SetActive(true);
                buff_level.text = balance_count.ToString();
            }
            ++balance_count;
        }
    }

    /// <summary>
    /// Changes the weak-network effect only when the object is set and its visibility differs.
    /// </summary>
    public void SetWeekNetworkEffect( bool visible )
    {
        if (null != week_network_effect)
        {
            if (visible != week_network_effect.activeSelf)
            {
                week_network_effect.SetActive(visible);
            }
        }
    }
}
