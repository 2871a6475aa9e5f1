/*
 * Tracks tutorial guide progress and runs at most one guide at a time. showGuide looks up the
 * TableGuide row and skips guides already done: Step ≤ guideProgress for normal guides, or a saved
 * "guide"+id flag for Step 0 guides. It then sets currentGuideId, hides popups and head info, and
 * either opens GuideWindow masked on a target or passes the row's Script to SitcomSystem. Clicks
 * on masked controls advance the script through nextStep, and showDetectMask finds named objects
 * in a coroutine before masking them. closeGuide can sync progress to the server, and
 * innerCloseGuide restores the game and clears currentGuideId. With GConfig.GUIDE off, guides
 * count as finished and none start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.elvitix.mo.message;
using ElviTix;
using ElviTix.TableUtility;

/// <summary>
/// 引导系统
/// </summary>
public class GuideSystem
{
    /// <summary>
    /// 引导进度
    /// </summary>
    public int GuideProgress
    {
        get { return guideProgress; }
    }

    /// <summary>
    /// 引导界面是否已经弹出
    /// </summary>
    public bool GuideWindowShown
    {
        // Backed by initWindow, which showGuide sets to true.
        get { return initWindow; }
        set { initWindow = value; }
    }

    /// <summary>
    /// 引导黑幕是否已经弹出
    /// </summary>
    public bool MaskShown
    {
        // Backed by windowInited, which showGuide resets to false.
        get { return windowInited; }
        set { windowInited = value; }
    }

    /// <summary>
    /// 点击黑幕响应下一步
    /// </summary>
    public bool NextStepWithMask
    {
        get { return nextStepWithMask; }
        set { nextStepWithMask = value; }
    }

    public string GuideParticleName
    {
        get { return guideParticleName; }
        set { guideParticleName = value; }
    }

    public bool DetectFlag
    {
        // Set once detectObject has found and masked all its objects; reset by each showGuide.
        get { return detectFlag; }
    }

    /// <summary>
    /// 设置引导进度
    /// </summary>
    /// <param name="progress">进度</param>
    public void setGuideProgress(int progress)
    {
        // Progress only moves forward, though an equal value is accepted. With progress 30, a call
        // with 20 is ignored, and a call with 40 sets both guideProgress and the backup to 40.
        if (guideProgress > progress)
        {
            return;
        }

        backupGuideProgress = guideProgress = progress;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void init()
    {
        // Only the progress values and the running guide are reset; the window and mask flags are
        // left as they are.
        backupGuideProgress = 0;
        guideProgress = 0;
        currentGuideId = 0;
    }

    /// <summary>
    /// 登出
    /// </summary>
    public void onLogout()
    {
        // Closes any running guide without syncing progress to the server.
        innerCloseGuide();
    }

    /// <summary>
    /// 反初始化
    /// </summary>
    public void deinit()
    {

    }

    static private GuideSystem s_gc = null;
    /// <summary>
    /// guideProgress is the highest Step reached; a guide whose Step is at or below it counts as
    /// done.
    /// </summary>
    private int guideProgress;
    /// <summary>
    /// currentGuideId is 0 when no guide is running.
    /// </summary>
    private int currentGuideId;
    /// <summary>
    /// backupGuideProgress is the value restored by recoverGuideProgress. It is updated by
    /// setGuideProgress and before each sync.
    /// </summary>
    private int backupGuideProgress;
    /// <summary>
    /// maskObj and canActiveMask carry the single mask target until onWindowLoadFinish uses it.
    /// </summary>
    private GameObject maskObj;
    private bool canActiveMask;
    /// <summary>
    /// expertGuide is true while the running guide has Step 0.
    /// </summary>
    private bool expertGuide;
    private GameObject bgClone;
    private bool initWindow;
    private bool windowInited;
    private bool nextStepWithMask;
    private string guideParticleName;
    private bool detectFlag;
    /// <summary>
    /// Filled by detectObject and emptied by onWindowLoadFinishM, or when detection is abandoned.
    /// </summary>
    private List<GameObject> maskObjects = new List<GameObject>();
    /// <summary>
    /// How the guide window shows a step (set by the guide script's config step): the finger and
    /// its animation, the mask and the flashing frame.
    /// </summary>
    public bool m_fingerEnable = true;
    public string m_fingerAnim;
    public bool m_maketEnable = true;
    public bool m_flashEnable = true;
    public bool showFinger { get { return m_fingerEnable; } set { m_fingerEnable = value; } }
    public bool showFrame { get { return m_flashEnable; } set { m_flashEnable = value; } }
    public string anim { get { return m_fingerAnim; } set { m_fingerAnim = value; } }
    /// <summary>
    // The system under the names other callers use.
    public static GuideSystem GetInstance() { return Instance; }
    public static GuideSystem Inst { get { return Instance; } }
    public static GuideSystem GuideDataGlobal { get { return Instance; } }
    public static GuideSystem instance { get { return Instance; } }
    /// 引导系统实例
    /// </summary>
    static public GuideSystem Instance
    {
        get
        {
            if (s_gc != null)
                return s_gc;
            // Created on first access and kept for the life of the program.
            return s_gc = new GuideSystem();
        }
    }

    /// <summary>
    /// 启用此模块
    /// </summary>
    public void enableMoudle()
    {

    }

    /// <summary>
    /// 是否完成故事引导
    /// </summary>
    /// <param name="guideId">故事ID</param>
    public bool isFinish(int guideId, bool pauseGame = false)
    {
        if (!GConfig.GUIDE)
            return true;

        TableGuide data = TableManager.GetInstance().GetData<TableGuide>(guideId);
        if (null == data)
            return true;

        // The game is paused only when the guide is not finished yet.
        bool result = data.Step <= guideProgress;
        if (!result)
        {
            if (pauseGame)
            {
                GRoot.Instance.pause();
            }
        }
        return result;
    }

    private bool isExtraGuideFinish(int guideId)
    {
        // Completion of a Step 0 guide is stored per id in the player record under "guide"+id; any
        // non-zero value means done. innerCloseGuide writes 1 there.
        int val = RecordManager.Instance.mPlayerData.GetInt("guide" + guideId, 0);
        return val != 0;
    }

    /// <summary>
    /// 跳转到引导位置
    /// </summary>
    /// <param name="step">步骤</param>
    public void jumpToGuideProgress(int step)
    {
        if (!GConfig.GUIDE)
            return;

        TableGuide table = TableManager.GetInstance().GetDataByKey(typeof(TableGuide), step) as TableGuide;
        // Unlike setGuideProgress, this can move progress backwards, and it leaves the backup
        // unchanged.
        guideProgress = table.Step;
    }

    /// <summary>
    /// 是否正在引导中
    /// </summary>
    public bool isGuiding()
    {
        return currentGuideId != 0;
    }

    /// <summary>
    /// 显示故事引导
    /// </summary>
    /// <param name="guideId">故事ID</param>
    public bool showGuide(int guideId, bool pauseGame, GameObject targetObject = null)
    {
        if (!GConfig.GUIDE)
            return false;

        TableGuide data = TableManager.GetInstance().GetData<TableGuide>(guideId);
        if (null == data)
            return false;

        expertGuide = (data.Step == 0);//特殊id为0的引导才存储完成进度
        if (expertGuide)
        {
            //检查此引导是否完成
            if (isExtraGuideFinish(guideId))
            {
                return false;
            }
        }
        else
        {
            if (data.Step <= guideProgress)
            {
                return false;
            }
        }

        // This check comes before progress is raised, so a rejected call leaves guideProgress
        // unchanged.
        if (currentGuideId != 0)
        {
            LogManager.GetInstance().LogError("guide is running guideId=" + currentGuideId, LogManager.ModuleFilter.Guide);
            return false;
        }

        if (!expertGuide)
        {
            //特殊引导不需要更改进度，否则返回游戏时不会触发功能开启剧情
            guideProgress = data.Step;
        }

        currentGuideId = guideId;

        // These flags are reset for each guide that starts.
        initWindow = true;
        windowInited = false;
        detectFlag = false;
        // MaskNext > 0 lets a click on the mask advance to the next step.
        nextStepWithMask = (data.MaskNext > 0);

        guideParticleName = "Anim/guide_click";

        // The event mask and the disabled UI mask stay in place until innerCloseGuide reverses
        // them.
        GRoot.Instance.eventMask.show(true);
        GRoot.Instance.isEnableAllUIMask = false;

        if (data.Delay > 0)
        {
            // The method returns true at once, while the window or script appears only after Delay
            // seconds.
            GRoot.Instance.StartCoroutine(showGuide(data, pauseGame, targetObject));
        }
        else
        {
            if (pauseGame)
            {
                GRoot.Instance.pause();
            }
            DamageInfoManager.Instance.show(false);
            HeadInfoManager.Instance.show(false);
            // A Script shorter than 2 characters counts as none, so GuideWindow opens with a mask
            // on targetObject. Otherwise SitcomSystem runs the script with targetObject bound to
            // "target".
            if (string.IsNullOrEmpty(data.Script) || data.Script.Length < 2)
            {
                maskObj = targetObject;
                canActiveMask = true;
                WindowManager.Instance.showWindow("GuideWindow", true, "CT", new WindowManager.OnWindowLoadFinish(this.onWindowLoadFinish));
            }
            else
            {
                SitcomSystem.Instance.GuideTrigger(data.Script, null, "target", targetObject);
            }
        }
        return true;
    }
    public bool showGuide(int guideId)
    {
        // This overload always pauses the game.
        return showGuide(guideId, true);
    }

    // 延迟展示新手引导
    IEnumerator showGuide(TableGuide data, bool pauseGame, GameObject targetObject)
    {
        // The id is captured before the wait; if the guide was closed or replaced meanwhile, the
        // delayed display is dropped.
        int guideId = currentGuideId;
        yield return new WaitForSeconds(data.Delay);
        if (currentGuideId != guideId)
            yield break;

        if (pauseGame)
        {
            GRoot.Instance.pause();
        }
        DamageInfoManager.Instance.show(false);
        HeadInfoManager.Instance.show(false);
        if (string.IsNullOrEmpty(data.Script) || data.Script.Length < 2)
        {
            maskObj = targetObject;
            canActiveMask = true;
            WindowManager.Instance.showWindow("GuideWindow", true, "CT", new WindowManager.OnWindowLoadFinish(this.onWindowLoadFinish));
        }
        else
        {
            SitcomSystem.Instance.GuideTrigger(data.Script, null, "target", targetObject);
        }
    }

    /// <summary>
    /// 进行下一步
    /// </summary>
    private bool nextStep()
    {
        if (!GConfig.GUIDE)
            return true;

        // With no running guide, or while SkillButton.m_IsGuideSkiller is set, the method reports
        // true without advancing.
        if ((currentGuideId == 0) || SkillButton.m_IsGuideSkiller)
            return true;

        GuideWindow ui = WindowManager.Instance.findWindow("GuideWindow") as GuideWindow;
        ui.reset();

        // The result is whatever SitcomSystem reports for the next action.
        return SitcomSystem.Instance.playNextAction();
    }

    /// <summary>
    /// 关闭故事引导
    /// </summary>
    public void closeGuide()
    {
        if (currentGuideId == 0)
            return;

        TableGuide data = TableManager.GetInstance().GetDataByKey(typeof(TableGuide), currentGuideId) as TableGuide;
        // Only rows with Sync == 1 send progress to the server when closing.
        if (data.Sync == 1)
        {
            //关闭的时候，同步到服务器
            syncGuideProgress();
        }

        innerCloseGuide();
    }

    private void innerCloseGuide()
    {
        if (currentGuideId == 0)
            return;
        maskObj = null;
        maskObjects.Clear();

        // This undoes what showGuide set up: it resumes the game, removes the event mask,
        // re-enables UI masks and shows the popups again.
        GRoot.Instance.play();
        GRoot.Instance.eventMask.show(false);
        GRoot.Instance.isEnableAllUIMask = true;
        DamageInfoManager.Instance.show(true);
        HeadInfoManager.Instance.show(true);

        WindowManager.Instance.closeWindow("GuideWindow");

        SitcomSystem.Instance.EndSitcom();
        // currentGuideId is cleared only after this, so the completion key uses the closing
        // guide's id.
        if (expertGuide)
        {
            RecordManager.Instance.mPlayerData.SetInt("guide" + currentGuideId, 1);
        }

        currentGuideId = 0;
    }

    /// <summary>
    /// 显示遮罩，遮罩区域透明
    /// </summary>
    /// <param name="bt">要镂空的按钮</param>
    /// <param name="nm">可否直接关闭遮罩</param>
    public void showMask(GameObject bt, bool nm = true)
    {
        // canActiveMask is passed to GuideWindow.showMask and tells it whether the mask may be
        // closed directly.
        canActiveMask = nm;
        maskObj = bt;
        // A click handler is added only when the control has a collider, since otherwise it
        // receives no clicks. Any earlier handler is removed first, so repeated calls for the
        // same control advance only once.
        if (null != bt && null != bt.collider)
        {
            UIEventListener.Get(bt).onClick -= onBtClick;
            UIEventListener.Get(bt).onClick += onBtClick;
        }
        WindowManager.Instance.showWindow("GuideWindow", true, "CT", new WindowManager.OnWindowLoadFinish(this.onWindowLoadFinish));
    }

    /// <summary>
    /// 显示遮罩，遮挡区域
    /// </summary>
    /// <param name="bts"></param>
    /// <param name="nm"></param>
    public void showMasks(GameObject[] bts, bool nm = true)
    {
        for (int i = 0, cnt = bts.Length; i < cnt; ++i)
        {
            GameObject bt = bts[i];
            UIEventListener.Get(bt).onClick -= onBtClick;
            UIEventListener.Get(bt).onClick += onBtClick;
        }
        // These controls are masked by onWindowLoadFinishM, which reads them from maskObjects
        // rather than from bts.
        WindowManager.Instance.showWindow("GuideWindow", true, "CT", new WindowManager.OnWindowLoadFinish(this.onWindowLoadFinishM));       
    }

    /// <summary>
    /// 显示遮罩，镂空区域
    /// </summary>
    /// <param name="name"></param>
    /// <param name="nm"></param>
    public void showDetectMask(string name, bool nm = true, float timeout = 0, int closeAct = 0)
    {
        // Runs on GRoot, since GuideSystem is not a MonoBehaviour.
        GRoot.Instance.StartCoroutine(detectObject(name, nm, timeout, closeAct));
    }

    /// <summary>
    /// 开始探测对象，在对象探测成功后，显示相应的遮罩
    /// </summary>
    /// <param name="objName">对象名称</param>
    /// <param name="nm">可否直接关闭遮罩</param>
    IEnumerator detectObject(string objName, bool nm, float timeout, int closeAct)
    {
        int guideId = currentGuideId;
        bool found = true;
        // Names separated by '|', such as "BtnA|BtnB", are searched for one after another.
        string[] objNames = objName.Split('|');
        for (int i = 0, cnt = objNames.Length; i < cnt && found; ++i)
        {
            GameObject _obj = null;
            // realtimeSinceStartup keeps polling working while the game is paused. Each name is
            // checked about every 0.5 s, and the elapsed time restarts for each name.
            float timepassed = Time.realtimeSinceStartup;
            float timecount = 0.0f;
            while (null == _obj && found)
            {
                float newSec = Time.realtimeSinceStartup;
                if ((newSec - timepassed) < 0.5f)
                {
                    yield return new WaitForEndOfFrame();
                    continue;
                }
                else
                {
                    timecount += newSec - timepassed;
                    timepassed = newSec;
                }
                _obj = GameObject.Find(objNames[i]);
                // An object whose collider is disabled counts as not found yet.
                if (null != _obj && !_obj.collider.enabled)
                {
                    _obj = null;
                }

                // With timeout 3, the search gives up at the first check made after more than 3 s
                // on the current name. Later names are not searched.
                if (timeout > 0 && timecount > timeout)
                {
                    found = false;
                    break;
                }
            }

            maskObjects.Add(_obj);
        }

        // 等待对象稳定保证动画执行完（比如机甲动画）
        // 先做这种等待避免机甲动画执行完后引导箭头位置偏移
        if (found && 0 != Time.timeScale)
        {
            WaitForSeconds sec = new WaitForSeconds(0.1f);
            for(int j=0; j<maskObjects.Count; j++)
            {
                Transform tf = maskObjects[j].transform;
                Vector3 pos = tf.position;
                Vector3 scale = tf.lossyScale;
                while(true)
                {
                    yield return sec;
                    float ratio = Mathf.Abs(scale.x / tf.lossyScale.x);
                    if((pos - tf.position).sqrMagnitude <0.01f && (ratio>0.9&&ratio<1.1))
                    {
                        break;
                    }
                    pos = tf.position;
                    scale = tf.lossyScale;
                }
            }
        }

        // If the guide was closed or replaced while the search ran, the collected objects are
        // discarded.
        if (currentGuideId != guideId)
        {
            maskObjects.Clear();
            yield break;
        }

        if (found)
        {
            showMasks(maskObjects.ToArray(), nm);
            detectFlag = true;
        }
        else
        {
            // On timeout, closeAct 0 closes the guide, which may sync progress. Any other value is
            // passed to SitcomSystem as an action to run instead.
            if(closeAct == 0)
            {
                closeGuide();
            }
            else
            {
                maskObjects.Clear();
                SitcomSystem.Instance.activeAction(closeAct);
            }
        }
    }

    private void onBtClick(GameObject bt)
    {
        // Handlers stay on controls after a guide ends, so clicks with no guide running are
        // ignored.
        if (currentGuideId == 0)
            return;

        nextStep();
    }

    private void onWindowLoadFinish(Window wd)
    {
        GuideWindow gw = wd as GuideWindow;
        TableGuide data = TableManager.GetInstance().GetDataByKey(typeof(TableGuide), currentGuideId) as TableGuide;
        // Positions and sizes are measured through the main camera, and z is zeroed for the
        // window. maskObj is then cleared so a later window load does not mask it again.
        if (null != maskObj)
        {
            Vector3 center = GHelper.getGameObjectWordPos(maskObj, GRoot.Instance.mainCamera);
            center.z = 0;
            Vector3 size = GHelper.getGameObjectWordSize(maskObj, GRoot.Instance.mainCamera);
            gw.showMask(center, size, canActiveMask);
            maskObj = null;
        }

        // A Tip of 0 means no tip; otherwise the text is looked up through GHelper.id2Str.
        if (0 != data.Tip)
        {
            gw.showTip(GHelper.id2Str(data.Tip), false);
        }
    }

    private void onWindowLoadFinishM(Window wd)
    {
        List<Vector3> objPosFilter = new List<Vector3>();
        List<Vector3> objScaleFilter = new List<Vector3>();
        GuideWindow gw = wd as GuideWindow;
       
        TableGuide data = TableManager.GetInstance().GetDataByKey(typeof(TableGuide), currentGuideId) as TableGuide;
        for (int i = 0, cnt = maskObjects.Count; i < cnt; ++i)
        {            
            Vector3 center = GHelper.getGameObjectWordPos(maskObjects[i], GRoot.Instance.mainCamera);
            center.z = 0;
            Vector3 size = GHelper.getGameObjectWordSize(maskObjects[i], GRoot.Instance.mainCamera);
            objPosFilter.Add(center);
            objScaleFilter.Add(size);
        }
        gw.showMask(objPosFilter.ToArray(), objScaleFilter.ToArray());
        if (0 != data.Tip)
        {
            gw.showTip(GHelper.id2Str(data.Tip), false);
        }
        // Cleared so the next detectObject run starts from an empty list.
        maskObjects.Clear();
    }

    /// <summary>
    /// 显示提示信息
    /// </summary>
    /// <param name="txt">文本</param>
    /// <param name="snd">语音</param>
    public void showTip(string txt, bool snd)
    {        
        GuideWindow ui = WindowManager.Instance.findWindow("GuideWindow") as GuideWindow;
        ui.showTip(txt, snd);
    }

    public void showTimer(float sec, GuideWindow.OnTimerCallback cb)
    {
        GuideWindow ui = WindowManager.Instance.findWindow("GuideWindow") as GuideWindow;
        ui.setTimer(sec, cb);
    }

    public void showFade(float from, float to, float dur, GuideWindow.OnFadeCallback cb)
    {
        GuideWindow gw = WindowManager.Instance.findWindow("GuideWindow") as GuideWindow;
        gw.fade(from, to, dur, cb);
    }
    /// <summary>
    /// 显示背景
    /// </summary>
    /// <param name="show"></param>
    public void showBackground(bool show, string name = null)
    {
        if (null == bgClone)
        {
            // GameObject.Find only finds active objects, so the reference is kept after hiding,
            // which lets a later show reactivate the same object. Showing clears the reference.
            bgClone = GameObject.Find(name);
        }
        if (null != bgClone)
        {
            bgClone.SetActive(show);
        }
        if (show)
            bgClone = null;
    }

    public void showBackEffect(bool show)
    {
        GuideWindow ui = WindowManager.Instance.findWindow("GuideWindow") as GuideWindow;
        ui.showBackEffect(show);
    }

    /// <summary>
    /// 备份指引进度
    /// </summary>
    private void backGuideProgress()
    {
        if (!GConfig.GUIDE)
            return;

        backupGuideProgress = guideProgress;
    }

    /// <summary>
    /// 恢复指引进度
    /// </summary>
    public void recoverGuideProgress()
    {
        if (!GConfig.GUIDE)
            return;

        guideProgress = backupGuideProgress;
    }

    /// <summary>
    /// 同步到服务器
    /// </summary>
    public void syncGuideProgress()
    {
        if (!GConfig.GUIDE)
            return;
        // Step 0 guides are tracked only in the player record and are never sent to the server.
        if (expertGuide)
            return;

        // The backup is taken before sending, so recoverGuideProgress returns to the last value
        // sent.
        backGuideProgress();

        com.elvitix.mo.message.CSSetGuidStep req = PacketDistributed.CreatePacket(MessageID.CSSetGuidStep) as CSSetGuidStep;
        req.Step = guideProgress;
        UModule.Net.NetworkManager.Instance.SendToGameServer(10313, req, 0);
    }
}
