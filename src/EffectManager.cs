/*
 * Creates and tracks visual effects. Each play overload looks up a TableEffect row by id, copies
 * its fields into new Effect objects and hands each one to createEffect. createEffect either
 * reuses a pooled FxController for that id or builds a GameObject with the controller subclass
 * that matches the row's action type. Controllers report back through onPlayFinish when they stop
 * or are destroyed; that removes the effect from the playing list and either destroys the
 * controller or pools it for the next effect with the same id. pause and resume only change state
 * on the tracked Effect objects, and the controllers read that state every frame.
 */
using System.Collections.Generic;
using ElviTix.TableUtility;
using UnityEngine;

public class EffectManager
{
    /// <summary>
    /// Created lazily by Instance; every static accessor below returns this same object.
    /// </summary>
    private static EffectManager s_instance;
    /// <summary>
    /// Parent for scene effects and for pooled controllers; built in init and kept across scene
    /// loads.
    /// </summary>
    private Transform m_scenePoolNode;
    /// <summary>
    /// Parent for UI effects, placed under the UI window root in init.
    /// </summary>
    private Transform m_uiPoolNode;
    /// <summary>
    /// Controllers kept for reuse, keyed by effect resource id; onPlayFinish fills it for shared
    /// controllers and createEffect reads it.
    /// </summary>
    private OCach<int, FxController> m_poolFx = new OCach<int, FxController>();
    /// <summary>
    /// Effects between createEffect and onPlayFinish; pause and resume walk only this list.
    /// </summary>
    private List<Effect> m_listPlayingEffect = new List<Effect>();

    /// <summary>
    /// Must run before any effect is played: until then both pool nodes are null, and poolNode
    /// would hand out null, leaving effects at the scene root.
    /// </summary>
    public void init()
    {
        GameObject pool = new GameObject("Effects");
        // Keeps the scene effect root alive through scene loads, so pooled controllers under it
        // survive.
        GameObject.DontDestroyOnLoad(pool);
        m_scenePoolNode = pool.transform;
        pool = new GameObject("UIEffects");
        pool.transform.parent = GRoot.inst.WinRoot.transform;
        // Takes the window root's layer for this node only; the layers of effects placed under it
        // are set by FxController.changeLayer.
        pool.layer = GRoot.inst.WinRoot.layer;
        m_uiPoolNode = pool.transform;
        // Resets the local transform after reparenting, so the node sits at the window root's
        // origin with no extra rotation or scale.
        m_uiPoolNode.localPosition = Vector3.zero;
        m_uiPoolNode.localRotation = Quaternion.identity;
        m_uiPoolNode.localScale = Vector3.one;
    }

    /// <summary>
    /// Ids from 1000 to 2000 inclusive are UI effects: id 1500 goes to m_uiPoolNode, while 999 or
    /// 2001 go to m_scenePoolNode. Keep this range in step with isUIEffect.
    /// </summary>
    public Transform poolNode(int ef_id)
    {
        if (ef_id < 1000 || ef_id > 2000)
        {
            return m_scenePoolNode;
        }
        return m_uiPoolNode;
    }

    /// <summary>
    /// Uses the same inclusive 1000 to 2000 range as poolNode; pause and resume use it to leave UI
    /// effects running.
    /// </summary>
    private bool isUIEffect(int ef_id)
    {
        if (ef_id >= 1000 && ef_id <= 2000)
        {
            return true;
        }
        return false;
    }

    public void deinit()
    {

    }

    /// <summary>
    /// Once the list is emptied, pause, resume and onPlayFinish no longer find the effects that
    /// were playing.
    /// </summary>
    public void clear()
    {
        m_listPlayingEffect.Clear();
        m_poolFx.clear();
        GHelper.destroyChilds(m_scenePoolNode);
        GHelper.destroyChilds(m_uiPoolNode);
    }

    /// <summary>
    /// Builds the manager on first access and returns the same object afterwards.
    /// </summary>
    public static EffectManager Instance
    {
        get
        {
            if (null != s_instance)
            {
                return s_instance;
            }
            return s_instance = new EffectManager();
        }
    }


    // The manager under the names other callers use.
    public static EffectManager GetInstance() { return Instance; }
    public static EffectManager GetIntance() { return Instance; }
    public static EffectManager Instance_ { get { return Instance; } }
    public static EffectManager Newbee { get { return Instance; } }
    public static EffectManager Singleton { get { return Instance; } }
    public static EffectManager _instance { get { return Instance; } }
    public static EffectManager getInstance() { return Instance; }
    public static EffectManager inst { get { return Instance; } }
    public static EffectManager instance { get { return Instance; } }
    public static EffectManager mInstance { get { return Instance; } }
    public static EffectManager managerEffect { get { return Instance; } }
    public static EffectManager plat { get { return Instance; } }
    public static EffectManager sInstance { get { return Instance; } }

    public EffectManager()
    {
    }

    /// <summary>
    /// Only constructs an Effect; it is not tracked until it is played.
    /// </summary>
    public Effect allocEffect()
    {
        Effect ef = new Effect();
        return ef;
    }

    /// <summary>
    /// Returns size new Effects; a size of 0 gives an empty array.
    /// </summary>
    public Effect[] allocEffect(int size)
    {
        Effect[] efs = new Effect[size];
        for (int i = 0; i < size; ++i)
        {
            efs[i] = new Effect();
        }
        return efs;
    }

    /// <summary>
    /// Plays an Effect whose fields the caller has already filled in, by handing it directly to
    /// createEffect.
    /// </summary>
    public Effect play(Effect ef, object param = null, object sender = null)
    {
        createEffect(ef);
        return ef;
    }

    /// <summary>
    /// Plays the elements in array order and returns the same array.
    /// </summary>
    public Effect[] play(Effect[] efs, object param = null, object sender = null)
    {
        for (int i = 0; i < efs.Length; ++i)
        {
            play(efs[i], param, sender);
        }
        return efs;
    }

    // create effect
    public Effect play(int res_id, GameObject source, GameObject target, Effect.OnEffectCallback callback = null, object param = null, int layer = 0)
    {
        // res_id must name an existing TableEffect row, because data is read below without a null
        // check.
        TableEffect data = TableManager.GetInstance().GetDataByKey(typeof(TableEffect), res_id) as TableEffect;
        Effect ef = allocEffect();

        ef.m_config = data;
        ef.m_param = param;
        ef.m_resId = res_id;
        ef.m_action = (Effect.ActionType)data.ActionType;
        ef.m_path = data.ResPath;
        // A positive IsTargetSpawnActor swaps the roles, so the effect starts from the target and
        // is aimed at the source. Otherwise IsSourceRoot 1 makes the source its own target.
        if (data.IsTargetSpawnActor > 0)
        {
            ef.m_source = target;
            ef.m_target = source;
        }
        else
        {
            ef.m_source = source;
            ef.m_target = data.IsSourceRoot == 1 ? source : target;
        }
        ef.m_duration = data.Duration;
        ef.m_interval = data.Interval;
        ef.m_velocity = data.Velocity;
        ef.m_speedScale = 1;
        ef.m_mountPoint = data.MountType;
        ef.m_callback = callback;
        // The layer argument becomes the render queue that FxController.changeRenderQ applies.
        ef.m_renderQueue = layer;
        // Each table vector is an array read as x, y, z; an array with fewer than three entries
        // throws here.
        ef.m_initPos = new Vector3(data.SourceLocalPos[0], data.SourceLocalPos[1], data.SourceLocalPos[2]);
        ef.m_initRot = new Vector3(data.SourceLocalRot[0], data.SourceLocalRot[1], data.SourceLocalRot[2]);
        ef.m_initScale = new Vector3(data.SourceLocaScale[0], data.SourceLocaScale[1], data.SourceLocaScale[2]);
        // MountPoint1 picks the mount on the target, while MountType above picks the mount on the
        // source; the mount offsets that follow are applied relative to the target mount.
        ef.m_mountRoot = data.MountPoint1;
        ef.m_mountOffsetPos = new Vector3(data.MountLocalPos[0], data.MountLocalPos[1], data.MountLocalPos[2]);
        ef.m_mountOffsetRot = new Vector3(data.MounLocaltRot[0], data.MounLocaltRot[1], data.MounLocaltRot[2]);
        ef.m_mountOffsetScale = new Vector3(data.MounLocaScale[0], data.MounLocaScale[1], data.MounLocaScale[2]);
        createEffect(ef);
        return ef;
    }

    // A UI effect named by its Effect.EffectType id.
    public Effect play(Effect.EffectType res_id, GameObject source, GameObject target, Effect.OnEffectCallback callback = null, object param = null, int layer = 0)
    {
        return play((int)res_id, source, target, callback, param, layer);
    }

    // create AC effect
    public Effect play(int res_id, GameObject source, GameObject target, int targetMountPoint, Effect.OnEffectCallback callback = null, object param = null, int layer = 0)
    {
        // Same as the overload above except for the target mount. The caller's targetMountPoint
        // replaces MountPoint1, the offset position is zero and the offset scale is one, while the
        // offset rotation still comes from the table.
        TableEffect data = TableManager.GetInstance().GetDataByKey(typeof(TableEffect), res_id) as TableEffect;
        Effect ef = allocEffect();
        ef.m_config = data;
        ef.m_param = param;
        ef.m_resId = res_id;
        ef.m_action = (Effect.ActionType)data.ActionType;
        ef.m_path = data.ResPath;
        if (data.IsTargetSpawnActor > 0)
        {
            ef.m_source = target;
            ef.m_target = source;
        }
        else
        {
            ef.m_source = source;
            ef.m_target = data.IsSourceRoot == 1 ? source : target;
        }
        ef.m_duration = data.Duration;
        ef.m_interval = data.Interval;
        ef.m_velocity = data.Velocity;
        ef.m_speedScale = 1;
        ef.m_mountPoint = data.MountType;
        ef.m_callback = callback;
        ef.m_renderQueue = layer;
        ef.m_initPos = new Vector3(data.SourceLocalPos[0], data.SourceLocalPos[1], data.SourceLocalPos[2]);
        ef.m_initRot = new Vector3(data.SourceLocalRot[0], data.SourceLocalRot[1], data.SourceLocalRot[2]);
        ef.m_initScale = new Vector3(data.SourceLocaScale[0], data.SourceLocaScale[1], data.SourceLocaScale[2]);
        ef.m_mountRoot = targetMountPoint;
        ef.m_mountOffsetPos = Vector3.zero;
        ef.m_mountOffsetRot = new Vector3(data.MounLocaltRot[0], data.MounLocaltRot[1], data.MounLocaltRot[2]);
        ef.m_mountOffsetScale = Vector3.one;
        createEffect(ef);
        return ef;
    }
    // create effect
    // for each target
    public Effect[] play(int res_id, GameObject source, GameObject[] targets, Effect.OnEffectCallback callback = null, object param = null)
    {
        // Unlike the single-target overloads, this one checks the row; an unknown id is logged and
        // returns null.
        TableEffect data = TableManager.GetInstance().GetDataByKey(typeof(TableEffect), res_id) as TableEffect;
        if (data == null)
        {
            LogManager.GetInstance().LogError("not found effect id=" + res_id, LogManager.ModuleFilter.Effect);
            return null;
        }
        // One effect per target, except that IsSourceRoot 1 plays a single effect on the source.
        // For example, 3 targets give 3 effects, or 1 when IsSourceRoot is 1.
        int size = targets.Length;
        if (data.IsSourceRoot == 1)
        {
            size = 1;
        }

        // Reached with an empty targets array when IsSourceRoot is not 1; the caller gets null
        // rather than an empty array.
        if (size < 1)
        {
            LogManager.GetInstance().LogError("taget size should not 0", LogManager.ModuleFilter.Effect);
            return null;
        }

        Effect[] efs = EffectManager.Instance.allocEffect(size);
        for (int i = 0; i < size; ++i)
        {
            efs[i].m_config = data;
            efs[i].m_param = param;
            efs[i].m_resId = res_id;
            efs[i].m_path = data.ResPath;
            efs[i].m_action = (Effect.ActionType)data.ActionType;
            if (data.IsTargetSpawnActor > 0)
            {
                efs[i].m_source = targets[i];
                efs[i].m_target = source;
            }
            else
            {
                efs[i].m_source = source;
                efs[i].m_target = data.IsSourceRoot == 1 ? source : targets[i];
            }

            // A missing or destroyed target leaves the position at zero and stops the effect
            // before it is played. The effect is still passed to play below with the others.
            if (efs[i].m_target == null)
            {
                efs[i].m_pos = Vector3.zero;
                efs[i].stop();
            }
            else
            {
                // m_pos records where the target stood when the effect was created.
                efs[i].m_pos = efs[i].m_target.transform.position;
                
            }

            efs[i].m_duration = data.Duration;
            efs[i].m_velocity = data.Velocity;
            efs[i].m_interval = data.Interval;

            efs[i].m_callback = callback;
            efs[i].m_mountPoint = data.MountType;

            efs[i].m_initPos = new Vector3(data.SourceLocalPos[0], data.SourceLocalPos[1], data.SourceLocalPos[2]);
            efs[i].m_initRot = new Vector3(data.SourceLocalRot[0], data.SourceLocalRot[1], data.SourceLocalRot[2]);
            efs[i].m_initScale = new Vector3(data.SourceLocaScale[0], data.SourceLocaScale[1], data.SourceLocaScale[2]);
            efs[i].m_mountRoot = data.MountPoint1;
            efs[i].m_mountOffsetPos = new Vector3(data.MountLocalPos[0], data.MountLocalPos[1], data.MountLocalPos[2]);
            efs[i].m_mountOffsetRot = new Vector3(data.MounLocaltRot[0], data.MounLocaltRot[1], data.MounLocaltRot[2]);
            efs[i].m_mountOffsetScale = new Vector3(data.MounLocaScale[0], data.MounLocaScale[1], data.MounLocaScale[2]);
        }
        
        // Effects are created only after every one of them has been filled in.
        EffectManager.Instance.play(efs);
        return efs;
    }

    // create effect, target list
    public Effect[] play(int res_id, GameObject source, List<ActorDummy> targetElems, Effect.OnEffectCallback callback = null, object param = null)
    {
        TableEffect data = TableManager.GetInstance().GetDataByKey(typeof(TableEffect), res_id) as TableEffect;
        if (data == null)
        {
            LogManager.GetInstance().LogError("not found effect id=" + res_id, LogManager.ModuleFilter.Effect);
            return null;
        }
        // Same sizing rule as the GameObject[] overload, but the targets are each ActorDummy's
        // gameObject, and an empty list logs only a warning.
        int size = targetElems.Count;
        if (data.IsSourceRoot == 1)
        {
            size = 1;
        }

        if(size < 1)
        {
            LogManager.GetInstance().LogWarning("taget size should not 0", LogManager.ModuleFilter.Effect);
            return null;
        }

        Effect[] efs = EffectManager.Instance.allocEffect(size);
        for (int i = 0; i < size; ++i)
        {
            efs[i].m_config = data;
            efs[i].m_param = param;
            efs[i].m_resId = res_id;
            if (data.IsTargetSpawnActor > 0)
            {
                efs[i].m_source = targetElems[i].gameObject;
                efs[i].m_target = source;
            }
            else
            {
                efs[i].m_source = source;
                efs[i].m_target = data.IsSourceRoot == 1 ? source : targetElems[i].gameObject;
            }

            if (efs[i].m_target == null)
            {
                efs[i].m_pos = Vector3.zero;
                efs[i].stop();
            }
            else
            {
                efs[i].m_pos = efs[i].m_target.transform.position;

            }
            efs[i].m_callback = callback;
            efs[i].m_path = data.ResPath;
            efs[i].m_action = (Effect.ActionType)data.ActionType;
            efs[i].m_duration = data.Duration;
            efs[i].m_velocity = data.Velocity;
            efs[i].m_interval = data.Interval;
            efs[i].m_mountPoint = data.MountType;

            efs[i].m_initPos = new Vector3(data.SourceLocalPos[0], data.SourceLocalPos[1], data.SourceLocalPos[2]);
            efs[i].m_initRot = new Vector3(data.SourceLocalRot[0], data.SourceLocalRot[1], data.SourceLocalRot[2]);
            efs[i].m_initScale = new Vector3(data.SourceLocaScale[0], data.SourceLocaScale[1], data.SourceLocaScale[2]);
            efs[i].m_mountRoot = data.MountPoint1;
            efs[i].m_mountOffsetPos = new Vector3(data.MountLocalPos[0], data.MountLocalPos[1], data.MountLocalPos[2]);
            efs[i].m_mountOffsetRot = new Vector3(data.MounLocaltRot[0], data.MounLocaltRot[1], data.MounLocaltRot[2]);
            efs[i].m_mountOffsetScale = new Vector3(data.MounLocaScale[0], data.MounLocaScale[1], data.MounLocaScale[2]);
        }

        EffectManager.Instance.play(efs);
        return efs;
    }

    // create effect, target list , set specified target mountpoint
    public Effect[] play(int res_id, GameObject source, List<ActorDummy> targetElems, int mountPoint, Effect.OnEffectCallback callback = null, object param = null)
    {
        // Same as the ActorDummy overload above, except that the caller's mountPoint replaces
        // MountPoint1 on the target, with zero offset position and unit scale.
        TableEffect data = TableManager.GetInstance().GetDataByKey(typeof(TableEffect), res_id) as TableEffect;
        if (data == null)
        {
            LogManager.GetInstance().LogError("not found effect id=" + res_id, LogManager.ModuleFilter.Effect);
            return null;
        }
        int size = targetElems.Count;
        if (data.IsSourceRoot == 1)
        {
            size = 1;
        }

        if (size < 1)
        {
            LogManager.GetInstance().LogError("taget size should not 0", LogManager.ModuleFilter.Effect);
            return null;
        }

        Effect[] efs = EffectManager.Instance.allocEffect(size);
        for (int i = 0; i < size; ++i)
        {
            efs[i].m_config = data;
            efs[i].m_param = param;
            efs[i].m_resId = res_id;
            if (data.IsTargetSpawnActor > 0)
            {
                efs[i].m_source = targetElems[i].gameObject;
                efs[i].m_target = source;
            }
            else
            {
                efs[i].m_source = source;
                efs[i].m_target = data.IsSourceRoot == 1 ? source : targetElems[i].gameObject;
            }

            if (efs[i].m_target == null)
            {
                efs[i].m_pos = Vector3.zero;
                efs[i].stop();
            }
            else
            {
                efs[i].m_pos = efs[i].m_target.transform.position;

            }
            efs[i].m_callback = callback;
            efs[i].m_path = data.ResPath;
            efs[i].m_action = (Effect.ActionType)data.ActionType;
            efs[i].m_duration = data.Duration;
            efs[i].m_velocity = data.Velocity;
            efs[i].m_interval = data.Interval;
            efs[i].m_mountPoint = data.MountType;

            efs[i].m_initPos = new Vector3(data.SourceLocalPos[0], data.SourceLocalPos[1], data.SourceLocalPos[2]);
            efs[i].m_initRot = new Vector3(data.SourceLocalRot[0], data.SourceLocalRot[1], data.SourceLocalRot[2]);
            efs[i].m_initScale = new Vector3(data.SourceLocaScale[0], data.SourceLocaScale[1], data.SourceLocaScale[2]);
            efs[i].m_mountRoot = mountPoint;
            efs[i].m_mountOffsetPos = Vector3.zero;
            efs[i].m_mountOffsetRot = new Vector3(data.MounLocaltRot[0], data.MounLocaltRot[1], data.MounLocaltRot[2]);
            efs[i].m_mountOffsetScale = Vector3.one;
        }

        EffectManager.Instance.play(efs);
        return efs;
    }

    // create effect, position
    public Effect play(int res_id, GameObject source, Vector3 position, Effect.OnEffectCallback callback = null, object param = null, int layer = 0)
    {
        // There is no target object here: m_target is null unless IsSourceRoot is 1, and m_pos
        // carries the world position instead. The row is read without a null check.
        TableEffect data = TableManager.GetInstance().GetDataByKey(typeof(TableEffect), res_id) as TableEffect;
        Effect ef = allocEffect();

        ef.m_config = data;
        ef.m_param = param;
        ef.m_resId = res_id;
        ef.m_action = (Effect.ActionType)data.ActionType;
        ef.m_path = data.ResPath;
        ef.m_source = source;
        ef.m_target = data.IsSourceRoot == 1 ? source : null;
        ef.m_pos = position;
        ef.m_duration = data.Duration;
        ef.m_interval = data.Interval;
        ef.m_velocity = data.Velocity;
        ef.m_callback = callback;
        ef.m_renderQueue = layer;
        ef.m_mountPoint = data.MountType;
        ef.m_initPos = new Vector3(data.SourceLocalPos[0], data.SourceLocalPos[1], data.SourceLocalPos[2]);
        ef.m_initRot = new Vector3(data.SourceLocalRot[0], data.SourceLocalRot[1], data.SourceLocalRot[2]);
        ef.m_initScale = new Vector3(data.SourceLocaScale[0], data.SourceLocaScale[1], data.SourceLocaScale[2]);
        ef.m_mountRoot = data.MountPoint1;
        ef.m_mountOffsetPos = new Vector3(data.MountLocalPos[0], data.MountLocalPos[1], data.MountLocalPos[2]);
        ef.m_mountOffsetRot = new Vector3(data.MounLocaltRot[0], data.MounLocaltRot[1], data.MounLocaltRot[2]);
        ef.m_mountOffsetScale = new Vector3(data.MounLocaScale[0], data.MounLocaScale[1], data.MounLocaScale[2]);

        createEffect(ef);
        return ef;
    }

    // create effect for each position
    public Effect[] play(int res_id, GameObject source, Vector3[] positions, Effect.OnEffectCallback callback = null, object param = null)
    {
        TableEffect data = TableManager.GetInstance().GetDataByKey(typeof(TableEffect), res_id) as TableEffect;
        if (data == null)
        {
            LogManager.GetInstance().LogError("not found effect id=" + res_id, LogManager.ModuleFilter.Effect);
            return null;
        }
        // One effect per position, or a single effect at positions[0] when IsSourceRoot is 1.
        int size = positions.Length;
        if (data.IsSourceRoot == 1)
        {
            size = 1;
        }

        if (size < 1)
        {
            LogManager.GetInstance().LogError("taget size should not 0", LogManager.ModuleFilter.Effect);
            return null;
        }

        Effect[] efs = EffectManager.Instance.allocEffect(size);
        for (int i = 0; i < size; ++i)
        {
            efs[i].m_config = data;
            efs[i].m_param = param;
            efs[i].m_resId = res_id;
            efs[i].m_path = data.ResPath;
            efs[i].m_action = (Effect.ActionType)data.ActionType;
            efs[i].m_source = source;
            efs[i].m_target = data.IsSourceRoot == 1 ? source : null;
            efs[i].m_pos = positions[i];
            efs[i].m_duration = data.Duration;
            efs[i].m_velocity = data.Velocity;
            efs[i].m_interval = data.Interval;
            efs[i].m_callback = callback;
            efs[i].m_mountPoint = data.MountType;
            efs[i].m_initPos = new Vector3(data.SourceLocalPos[0], data.SourceLocalPos[1], data.SourceLocalPos[2]);
            efs[i].m_initRot = new Vector3(data.SourceLocalRot[0], data.SourceLocalRot[1], data.SourceLocalRot[2]);
            efs[i].m_initScale = new Vector3(data.SourceLocaScale[0], data.SourceLocaScale[1], data.SourceLocaScale[2]);
            efs[i].m_mountRoot = data.MountPoint1;
            efs[i].m_mountOffsetPos = new Vector3(data.MountLocalPos[0], data.MountLocalPos[1], data.MountLocalPos[2]);
            efs[i].m_mountOffsetRot = new Vector3(data.MounLocaltRot[0], data.MounLocaltRot[1], data.MounLocaltRot[2]);
            efs[i].m_mountOffsetScale = new Vector3(data.MounLocaScale[0], data.MounLocaScale[1], data.MounLocaScale[2]);
        }

        EffectManager.Instance.play(efs);
        return efs;
    }

    /// <summary>
    /// Tracks the effect first, then finds a controller and starts it; the controller loads the art
    /// and places itself. m_rootNode, which hide and show use, is set only on the new-GameObject
    /// path.
    /// </summary>
    void createEffect(Effect ef)
    {
        m_listPlayingEffect.Add(ef);

        // A pooled controller was parked under the scene node by onPlayFinish, and play
        // reactivates it.
        FxController fx = m_poolFx.get(ef.m_resId);
        if (null != fx)
        {
            fx.mPlayingEffect = ef;
            fx.play();
            return;
        }
        // The new object is named after the resource id, and its controller subclass is chosen by
        // m_action.
        GameObject gameObject = new GameObject(ef.m_resId.ToString());
        ef.m_rootNode = gameObject;
        switch (ef.m_action)
        {
            case Effect.ActionType.Attach:
                {
                    fx = gameObject.AddComponent<FxControllerAttach>();
                    break;
                }
            case Effect.ActionType.Move:
                {
                    fx = gameObject.AddComponent<FxControllerMove>();
                    break;
                }
            case Effect.ActionType.MoveTo:
                {
                    fx = gameObject.AddComponent<FxControllerMoveTo>();
                    break;
                }
            case Effect.ActionType.Position:
                {
                    fx = gameObject.AddComponent<FxControllerPosition>();
                    break;
                }
            case Effect.ActionType.Trace:
                {
                    fx = gameObject.AddComponent<FxControllerTrace>();
                    break;
                }
            case Effect.ActionType.AC:
                {
                    fx = gameObject.AddComponent<FxControllerAC>();
                    break;
                }
            case Effect.ActionType.Line:
                {
                    fx = gameObject.AddComponent<FxControllerLine>();
                    break;
                }
            default:
                {
                    // An action type with no controller is logged, and no controller is started.
                    LogManager.GetInstance().LogError("Effect.ActionType not support:" + ef.m_action, LogManager.ModuleFilter.Effect);
                    return;
                }
        }
        fx.mPlayingEffect = ef;
        fx.play();
    }


    /// <summary>
    /// FxController.stop calls this with bDestroy false, and OnDestroy calls it with true. On stop,
    /// an effect with m_isShareFxController 0 destroys its controller; Destroy takes effect after
    /// the frame, and the OnDestroy that follows calls back here with true, which deinits the
    /// effect. A shared controller is instead pooled under the scene node, and its effect is
    /// deinit'd right away.
    /// </summary>
    public void onPlayFinish(FxController fx, bool bDestroy)
    {
        // Remove does nothing when the effect is already gone, as on the second call that follows
        // a destroy.
        m_listPlayingEffect.Remove(fx.mPlayingEffect);

        if (!bDestroy)
        {
            if (fx.mPlayingEffect.m_isShareFxController == 0)
            {
                GameObject.Destroy(fx.gameObject);
                return;
            }
            else
            {
                m_poolFx.add(fx.mPlayingEffect.m_resId, fx);
                fx.transform.parent = m_scenePoolNode;
            }
        }
        // After this the controller holds no effect until createEffect hands it the next one.
        if (null != fx.mPlayingEffect)
        {
            fx.mPlayingEffect.deinit();
            fx.mPlayingEffect = null;
        }
    }

    /// <summary>
    /// Only changes state; each controller pauses its particles on its next checkState. UI effects,
    /// with ids 1000 to 2000, are left running.
    /// </summary>
    public void pause()
    {
        for (int i = 0, imax = m_listPlayingEffect.Count; i < imax; ++i)
        {
            if (m_listPlayingEffect[i].m_state == Effect.StateType.Run && !isUIEffect(m_listPlayingEffect[i].m_resId))
            {
                m_listPlayingEffect[i].m_state = Effect.StateType.pause;
            }
        }
    }

    /// <summary>
    /// Puts paused non-UI effects back to Run; their controllers restart their particles on the
    /// next checkState.
    /// </summary>
    public void resume()
    {
        for (int i = 0, imax = m_listPlayingEffect.Count; i < imax; ++i)
        {
            if (m_listPlayingEffect[i].m_state == Effect.StateType.pause && !isUIEffect(m_listPlayingEffect[i].m_resId))
            {
                m_listPlayingEffect[i].m_state = Effect.StateType.Run;
            }
        }
    }

    /// <summary>
    /// m_rootNode carries the controller, so while it is inactive Unity skips its Update and the
    /// effect's timer does not advance.
    /// </summary>
    public void hide(Effect ef)
    {
        if (ef.m_rootNode != null)
        {
            ef.m_rootNode.SetActive(false);
        }
    }

    public void show(Effect ef)
    {
        if (ef.m_rootNode != null)
        {
            ef.m_rootNode.SetActive(true);
        }
    }

    /// <summary>
    /// Array form of hide; effects with no root node are skipped.
    /// </summary>
    public void hide(Effect[] efs)
    {
        for (int i = 0, imax = efs.Length; i < imax; ++i)
        {
            if (efs[i].m_rootNode != null)
            {
                efs[i].m_rootNode.SetActive(false);
            }
        }
    }

    public void show(Effect[] efs)
    {
        for (int i = 0, imax = efs.Length; i < imax; ++i)
        {
            if (efs[i].m_rootNode != null)
            {
                efs[i].m_rootNode.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Only marks the effect. The controller tears it down in its next Update through checkState,
    /// which fires the stop callback and onPlayFinish.
    /// </summary>
    public void stop(Effect ef)
    {
        ef.m_state = Effect.StateType.Stop;
    }

    public void stop(Effect[] efs)
    {
        for (int i = 0, imax = efs.Length; i < imax; ++i)
        {
            efs[i].m_state = Effect.StateType.Stop;
        }
    }

}
