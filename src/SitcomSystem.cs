/*
 * Loads a cutscene script, an XML document of ACTION nodes, builds one Action object per node and
 * runs them on a timeline that update() advances. play and the Trigger methods set sitcomid and
 * call runScript, which may first load a stage prefab and then schedules the nodes that carry
 * TIME. When an action finishes it calls runNextAction, which either ends the cutscene, parks its
 * NEXTID list for playNextAction, or schedules those ids at once through activeAction. EndSitcom
 * tears everything down, restores UI, audio and battle state, and fires the stored completion
 * callback. The value of sitcomid records both whether a cutscene is running and which entry point
 * started it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using ElviTix.TableUtility;
using UnityEngine;

public class SitcomSystem
{
    /// <summary>
    /// 战斗触发类型
    /// </summary>
    public enum BattleTriggerType
    {
        Start = 0,
        BattleBegin,
        BattleEnd,
        BattleFailed,
        Statement,
    }

    /// <summary>
    /// 剧情触发类型
    /// </summary>
    public enum SitcomTriggerType
    {
        Position = 1,
        Battle,
        Condition,
        Guide,
    };

    public delegate void OnSitcomComplete();
    /// <summary>
    /// Base of every script action. runScript fills the fields from the node's attributes, and
    /// comparing by actionTime lets the pending list be sorted into firing order.
    /// </summary>
    public abstract class Action : IComparable<Action>
    {
        /// <summary>
        /// Value of the ID attribute; only actions that have one can be reached through NEXTID.
        /// </summary>
        public int actionid;
        public bool isEnd;
        public bool isInteractive;
        /// <summary>
        /// Elapsed seconds at which update fires the action; taken from TIME, or set by
        /// activeAction to the current time plus actionDelayTime.
        /// </summary>
        public float actionTime;
        public float actionDelayTime;
        /// <summary>
        /// Comma-separated action ids from NEXTID, such as "3,5".
        /// </summary>
        public string nextAction;
        public XmlNode xml;
        public string action;
        public string actor;
        public string param;
        // The same fields under the names the actions read: ACT, PARAM (JSON) and ACTOR.
        public string action_name { get { return action; } }
        public string actionType { get { return action; } }
        public string action_value { get { return param; } }
        public string actionData { get { return param; } }
        public string evt { get { return actor; } }
        public string target { get { return actor; } }
        public abstract void runAction();

        /// <summary>
        /// The checks run in order: END wins over INTERACTIVE, and INTERACTIVE wins over NEXTID.
        /// With none of them set, the chain simply stops.
        /// </summary>
        protected void runNextAction()
        {
            if (isEnd)
            {
                Instance.EndSitcom();
            }
            else if (isInteractive)
            {
                // Replaces any list parked earlier; the ids wait here until playNextAction is
                // called.
                Instance.nextActions = nextAction;
            }
            else if (nextAction != null)
            {
                var actionIDs = nextAction.Split(',');
                for (int i = 0, imax = actionIDs.Length; i < imax; ++i )
                {
                    // int.Parse throws on an empty or non-numeric entry, and activeAction ignores
                    // ids that have no matching action.
                    Instance.activeAction(int.Parse(actionIDs[i]));
                }
            }
        }

        public int CompareTo(Action other)
        {
            return actionTime.CompareTo(other.actionTime);
        }
    }

    /// <summary>
    /// 0 means nothing is running. play stores a positive table id, SitcomTrigger stores 99999,
    /// GuideTrigger stores -1 and BiographyTrigger stores -2. Only positive values get the music,
    /// UI and battle-actor handling at start and end.
    /// </summary>
    private int sitcomid = 0;
    /// <summary>
    /// Seconds elapsed since the cutscene started; 0 also serves as the idle flag that update
    /// checks.
    /// </summary>
    private float currentTime = 0;
    private float startTime = 0;
    /// <summary>
    /// Pending actions, kept sorted by actionTime so that the head is always the next one due.
    /// </summary>
    private List<Action> actions = new List<Action>();
    private XmlDocument xmlDoc = null;
    /// <summary>
    /// Every action that has an ID, keyed by that id, so activeAction can schedule it on demand,
    /// even more than once.
    /// </summary>
    private Dictionary<int, Action> activeActions = new Dictionary<int, Action>();
    private Dictionary<string, object> parameters = new Dictionary<string, object>();
    private SkipAction skipAction = null;

    private GameObject sitcomStage = null;
    private GameObject lookTarget = null;
    private GameObject staticStage = null;
    /// <summary>
    /// NEXTID list held back by an interactive action until playNextAction runs it.
    /// </summary>
    private string nextActions = null;
    private string sitcomPath = null;
    private SitcomSystem.OnSitcomComplete onComplete = null;

    /// <summary>
    /// Returns the first camera that Unity lists in Camera.allCameras.
    /// </summary>
    public GameObject getScreen()
    {
        var cameras = Camera.allCameras;
        return cameras[0].gameObject;
    }

    public GameObject getLookTarget()
    {
        if (lookTarget == null)
        {
            lookTarget = new GameObject("lookTarget");
        }
        return lookTarget;
    }

    /// <summary>
    /// Valid only while a script with a RES attribute is running, since staticStage is set only in
    /// that case.
    /// </summary>
    public Transform sitcomStageTransform
    {
        get
        {
            return staticStage.transform;
        }
    }

    public Transform mRoot
    {
        get { return sitcomStageTransform; }
    }
    //获得
    public object getParam(string key)
    {
        // parameters is null only during restart, so lookups made then return null instead of
        // throwing.
        if (parameters == null || !parameters.ContainsKey(key)) return null;
        return parameters[key];
    }

    //设置
    public void setParam(string key , object o)
    {
        parameters[key] = o;
    }

    //开始
    public void init()
    {
    }

    //更新
    public void update()
    {
        //如果当前未处于播放状态则返回
        if (currentTime == 0)
        {
            return;
        }

        // Elapsed time is wall-clock time from realtimeSinceStartup, so it keeps advancing even
        // when Time.timeScale is zero.
        currentTime = Time.realtimeSinceStartup - startTime;

        if (actions.Count > 0)
        {
            var action = actions[0];

            // Fires every due action in order. A running action may call activeAction, which sorts
            // new entries in, so the head is re-read on each pass; an action scheduled with zero
            // delay therefore runs in this same update. If an action ends the cutscene, actions is
            // cleared and the count check breaks the loop.
            while (action.actionTime <= currentTime)
            {
                actions.RemoveAt(0);
                action.runAction();
                if (actions.Count < 1)
                {
                    break;
                }

                action = actions[0];
            }
        }
    }

    public bool activeAction(int actionid)
    {
        if (!activeActions.ContainsKey(actionid)) return false;
        var action = activeActions[actionid];
        if (action == null)
        {
            return false;
        }

        // Example: with currentTime at 2.5 and DELAY 0.5, the action fires once elapsed time
        // reaches 3.0.
        action.actionTime = currentTime + action.actionDelayTime;
        actions.Add(action);
        // List.Sort is not stable, so actions with equal times may fire in either order.
        actions.Sort();

        return true;
    }

    /// <summary>
    /// 结束剧情
    /// </summary>
    public void EndSitcom()
    {
        // Makes repeated calls harmless once the cutscene has ended.
        if (sitcomid == 0) return;

        if (sitcomStage != null)
        {
            // 如果存在动态剧情场景则销毁
            GameObject.Destroy(sitcomStage);
            sitcomStage = null;
        }

        if (lookTarget != null)
        {
            GameObject.Destroy(lookTarget);
            lookTarget = null;
        }

        // 如果存在临时剧情场景则销毁
        if (staticStage != null)
        {
            GameObject.Destroy(staticStage);
            staticStage = null;
        }

        //如果时剧情剧情则播放背景音
        if (sitcomid > 0)
        {
            AudioSystem.Instance.playBackgroundMusic();
        }

        // An object that the script stored under "i.background" is re-enabled on exit.
        GameObject background = SitcomSystem.Instance.getParam("i.background") as GameObject;
        if (background != null)
        {
            background.SetActive(true);
        }

        // 清理界面
        clearSitcom();

        // 复制sitcomid
        int oldsitcomid = sitcomid;

        // 清理数据
        sitcomid = 0;
        // Zeroing currentTime puts update back into its idle state.
        currentTime = 0;
        xmlDoc = null;
        skipAction = null;
        actions.Clear();
        activeActions.Clear();
        // This is null only when restart has moved the dictionary aside so that it survives the
        // teardown.
        if (parameters != null)
        {
            parameters.Clear();
        }

        DropManager.Instance.resume();

        BattleSceneManager battleScene = BattleSceneManager.GetInstance();
        if (null != battleScene)
        {
            // Resuming and showing actors happens for positive ids only, while the battle camera
            // is re-enabled whenever a battle scene exists.
            if (oldsitcomid > 0)
            {
                battleScene.ResumeActors();
            }
            
            if (oldsitcomid > 0)
            {
                battleScene.ShowActors(true);
            }
            
            BattleCameraDummy gameCamera = BattleCameraDummy.GetInstance();
            if (null != gameCamera)
            {
                gameCamera.EnableCamera(true);
            }
        }

        WindowManager.Instance.showUI(true);

        WindowManager.Instance.closeWindow("SitcomMainWindow");
        WindowManager.Instance.closeWindow("SitcomDilalogWindow");
        WindowManager.Instance.closeWindow("SitcomMaskWindow");
        
        // The callback runs last, after sitcomid is already 0 and the cutscene windows are closed;
        // the field is cleared right after it.
        if( onComplete != null )
            onComplete();
        onComplete = null;
    }

    private void clearSitcom()
    {
        GameObject[] tags = GameObject.FindGameObjectsWithTag("Sitcom");
        for (int i = 0, imax = tags.Length; i < imax; ++i)
        {
            GameObject.Destroy(tags[i]);
        }
    }

    public void deinit()
    {

    }

    // The system under the names other callers use.
    public static SitcomSystem CCinema { get { return Instance; } }
    public static SitcomSystem GetInstance() { return Instance; }
    public static SitcomSystem Lunch { get { return Instance; } }
    public static SitcomSystem S { get { return Instance; } }
    static private SitcomSystem s_instance;
    public static SitcomSystem instance { get { return Instance; } }
    /// <summary>
    /// The instance is created on first access, and every alias above returns this same object.
    /// </summary>
    public static SitcomSystem Instance
    {
        get
        {
            if (s_instance != null)
            {
                return s_instance;
            }

            return s_instance = new SitcomSystem();
        }
    }

    public bool isPlaying()
    {
        // True for any running cutscene, including the negative guide and biography ids;
        // isSitcomPlaying is true only for positive ids.
        return !(sitcomid == 0);
    }

    public bool isSitcomPlaying()
    {
        return sitcomid > 0;
    }

    public void skip()
    {
        // Without a skip node, the cutscene ends at once. With one, pending actions are dropped
        // and the skip node's own END or NEXTID decides what follows. Only the last skip node
        // parsed is kept, and it can be used only once.
        if (skipAction != null)
        {
            WindowManager.Instance.closeWindow("SitcomMainWindow");
            WindowManager.Instance.closeWindow("SitcomDilalogWindow");
            WindowManager.Instance.closeWindow("SitcomMaskWindow");
            actions.Clear();
            skipAction.runAction();
            skipAction = null;
        }
        else
        {
            EndSitcom();
        }
    }

    public bool play(int id)
    {
        // Refuses id 0, and refuses any request while another cutscene of any kind is running.
        if (id == 0 || sitcomid != 0)
        {
            LogManager.GetInstance().LogError(string.Concat("sitcom is running or id is invalid cur id=", sitcomid), LogManager.ModuleFilter.Sitcom);
            return false;
        }

        var data = TableManager.GetInstance().GetDataByKey(typeof(TableSitcomTrigger), id) as TableSitcomTrigger;
        if (data == null)
        {
            return false;
        }

        // sitcomid is set before runScript so that its positive value turns on the UI and music
        // changes there.
        sitcomid = id;
        runScript(data.references);

        return true;
    }

    public bool playNextAction()
    {
        if (sitcomid == 0)
        {
            return false;
        }

        // Returns false when no interactive action has parked a list; a parked list is used only
        // once.
        if (nextActions == null)
        {
            return false;
        }

        var actionIDs = nextActions.Split(',');
        for (int i = 0, imax = actionIDs.Length; i < imax; ++i)
        {
            activeAction(int.Parse(actionIDs[i]));
        }
        nextActions = null;

        return true;
    }

    public void restart()
    {
        // EndSitcom clears both parameters and sitcomid. Moving the dictionary aside and restoring
        // the id afterwards keeps both for the rerun, while the rest of the teardown runs in full.
        var paramBackup = parameters;
        parameters = null;
        int backupTempSitcomid = sitcomid;
        EndSitcom();
        parameters = paramBackup;
        sitcomid = backupTempSitcomid;

        // The reload waits until the end of the frame, by which time the objects destroyed in
        // EndSitcom are gone.
        GRoot.Instance.StartCoroutine(reRunScript(sitcomPath));
    }

    private IEnumerator reRunScript(string script)
    {
        yield return new WaitForEndOfFrame();
        runScript(script);
    }

    private void runScript(string path)
    {
        // The path is stored even when it is empty, so restart reloads whatever was last
        // requested.
        sitcomPath = path;
        if (string.IsNullOrEmpty(path))
        {
            LogManager.GetInstance().LogError("sitcom table error sitcomid=" + sitcomid, LogManager.ModuleFilter.Sitcom);
            return;
        }
        // The asset is loaded synchronously and handed straight to the load handler; the extra
        // arguments are not used.
        onLoadScriptFinish(ResManager.Instance.loadAssetSync(path, ResManager.ResideType.None), null, null, null);
    }

    private void onLoadScriptFinish(UnityEngine.Object resource, object extra = null, object extra1 = null, object extra2 = null)
    {
        runScript(resource as TextAsset);
    }

    private void runScript(TextAsset msg)
    {
        // Only positive ids stop the music, pause drops, hide the normal UI and open the main
        // cutscene window.
        if (sitcomid > 0)
        {
            AudioSystem.Instance.stopBackgroundMusic();
            DropManager.Instance.pause();
            WindowManager.Instance.showUI(false);
            
            WindowManager.Instance.showWindow("SitcomMainWindow", true, "CT1", null, null, false);
        }
        xmlDoc = new XmlDocument();
        // A null resolver stops the parser from fetching external DTDs or entities.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(msg.text);
        // A RES attribute on the root element names a stage prefab, which is loaded and placed
        // before the actions are parsed.
        XmlNode temp = xmlDoc.DocumentElement.Attributes["RES"];
        if (temp != null)
        {
            // 剧情会生成自己的摄像机和场景
            onSitcomResLoadFinish(ResManager.Instance.loadSync(temp.Value, ResManager.ResideType.None), xmlDoc);
        }
        else
        {
            runScript(xmlDoc);
        }
    }

    private void runScript(XmlDocument doc)
    {
        XmlNodeList list = doc.SelectNodes("/SITCOM/PLAY/ACTION");
        foreach (XmlNode node in list)
        {
            // TYPE and ACT are read without a null check, so every ACTION node is expected to
            // carry both.
            string actionType = node.Attributes["TYPE"].Value;
            Action action = createAction(actionType);
            if (action == null)
            {
                continue;
            }

            action.xml = node;

            //剧情脚本中的ID剧情动作ID
            var subNode = node.Attributes["ID"];
            if (subNode != null)
            {
                action.actionid = int.Parse(subNode.Value);
                // A later node with the same ID replaces the earlier one in activeActions.
                activeActions[action.actionid] = action;
            }

            subNode = node.Attributes["ACT"];
            action.action = subNode.Value;

            subNode = node.Attributes["ACTOR"];
            if (subNode != null)
            {
                action.actor = subNode.Value;
            }

            subNode = node.Attributes["PARAM"];
            if (subNode != null)
            {
                action.param = subNode.Value;
            }

            subNode = node.Attributes["DELAY"];
            if (subNode != null)
            {
                action.actionDelayTime = float.Parse(subNode.Value, CultureInfo.InvariantCulture);
            }
            
            subNode = node.Attributes["END"];
            if (subNode != null)
            {
                action.isEnd = bool.Parse(subNode.Value);
            }

            subNode = node.Attributes["INTERACTIVE"];
            if (subNode != null)
            {
                action.isInteractive = bool.Parse(subNode.Value);
            }

            subNode = node.Attributes["NEXTID"];
            if (subNode != null)
            {
                action.nextAction = subNode.Value;
            }

            // Only nodes with TIME are scheduled at start; the rest run only when some NEXTID
            // names their ID.
            subNode = node.Attributes["TIME"];
            if (subNode != null)
            {
                action.actionTime = float.Parse(subNode.Value, CultureInfo.InvariantCulture);
                actions.Add(action);
            }
        }
        actions.Sort();

        // Starting at 0.01 rather than 0 keeps currentTime off the idle value, and startTime is
        // backdated to match, so elapsed time continues from 0.01.
        currentTime = 0.01f;
        startTime = Time.realtimeSinceStartup - currentTime;

        //避免延迟
        this.update();
    }

    private Action createAction(string type)
    {
        string t = type;
        switch (t)
        {
            case "gameobject":
                return new SitcomGameObject();
            case "camera":
                return new SitcomCamera();
            case "dialog":
                return new SitcomDialog();
            case "dummy":
                return new SitcomDummy();
            case "battle":
                return new SitcomBattle();
            case "screen":
                return new SitcomScreen();
            case "effect":
                return new SitcomEffect();
            case "guide":
                return new SitcomGuide();
            case "helper":
                return new SitcomHelper();
            case "sound":
                return new SitcomSound();
            case "skip":
                // The skip node is created like any other action but is also remembered in
                // skipAction for skip().
                return this.skipAction = new SkipAction();
        }
        // Unknown types are logged, and their nodes are skipped by the caller.
        LogManager.GetInstance().LogError("sitcom not support action type" + type, LogManager.ModuleFilter.Default);
        return null;
    }

    private void onSitcomResLoadFinish(GameObject resource, object extra = null, object extra1 = null, object extra2 = null)
    {
        staticStage = resource;
        // Moves the stage to the scene root and resets it to the origin at unit scale.
        staticStage.transform.parent = null;
        staticStage.transform.localPosition = Vector3.zero;
        staticStage.transform.localRotation = Quaternion.identity;
        staticStage.transform.localScale = Vector3.one;
        runScript(extra as XmlDocument);

        // Each active camera inside the stage is fitted to the game viewport given by UILayout.
        var allChildCamera = staticStage.GetComponentsInChildren<Camera>();
        Camera cam;
        for (int i = 0, imax = allChildCamera.Length; i < imax; ++i)
        {
            cam = allChildCamera[i];
            cam.pixelRect = UILayout.getGameCameraViewport();
        }
    }

    public bool BattleTrigger(SitcomSystem.BattleTriggerType triggertype, SitcomSystem.OnSitcomComplete onComplete = null)
    {
        // Gives up early when cutscenes are disabled in config, when battle cutscenes are skipped,
        // or when the relevant battle state is above 2.
        if (!GConfig.SITCOM)
        {
            return false;
        }

        if (DataManager.Instance.fbData.skipBattleSitcom)
        {
            return false;
        }

        FBData fbdata = DataManager.Instance.fbData;

        switch (fbdata.currentScene.instanceId)
        {
            case 401:
                if ((int)SkyPath.instance.curFloor > 0)
                {
                    return false;
                }
                break;
            default:

                // The state checked is the live battle scene's when it belongs to the player's
                // copy, and otherwise the stored copy info's.
                var copyInfo = fbdata.copyInfo((int)fbdata.playerCopyId);
                if (null == copyInfo)
                {
                    return false;
                }

                if (fbdata.currentBattleScene.copyId == fbdata.playerCopyId)
                {
                    if (DataManager.Instance.fbData.currentBattleScene.battleState > 2)
                    {
                        return false;
                    }
                }
                else
                {
                    if (copyInfo.battleState > 2)
                    {
                        return false;
                    }
                }

                break;
        }

        // The callback is stored only when a matching row is played.

        int battleType = BattleSceneManager.GetInstance().currentBattleType;
        // The trigger id combines trigger type and battle type 0, 1 or 2: Start gives 0,
        // BattleBegin gives 1, 3 or 5, BattleEnd gives 2, 4 or 6, BattleFailed gives 7, 8 or 9,
        // and Statement gives 10. Any other battle type leaves -1. Example: BattleEnd in battle
        // type 1 gives 4.
        int tiggerid = -1;
        switch (triggertype)
        {
            case SitcomSystem.BattleTriggerType.Start:
                tiggerid = 0;
                break;
            case SitcomSystem.BattleTriggerType.BattleBegin:
                if (battleType == 0)
                {
                    tiggerid = 1;
                }
                else if (battleType == 1)
                {
                    tiggerid = 3;
                }
                else if (battleType == 2)
                {
                    tiggerid = 5;
                }
                break;
            case SitcomSystem.BattleTriggerType.BattleEnd:
                if (battleType == 0)
                {
                    tiggerid = 2;
                }
                else if (battleType == 1)
                {
                    tiggerid = 4;
                }
                else if (battleType == 2)
                {
                    tiggerid = 6;
                }
                break;
            case SitcomSystem.BattleTriggerType.BattleFailed:
                if (battleType == 0)
                {
                    tiggerid = 7;
                }
                else if (battleType == 1)
                {
                    tiggerid = 8;
                }
                else if (battleType == 2)
                {
                    tiggerid = 9;
                }
                break;
            case SitcomSystem.BattleTriggerType.Statement:
                tiggerid = 10;
                break;
        }

        var datasPool = TableManager.GetInstance().GetDataPool(typeof(TableSitcomTrigger));
        // A row matches when its copy id is 0 or the player's copy, its type is Battle, and its
        // battletype equals the trigger id. The first match in pool order is played and its result
        // returned, without trying later rows.
        foreach (KeyValuePair<int, TableBase> item in datasPool)
        {
            TableSitcomTrigger sitcomData = item.Value as TableSitcomTrigger;
            if (sitcomData.triggercopyinstanceid != 0)
            {
                if (sitcomData.triggercopyinstanceid != (int)fbdata.playerCopyId)
                {
                    continue;
                }
            }

            if (sitcomData.sitcomtype != (int)SitcomSystem.SitcomTriggerType.Battle)
            {
                continue;
            }

            if (sitcomData.battletype != tiggerid)
            {
                continue;
            }

            return play(sitcomData.SitcomID, onComplete);
        }
        return false;
    }

    public bool ReviewTrigger(int id, SitcomSystem.OnSitcomComplete onComplete = null)
    {
        if (!GConfig.SITCOM)
        {
            return false;
        }

        return play(id, onComplete);
    }

    // Plays id with onComplete as its callback. A refused play (another cutscene running, or no
    // row) leaves the stored callback as it was.
    private bool play(int id, SitcomSystem.OnSitcomComplete onComplete)
    {
        // The callback is stored before play(id) because runScript runs the first update at once,
        // and an action there could already end the cutscene.
        var previousOnComplete = this.onComplete;
        this.onComplete = onComplete;
        if (play(id)) return true;
        this.onComplete = previousOnComplete;
        return false;
    }

    public bool GuideTrigger(string sitcomPath, SitcomSystem.OnSitcomComplete onComplete = null, params object[] param)
    {
        if (sitcomid != 0)
        {
            LogManager.GetInstance().LogError("sitcom is running id=" + sitcomid, LogManager.ModuleFilter.Sitcom);
            return false;
        }

        // param alternates keys and values: ("a", 1, "b", obj) stores "a" as 1 and "b" as obj.
        // They are set before the script loads, so its actions can read them through getParam.
        for (int i = 0, imax = param.Length; i < imax; i += 2)
        {
            parameters[param[i] as string] = param[i + 1];
        }

        // -1 marks a guide cutscene, so runScript leaves the UI and music alone, and EndSitcom
        // neither restarts music nor resumes battle actors.
        sitcomid = -1;
        this.onComplete = onComplete;
        runScript(sitcomPath);

        return true;
    }

    public bool SitcomTrigger(string sitcomPath, SitcomSystem.OnSitcomComplete onComplete = null)
    {
        if (sitcomid != 0)
        {
            LogManager.GetInstance().LogError("sitcom is running id=" + sitcomid, LogManager.ModuleFilter.Sitcom);
            return false;
        }

        // 99999 is positive, so this cutscene gets the same UI, music and actor handling as a
        // table cutscene.
        sitcomid = 99999;
        this.onComplete = onComplete;
        runScript(sitcomPath);

        return true;
    }

    public bool BiographyTrigger(string sitcomPath, SitcomSystem.OnSitcomComplete onComplete = null)
    {
        if (sitcomid != 0)
        {
            LogManager.GetInstance().LogError("sitcom is running id=" + sitcomid, LogManager.ModuleFilter.Sitcom);
            return false;
        }

        // -2, like -1, skips the UI, music and actor handling.
        sitcomid = -2;
        this.onComplete = onComplete;
        runScript(sitcomPath);

        return true;
    }

    /// <summary>
    /// Node of TYPE "skip"; when skip() runs it, it only continues the script according to its own
    /// attributes.
    /// </summary>
    private class SkipAction : Action
    {
        public SkipAction()
            : base()
        {
        }

        public override void runAction()
        {
            runNextAction();
        }
    }
}
