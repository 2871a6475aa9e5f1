/*
 * Drives a battle camera rig that, once per LateUpdate, positions itself according to the current
 * mode in m_type, and also manages background overlays, post effects, screen fades and shakes.
 * Awake registers the singleton and grabs the main camera, and Start caches effect components and
 * materials and applies the GConfig.g_GameQuality tier. The Set* methods snapshot a start pose,
 * compute a target pose and duration, and switch the mode. A fix move falls back to m_prev_type
 * when done, and a focus move always ends in StopCamera. The background show and hide calls run
 * fade coroutines that share the m_should_fade_in flag.
 */
using UnityEngine;
using System.Collections;

public class BattleCameraDummy : MonoBehaviour
{
    // ----------------------------------------------------
    private static BattleCameraDummy s_instance;
    /// <summary>
    /// Returns the instance registered in Awake, which is null before any Awake runs and after
    /// OnDestroy; if several instances exist, the last to wake wins.
    /// </summary>
    public static BattleCameraDummy GetInstance()
    {
        return s_instance;
    }

    /// <summary>
    /// Single mode field behind m_camera_type, m_BattleCameraType, CurType and
    /// m_default_camera_type; the last returns the current mode, not a separately stored default.
    /// </summary>
    private BattleCameraType m_type;
    public BattleCameraType m_camera_type
    {
        get { return m_type; }
        set { m_type = value; }
    }
    public BattleCameraType m_BattleCameraType { get { return m_type; } set { m_type = value; } }
    public BattleCameraType CurType { get { return m_type; } }
    public BattleCameraType m_default_camera_type { get { return m_type; } }
    /// <summary>
    /// Both this and m_follow_root return the follow target created in Start, so they are null
    /// until Start has run.
    /// </summary>
    public GameObject m_ReferenceObject { get { return m_target; } }

    /// <summary>
    /// Static, so every instance reads the last viewport written by ResetViewport.
    /// </summary>
    public static Rect m_viewport_rect;

    public GameObject _background_pile;
    public GameObject _background_slash;
    public GameObject _background_baojian;
    /// <summary>
    /// Fade durations in seconds, used as divisors for the "_Alpha" ramp; a value of zero skips the
    /// ramp loop entirely, so no division by zero occurs.
    /// </summary>
    public float m_backgroud_fadein = 1f;
    public float m_backgroud_fadeout = 1f;

    /// <summary>
    /// Set to null in Start at the lowest quality tier, after which every (bool)_actor_camera check
    /// falls through to scene-camera-only behaviour.
    /// </summary>
    public GameObject _actor_camera;
    public GameObject m_slashTarget { get { return _actor_camera; } }
    public CameraOrbit _focus_camera { get { return m_camera_orbit; } }
    public bool isSlashPause;                   //! the camera is parked away while a pet slashes

    /// <summary>
    /// Maps normalized focus progress (0..1) to the Slerp fraction used by FocusCamera mode.
    /// </summary>
    public AnimationCurve m_focus_curve = new AnimationCurve();
    /// <summary>
    /// Multiplier on BeheadSystem's m_pile_settle_time; for example 2 s × 0.3 gives a 0.6 s focus
    /// move.
    /// </summary>
    public float m_focus_time = 0.3f;
    public float m_recover_time = 0.1f;
    public float m_far_alway_dist = 500;

    public GameObject m_follow_root
    {
        get { return m_target; }
    }

    // ----------------------------------------------------
    // TrackCamera
    protected Transform m_track_camera_transform;

    // FixCamera
    protected SimpleTransform m_end_transform = new SimpleTransform();
    /// <summary>
    /// Start and end poses of a fix move; LateUpdate interpolates between them by m_fix_camera_time
    /// / m_fix_camera_liveTime and then restores m_prev_type.
    /// </summary>
    protected SimpleTransform m_start_transform = new SimpleTransform();
    protected BattleCameraType m_prev_type;
    protected float m_fix_camera_time;
    protected float m_fix_camera_liveTime;
    // FocusCamera
    protected SimpleTransform m_focus_end_transform = new SimpleTransform();
    /// <summary>
    /// Start and end poses of a focus move, advanced by m_focus_camera_liveTime against
    /// m_total_focus_time.
    /// </summary>
    protected SimpleTransform m_focus_start_transform = new SimpleTransform();
    protected float m_focus_camera_liveTime;
    protected float m_total_focus_time;

    public BattleCameraType m_prev_camera_type
    {
        get { return m_prev_type; }
    }

    // FollowCamera
    private GameObject m_target;

    // AnimatorCameraTarget
    protected Transform m_animator_camera_target;
    protected Transform m_animator_camera_look_target;

    /// <summary>
    /// When true, a finished fix move calls BattleSceneManager.OnFixCameraMoveEnd. The Transform
    /// overload of SetFixCamera sets it to true, and the SimpleTransform overload sets it to false.
    /// </summary>
    protected bool m_is_escape_abandon = true;
    public bool m_escape_abandon
    {
        set { m_is_escape_abandon = value; }
    }

    private CameraOrbit m_camera_orbit;
    public CameraOrbit m_camera_orbit_control
    {
        get { return m_camera_orbit; }
    }

    private GameObject m_scene_camera;
    public GameObject m_scene_camera_control
    {
        get { return m_scene_camera; }
    }

    /// <summary>
    /// True while a shake coroutine runs, which stops AnimatorCamera mode from overwriting the
    /// transform mid-shake; EnableRadiaBlur does not read or set it.
    /// </summary>
    private bool m_is_radiablur_enabled = false;
    /// <summary>
    /// True from the start of a fade-in until one second after it completes; BackgroundFadeOut
    /// checks it so that it does not disable the actor camera while another background is still
    /// fading in.
    /// </summary>
    private bool m_should_fade_in;

    // 用于去色效果
    private RadialBlurEffect m_radialblur_effect;
    private GrayscaleEffect m_grayscale_effect;
    private FastBloom m_fastbloom_effect;
    private AntialiasingAsPostEffect m_antialiasing;

    private Material m_backgroud_mat_pile;
    private Material m_backgroud_mat_baojian;

    protected static Shader mForegroundShader;
    /// <summary>
    /// Looks the shader up by name once and caches it statically; Shader.Find returns null if the
    /// shader is not included in the build, and a null result is looked up again on the next call.
    /// </summary>
    protected static Shader GetForegroundShader()
    {
        if (null == mForegroundShader)
        {
            mForegroundShader = Shader.Find("JOshader/Water_Foreground");
        }
        return mForegroundShader;
    }

    /// <summary>
    /// Camera.main needs an enabled camera tagged MainCamera at this point, otherwise accessing
    /// .gameObject throws.
    /// </summary>
    void Awake()
    {
        s_instance = this;
        m_scene_camera = Camera.main.gameObject;
    }

    /// <summary>
    /// Requires _background_pile and _background_baojian to be assigned. Reading .material gives
    /// each renderer its own material instance, so the alpha fades below do not touch the shared
    /// asset.
    /// </summary>
    void Start()
    {
        m_camera_orbit = gameObject.GetComponent<CameraOrbit>();
        m_radialblur_effect = gameObject.GetComponentInChildren<RadialBlurEffect>();
        m_grayscale_effect = gameObject.GetComponentInChildren<GrayscaleEffect>();
        m_fastbloom_effect = gameObject.GetComponentInChildren<FastBloom>();
        m_antialiasing = gameObject.GetComponentInChildren<AntialiasingAsPostEffect>();
        m_backgroud_mat_pile = _background_pile.GetComponent<MeshRenderer>().material;
        m_backgroud_mat_baojian = _background_baojian.GetComponent<MeshRenderer>().material;

        // Created at scene root rather than under the rig, so the rig's own motion does not drag
        // the follow target along.
        m_target = new GameObject("_Follow_Camera_Target");

        if (GConfig.g_GameQuality == 2)         //极致
        {
            if (null != m_fastbloom_effect)
            {
                m_fastbloom_effect.fastBloomShader = Shader.Find("Hidden/FastBloom");
                m_fastbloom_effect.enabled = true;
            }
        }
        else
        {
            if (null != m_fastbloom_effect)
            {
                m_fastbloom_effect.enabled = false;
            }
            // Antialiasing is turned off for every tier below 2, while bloom is enabled only at
            // tier 2.
            m_antialiasing.enabled = false;
        }
        if (GConfig.g_GameQuality < 1)        //差
        {
            // Dropping the actor camera here, before ResetViewport, means only the scene-side
            // cameras under the rig get the viewport.
            _actor_camera = null;
            Material material = m_backgroud_mat_pile;
            Shader shader = GetForegroundShader();
            m_backgroud_mat_baojian.shader = shader;
            material.shader = shader;
        }

        // Disables every ResetTransform found in active children, so those components leave the
        // rig's transforms alone from now on.
        foreach (ResetTransform trans in this.gameObject.GetComponentsInChildren<ResetTransform>())
        {
            trans.enabled = false;
        }
        ResetViewport();
    }

    void OnDestroy()
    {
        // Clearing the static instance makes later GetInstance calls return null instead of a
        // destroyed object.
        s_instance = null;
        m_scene_camera = null;
        m_backgroud_mat_pile = null;
        m_backgroud_mat_baojian = null;
        m_target = null;
        m_camera_orbit = null;
        m_radialblur_effect = null;
        m_grayscale_effect = null;
        m_fastbloom_effect = null;
    }

    protected void Update() { }

    // 保存动画计算出来的相机朝向之后，在该处统一更新camera
    protected void LateUpdate()
    {
        switch (m_type)
        {
            case BattleCameraType.StopCamera:
                break;
            case BattleCameraType.FixCamera:
                {
                    // Example: with a live time of 2 s, the fraction after 0.5 s is 0.25. A live
                    // time of zero takes the first branch on the first frame, so there is no
                    // division by zero.
                    m_fix_camera_time += Time.deltaTime;
                    if (m_fix_camera_time >= m_fix_camera_liveTime)
                    {
                        m_fix_camera_time = m_fix_camera_liveTime;
                        // Returns to whatever mode the caller supplied as m_prev_type; the
                        // Transform overload always supplies StopCamera.
                        m_type = m_prev_type;
                        transform.position = m_end_transform.position;
                        transform.rotation = m_end_transform.rotation;

                        if (m_is_escape_abandon)
                        {
                            BattleSceneManager.GetInstance().OnFixCameraMoveEnd();
                        }
                    }
                    else
                    {
                        // Vector3.Slerp treats the positions as directions from the world origin,
                        // so the path bends around the origin rather than running in a straight
                        // line.
                        transform.position = Vector3.Slerp(m_start_transform.position
                            , m_end_transform.position
                            , m_fix_camera_time / m_fix_camera_liveTime);
                        transform.rotation = Quaternion.Slerp(m_start_transform.rotation
                            , m_end_transform.rotation
                            , m_fix_camera_time / m_fix_camera_liveTime);
                    }
                }
                break;
            case BattleCameraDummy.BattleCameraType.FocusCamera:
                {
                    // The blur switched on by SetFocusCamera is switched off here, and the mode
                    // always ends as StopCamera whatever it was before.
                    m_focus_camera_liveTime += Time.deltaTime;
                    if (m_focus_camera_liveTime >= m_total_focus_time)
                    {
                        EnableRadiaBlur(false);
                        m_focus_camera_liveTime = m_total_focus_time;
                        m_type = BattleCameraType.StopCamera;
                        transform.position = m_focus_end_transform.position;
                        transform.rotation = m_focus_end_transform.rotation;
                    }
                    else
                    {
                        // The curve output is used directly as the Slerp fraction, and Slerp
                        // clamps it to 0..1, so curve values outside that range hold the start or
                        // end pose.
                        float curve_percent = m_focus_curve.Evaluate(m_focus_camera_liveTime / m_total_focus_time);
                        transform.position = Vector3.Slerp(m_focus_start_transform.position
                            , m_focus_end_transform.position
                            , curve_percent);
                        transform.rotation = Quaternion.Slerp(m_focus_start_transform.rotation
                            , m_focus_end_transform.rotation
                            , curve_percent);
                    }
                }
                break;
            case BattleCameraDummy.BattleCameraType.FollowCamera:
                {
                    SimpleTransform tempTrans = new SimpleTransform();
                    tempTrans.position = m_target.transform.position;
                    // With the rotation frozen, pitch and yaw are world angles; otherwise they are
                    // applied on top of the target's own rotation.
                    if (BattleSceneManager.GetInstance().m_battle_motion.m_follow_freeze_rotate)
                    {
                        tempTrans.rotation = Quaternion.Euler(new Vector3(BattleSceneManager.GetInstance().m_battle_motion.m_follow_pitch
                            , BattleSceneManager.GetInstance().m_battle_motion.m_follow_yaw, 0));
                    }
                    else
                    {
                        tempTrans.rotation = m_target.transform.rotation * Quaternion.Euler(new Vector3(BattleSceneManager.GetInstance().m_battle_motion.m_follow_pitch
                            , BattleSceneManager.GetInstance().m_battle_motion.m_follow_yaw, 0));
                    }

                    // Pulls the desired position back by m_follow_distance along the desired view
                    // direction, so the camera looks at the target from that distance.
                    tempTrans.position += tempTrans.rotation * new Vector3(0, 0, -BattleSceneManager.GetInstance().m_battle_motion.m_follow_distance);

                    // Exponential smoothing: with m_follow_smooth 5 at 60 fps, the fraction is
                    // about 0.083, so each frame covers roughly 8% of the remaining gap, and any
                    // fraction of 1 or more snaps straight to the goal.
                    this.transform.position = Vector3.Slerp(transform.position, tempTrans.position
                        , Time.deltaTime * BattleSceneManager.GetInstance().m_battle_motion.m_follow_smooth);
                    this.transform.rotation = Quaternion.Slerp(transform.rotation, tempTrans.rotation
                        , Time.deltaTime * BattleSceneManager.GetInstance().m_battle_motion.m_follow_smooth);
                }
                break;
            case BattleCameraDummy.BattleCameraType.TrackCamera:
                // Copies the tracked transform every frame; SetTrackTransform seeds that transform
                // with the current pose first, so switching into this mode causes no jump.
                transform.position = m_track_camera_transform.position;
                transform.rotation = m_track_camera_transform.rotation;
                break;
            case BattleCameraDummy.BattleCameraType.AnimatorCamera:
                {
                    // The rig moves only when no shake is running and m_camera_orbit.IsZero()
                    // returns true; otherwise the transform is left as is.
                    if (!m_is_radiablur_enabled && m_camera_orbit.IsZero())
                    {
                        transform.position = m_animator_camera_target.position;
                        transform.LookAt(m_animator_camera_look_target.position);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Editor-only gizmo marking the orbit look target.
    /// </summary>
    public void OnDrawGizmos()
    {
        if (null != m_camera_orbit)
        {
            Gizmos.DrawIcon(m_camera_orbit.m_camera_look_target, "RedPointIcon.png");
        }
    }

    // --------------------------------------------------
    public static float GetCameraFOV()
    {
        // Integer screen sizes are cast to float before dividing. The vertical FOV scales
        // inversely with the aspect ratio: 16:9 (1.778) gives about 49.9°, and 4:3 (1.333) gives
        // about 66.6°, so narrower screens keep roughly the same horizontal view.
        float ratoe = Screen.width / (float)Screen.height;
        ratoe = 1.775f / ratoe * 50f;
        return ratoe;
    }

    // 确保相机动态大小和战场系统一样的坐标
    protected void ResetFOV()
    {
        // GetComponentsInChildren skips inactive objects by default, so the actor camera is
        // switched on briefly to be included and then switched off again, whatever its state was
        // before the call.
        if ((bool)_actor_camera)
        {
            _actor_camera.SetActive(true);
        }

        foreach (Camera temp in GetComponentsInChildren<Camera>())
        {
            temp.fieldOfView = GetCameraFOV();
        }

        if ((bool)_actor_camera)
        {
            _actor_camera.SetActive(false);
        }
    }

    protected void ResetViewport()
    {
        if ((bool)_actor_camera)
        {
            _actor_camera.SetActive(true);
        }

        // Stored in the static field and applied as a pixel rect to every camera found under the
        // rig.
        m_viewport_rect = UILayout.getGameCameraViewport();

        foreach (Camera temp in GetComponentsInChildren<Camera>())
        {
            temp.pixelRect = m_viewport_rect;
        }

        if ((bool)_actor_camera)
        {
            _actor_camera.SetActive(false);
        }
    }

    public bool IsInFightPosition()
    {
        Vector3 vec = BattleSceneManager.GetInstance().GetFightCameraTrans().position;

        // Vector3.Equals compares exactly rather than approximately as == does, so this returns
        // true only when the pose matches exactly, for example after a fix move has snapped to its
        // end.
        if (transform.position.Equals(vec))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A null transform is ignored and the mode stays unchanged.
    /// </summary>
    public void SetTrackTransform(Transform trans)
    {
        if (null == trans)
        {
            return;
        }

        trans.position = transform.position;
        trans.rotation = transform.rotation;
        m_track_camera_transform = trans;
        m_type = BattleCameraType.TrackCamera;
    }

    // 废到home的镜头，直接是要结束战斗，所以丢弃动作完成后由镜头触发的回调
    public void SetFixCamera(Transform end_trans)
    {
        m_prev_type = BattleCameraType.StopCamera;
        m_is_escape_abandon = true;
        m_type = BattleCameraType.FixCamera;
        m_end_transform.SetValue(end_trans);
        m_start_transform.SetValue(transform);
        m_fix_camera_time = 0;
        m_fix_camera_liveTime = (m_end_transform.position - m_start_transform.position).magnitude / BattleSceneManager.GetInstance().m_battle_motion.m_fix_smooth;
    }

    // 为专业战斗镜头使用接口
    public void SetFixCamera(SimpleTransform end_trans, float speed, BattleCameraType prev)
    {
        if (m_type == BattleCameraType.FocusCamera)
        {
            EnableRadiaBlur(false);
        }
        m_prev_type = prev;
        m_is_escape_abandon = false;
        m_type = BattleCameraType.FixCamera;
        m_end_transform = end_trans;
        m_start_transform.SetValue(transform);
        m_fix_camera_time = 0;
        m_fix_camera_liveTime = speed;
    }

    /// <summary>
    /// Aims at a point between the attacker and its targets: Lerp(target, attacker, 0.618) with the
    /// targets at (10,0,0) and the attacker at the origin gives (3.82,0,0), 38.2% of the way from
    /// the attacker. A target point exactly at the origin is treated as absent, and the attacker's
    /// own position is kept.
    /// </summary>
    public void SetFocusCamera(ActorDummy attacker)
    {
        m_type = BattleCameraDummy.BattleCameraType.FocusCamera;
        Vector3 center_pos = attacker.m_actor.transform.position;
        if (SkillManager.IsAOESkill(attacker.m_battle_order))
        {
            Vector3 tmp = BattleSceneManager.GetInstance().GetCenterPos(attacker.m_battle_order.m_targets);
            if (!tmp.Equals(Vector3.zero))
            {
                center_pos = Vector3.Lerp(tmp, center_pos, 0.618f);
            }
        }
        else
        {
            if (attacker.m_battle_order.m_targets.Count > 0
                && null != attacker.m_battle_order.m_targets[0])
            {
                Vector3 tmp = attacker.m_battle_order.m_targets[0].m_actor.transform.position;
                if (!tmp.Equals(Vector3.zero))
                {
                    center_pos = Vector3.Lerp(tmp, center_pos, 0.618f);
                }
            }
        }
        // Raises the aim point one unit above the blended ground position.
        center_pos = center_pos + Vector3.up * 1f;

        float pitch = attacker.m_battle_order.m_skill_template.m_focus_pitch;
        float yaw = attacker.m_battle_order.m_skill_template.m_focus_yaw;
        float len = attacker.m_battle_order.m_skill_template.m_focus_dist;

        if (!attacker.IsMonster())
        {
            // The pitch sign is flipped for non-monster attackers, mirroring the framing for the
            // opposite side.
            pitch = -pitch;
        }
        // 计算相机摆放的位置，在战局摄像机的前方
        m_focus_end_transform.rotation = BattleSceneManager.GetInstance().GetFightRoundTrans().rotation * Quaternion.Euler(new Vector3(yaw, pitch, 0));
        // The camera sits len units behind the aim point along the end rotation's forward axis, so
        // the aim point is centred.
        m_focus_end_transform.position = center_pos - m_focus_end_transform.rotation * new Vector3(0, 0, len);
        m_focus_start_transform.SetValue(transform);
        m_focus_camera_liveTime = 0;
        m_total_focus_time = BeheadSystem.GetInstance().m_pile_settle_time * m_focus_time;

        // This takes effect only at quality tier 2 and while the pile background is inactive; see
        // EnableRadiaBlur.
        EnableRadiaBlur(true);
    }

    public void SetAnimatorCamera(Transform target, Transform look_target)
    {
        m_type = BattleCameraType.AnimatorCamera;
        m_animator_camera_target = target;
        m_animator_camera_look_target = look_target;
    }

    public void ShakeCamera(
        float maxYaw
        , float maxPitch
        , float duringTime)
    {
        StartCoroutine(ShakeCameraImpliment(maxYaw, maxPitch, duringTime));
    }
    /// <summary>
    /// Each frame applies a random rotation (maxYaw bounds X, maxPitch bounds Y), yields so the
    /// frame renders with it, and then undoes it. Time is counted only while Time.timeScale is
    /// non-zero, so a paused game prolongs the shake. A totalTime of 0 skips the loop.
    /// </summary>
    public IEnumerator ShakeCameraImpliment(
        float maxYaw
        , float maxPitch
        , float totalTime)
    {
        m_is_radiablur_enabled = true;
        Vector3 _degree = Vector3.zero;
        float _bonu_time = 0;
        while (_bonu_time < totalTime)
        {
            _degree.x = Random.Range(-maxYaw, maxYaw);
            _degree.y = Random.Range(-maxPitch, maxPitch);
            transform.Rotate(_degree);
            yield return null;

            transform.Rotate(-_degree);
            if (Time.timeScale != 0)
            {
                _bonu_time += Time.deltaTime;
            }
        }
        // Cleared when this shake ends even if another shake coroutine is still running.
        m_is_radiablur_enabled = false;
    }

    public void ShakeCamera(AnimationCurve yawCurve, AnimationCurve pitchCurve, float totalTime)
    {
        StartCoroutine(ShakeCameraImpliment(yawCurve, pitchCurve, totalTime));
    }
    /// <summary>
    /// Like the fixed-amplitude version, but the bounds come from curves sampled at normalized
    /// time; with totalTime 1, at 0.25 s both curves are read at 0.25. A totalTime of 0 skips the
    /// loop, so there is no division by zero.
    /// </summary>
    public IEnumerator ShakeCameraImpliment(AnimationCurve yawCurve, AnimationCurve pitchCurve, float totalTime)
    {
        m_is_radiablur_enabled = true;
        Vector3 _degree = Vector3.zero;
        float _bonu_time = 0;
        while (_bonu_time < totalTime)
        {
            float _maxYaw = yawCurve.Evaluate(_bonu_time / totalTime);
            float _maxPitch = pitchCurve.Evaluate(_bonu_time / totalTime);

            _degree.x = Random.Range(-_maxYaw, _maxYaw);
            _degree.y = Random.Range(-_maxPitch, _maxPitch);
            transform.Rotate(_degree);
            yield return null;

            transform.Rotate(-_degree);
            if (Time.timeScale != 0)
            {
                _bonu_time += Time.deltaTime;
            }
        }
        m_is_radiablur_enabled = false;
    }

    public void EnableRadiaBlur(bool isEnable)
    {
        // A no-op below quality tier 2 or while the pile background is shown.
        if (GConfig.g_GameQuality < 2 || _background_pile.activeSelf)
        {
            return;
        }
        if (null != m_radialblur_effect)
        {
            m_radialblur_effect.enabled = isEnable;
        }
    }

    /// <summary>
    /// Returns true only when the grayscale state actually changed; a repeated call with the same
    /// value, a missing effect, or the lowest tier returns false.
    /// </summary>
    public bool EnableColorAdjust(bool isEnable)
    {
        if (GConfig.g_GameQuality < 1 || null == m_grayscale_effect)
        {
            return false;
        }

        if (m_grayscale_effect.enabled == isEnable)
        {
            return false;
        }

        m_grayscale_effect.enabled = isEnable;
        if (GConfig.g_GameQuality == 2)         //优
        {
            if (null != m_fastbloom_effect)
            {
                // At tier 2, bloom is kept opposite to grayscale, so the two never run together.
                m_fastbloom_effect.enabled = !isEnable;
            }
        }

        return true;
    }

    /// <summary>
    /// Hides the battle scene root. With an actor camera, the scene camera is switched off and the
    /// actor camera clears to skybox, so it alone draws the slash background.
    /// </summary>
    public void ShowSlashBackground()
    {
        _background_slash.SetActive(true);
        BattleSceneManager.GetInstance().m_scene_root.SetActive(false);

        if ((bool)_actor_camera)
        {
            m_scene_camera.SetActive(false);
            _actor_camera.GetComponent<Camera>().clearFlags = CameraClearFlags.Skybox;
        }
    }

    /// <summary>
    /// Acts only if the slash background is showing, restoring the scene and setting actor camera
    /// clearing back to depth so it composites over the scene camera.
    /// </summary>
    public void HideSlashBackground()
    {
        if (_background_slash.activeSelf)
        {
            _background_slash.SetActive(false);
            BattleSceneManager.GetInstance().m_scene_root.SetActive(true);

            if ((bool)_actor_camera)
            {
                m_scene_camera.SetActive(true);
                _actor_camera.GetComponent<Camera>().clearFlags = CameraClearFlags.Depth;
            }
        }
    }

    /// <summary>
    /// Unlike ShowPileBackground, there is no already-shown check, so calling this again restarts
    /// the fade-in. Layer 11 is the same bit that SetSceneCameraRenderActor toggles on the scene
    /// camera.
    /// </summary>
    public void ShowBaoJianBackground()
    {
        _background_baojian.SetActive(true);

        DropManager.Instance.SetRenderLayer(11);
        StartCoroutine(BackgroundFadeIn(m_backgroud_mat_baojian));
    }

    /// <summary>
    /// Restores the drop render layer and the scene camera at once, while the background alpha
    /// fades out over m_backgroud_fadeout.
    /// </summary>
    public void HideBaoJianBackground()
    {
        if (_background_baojian.activeSelf)
        {
            DropManager.Instance.SetRenderLayer(0);
            StartCoroutine(BackgroundFadeOut(m_backgroud_mat_baojian, _background_baojian));

            if ((bool)_actor_camera)
            {
                m_scene_camera.SetActive(true);
                _actor_camera.GetComponent<Camera>().clearFlags = CameraClearFlags.Depth;
            }
        }
    }

    public void ShowPileBackground()
    {
        if (_background_pile.activeSelf)
        {
            return;
        }
        _background_pile.SetActive(true);

        DropManager.Instance.SetRenderLayer(11);
        StartCoroutine(BackgroundFadeIn(m_backgroud_mat_pile));
    }

    /// <summary>
    /// When the pile is not shown, applies straight away the same end state that a completed
    /// fade-out would: actors on layer 12 and the actor camera off.
    /// </summary>
    public void HidePileBackground()
    {
        if (_background_pile.activeSelf)
        {
            DropManager.Instance.SetRenderLayer(0);
            StartCoroutine(BackgroundFadeOut(m_backgroud_mat_pile, _background_pile));

            if ((bool)_actor_camera)
            {
                m_scene_camera.SetActive(true);
                _actor_camera.GetComponent<Camera>().clearFlags = CameraClearFlags.Depth;
            }
        }
        else
        {
            BattleSceneManager.GetInstance().SetActorLayer(12);
            if (null != _actor_camera)
            {
                _actor_camera.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The alpha can slightly exceed 1 on the last step, for example 1.01 when the frames overshoot
    /// a 1 s fade. The scene root and scene camera are hidden only after the ramp ends, so the
    /// scene stays visible underneath while the background fades in.
    /// </summary>
    protected IEnumerator BackgroundFadeIn(Material mat)
    {
        m_should_fade_in = true;
        float count = 0;
        while (count < m_backgroud_fadein)
        {
            count += Time.deltaTime;
            mat.SetFloat("_Alpha", count / m_backgroud_fadein);
            yield return null;
        }
        BattleSceneManager.GetInstance().m_scene_root.SetActive(false);

        if ((bool)_actor_camera)
        {
            m_scene_camera.SetActive(false);
            _actor_camera.GetComponent<Camera>().clearFlags = CameraClearFlags.Skybox;
        }

        // Keeps m_should_fade_in set for an extra second after the fade completes, which shields
        // this fade-in from a fade-out finishing in that window.
        yield return new WaitForSeconds(1f);
        m_should_fade_in = false;
    }

    protected IEnumerator BackgroundFadeOut(Material mat, GameObject background)
    {
        float count = m_backgroud_fadeout;
        // The scene root is reactivated before the ramp, so the scene shows through while the
        // background's alpha falls to zero or slightly below.
        BattleSceneManager.GetInstance().m_scene_root.SetActive(true);

        while (count > 0)
        {
            count -= Time.deltaTime;
            mat.SetFloat("_Alpha", count / m_backgroud_fadeout);
            yield return null;
        }
        if (!m_should_fade_in  // 没有其他在执行当前淡变
            && !BeheadSystem.GetInstance().m_is_into_fight_effect)  // 没有进行进场效果
        {
            BattleSceneManager.GetInstance().SetActorLayer(12);
            if (null != _actor_camera)
            {
                _actor_camera.SetActive(false);
            }
        }
        // The background object is deactivated last, after the alpha has reached zero.
        background.SetActive(false);
    }

    public void EnableCamera(bool isEnable)
    {
        // Only cameras on active objects are found, so an inactive actor camera is not toggled.
        foreach (Camera temp in GetComponentsInChildren<Camera>())
        {
            temp.enabled = isEnable;
        }
    }

    public void EnableActorCamera(bool isEnable)
    {
        if ((bool)_actor_camera)
        {
            _actor_camera.SetActive(isEnable);
        }
    }

    public void ResetCameraOrbit()
    {
        // 校准相机目标点
        Ray ray = new Ray(transform.position, transform.forward);
        RaycastHit hitInfo;
        // Casts up to 100 units along the view direction against layer 10 only. A hit at 30 units
        // gives a halt distance of 28, with the look target 28 units ahead. On a miss, the
        // previous orbit values are kept, but Init still runs.
        if (Physics.Raycast(ray, out hitInfo, 100, (1 << 10)))
        {
            m_camera_orbit.m_camera_halt_distance = hitInfo.distance - 2;
            m_camera_orbit.m_camera_look_target = ray.GetPoint(m_camera_orbit.m_camera_halt_distance);
        }
        m_camera_orbit.Init();
    }

    public void EnableCameraOrbit(bool isEnable)
    {
        m_camera_orbit.enabled = isEnable;
    }

    /// <summary>
    /// Falls back to the main scene camera when no actor camera exists, which is the case at the
    /// lowest tier.
    /// </summary>
    public Camera GetActorCamera()
    {
        if ((bool)_actor_camera)
        {
            return _actor_camera.GetComponent<Camera>();
        }
        return m_scene_camera.GetComponent<Camera>();
    }

    public Vector3 GetPositionFrontCamera(float distance)
    {
        // A world point the given number of units straight ahead of the scene camera.
        return m_scene_camera.transform.position + m_scene_camera.transform.forward * distance;
    }

    /// <summary>
    /// Adds the filter only if it is missing and leaves it attached after fading out, so a later
    /// SceneFadeIn reuses it and removes it on completion.
    /// </summary>
    public void SceneFadeOut(float duringTime)
    {
        if (GConfig.g_GameQuality == 2)         //优
        {
            if (null != m_fastbloom_effect)
            {
                m_fastbloom_effect.enabled = false;
            }
        }

        SitcomCameraFilter filter = NGUITools.AddMissingComponent<SitcomCameraFilter>(m_scene_camera);
        filter.playFade(false, duringTime);
    }

    public void SceneFadeIn(float duringTime)
    {
        if (GConfig.g_GameQuality == 2)         //优
        {
            if (null != m_fastbloom_effect)
            {
                m_fastbloom_effect.enabled = true;
            }
        }

        SitcomCameraFilter filter = NGUITools.AddMissingComponent<SitcomCameraFilter>(m_scene_camera);
        filter.onComplete = RemoveSceneFadeFilter;
        filter.playFade(true, duringTime);
    }

    public void ActorFadeOut(float duringTime)
    {
        SitcomCameraFilter filter = NGUITools.AddMissingComponent<SitcomCameraFilter>(_actor_camera);
        filter.playFade(false, duringTime);
    }

    /// <summary>
    /// Mirrors SceneFadeIn on the actor camera, with RemoveActorFadeFilter as the completion
    /// callback.
    /// </summary>
    public void ActorFadeIn(float duringTime)
    {
        SitcomCameraFilter filter = NGUITools.AddMissingComponent<SitcomCameraFilter>(_actor_camera);
        filter.onComplete = RemoveActorFadeFilter;
        filter.playFade(true, duringTime);
    }

    public void RemoveSceneFadeFilter()
    {
        SitcomCameraFilter component = m_scene_camera.GetComponent<SitcomCameraFilter>();
        if (component != null)
        {
            // Object.Destroy removes the component at the end of the current frame, not
            // immediately.
            Object.Destroy(component);
        }
    }

    public void RemoveActorFadeFilter()
    {
        SitcomCameraFilter component = _actor_camera.GetComponent<SitcomCameraFilter>();
        if (component != null)
        {
            Object.Destroy(component);
        }
    }

    // 需要时把ActorCamera放到场景相机下面看，否则进场会剪裁
    public void SetSceneCameraRenderActor(bool IsShow)
    {
        if (null != m_scene_camera
            && null != m_scene_camera.GetComponent<Camera>())
        {
            if (IsShow)
            {
                m_scene_camera.GetComponent<Camera>().cullingMask |= (1 << 11);
            }
            else
            {
                m_scene_camera.GetComponent<Camera>().cullingMask &= ~(1 << 11);
            }
        }
    }

    /// <summary>
    /// Modes read by LateUpdate; StopCamera leaves the transform untouched, so the rig holds its
    /// last pose.
    /// </summary>
    public enum BattleCameraType
    {
        StopCamera,
        FixCamera,
        FollowCamera,
        TrackCamera,
        FocusCamera,
        AnimatorCamera
    }
}
