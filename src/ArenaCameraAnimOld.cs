/*
 * Runs an arena intro that moves the camera and a look target along the iTween paths camerapath1
 * and targetpath1. Start creates the target, puts both objects at their path's first point and has
 * EditorCameraLookAt keep the camera facing the target. After 0.7 s a sound and an effect play
 * under ArenaEffect. When the effect stops, both objects tween along their paths. Each finished
 * move reports to onMovePathComplete, and on the second report the look-at is released, then the
 * battle starts for replays or fight-ready is sent for fighters.
 */
using UnityEngine;

/// <summary>
/// 竞技场镜头动画
/// </summary>
public class ArenaCameraAnimOld : MonoBehaviour 
{
    public GameObject effectMount;

    public float cameraMoveTime = 2.0f;
    public float targetMoveTime = 2.0f;

    private GameObject m_camera;
    private GameObject m_lookTarget;
    private int m_finishCounter;


    void Start()
    {
        m_lookTarget = new GameObject("looktarget");
        m_lookTarget.gameObject.transform.localScale = Vector3.one;

        m_camera = gameObject;

        Vector3[] path = iTweenPath.GetPath("targetpath1");
        m_lookTarget.transform.position = path[0];

        path = iTweenPath.GetPath("camerapath1");
        m_camera.transform.position = path[0];


        // AddMissingComponent reuses an existing look component, so the camera holds at most one.
        EditorCameraLookAt look = NGUITools.AddMissingComponent<EditorCameraLookAt>(m_camera);
        look.enabled = true;
        look.m_LookTarget = m_lookTarget.transform;

        Invoke("showYanjingEffect", 0.7f);
    }

    private void showYanjingEffect()
    {
        GameObject child = GameObject.Find("ArenaEffect");

        // sound 140
        AudioSystem.getInstance().play(140);

        EffectManager.getInstance().play(401062, null, child, onEffectCallback);
    }

    private void onEffectCallback(Effect.EventType eventType, Effect effect, GameObject go)
    {
        if (eventType != Effect.EventType.Stop) return;

        showCameraAnim();
    }

    private void showCameraAnim()
    {
        // 镜头动画
        iTweenEvent cameraTween = NGUITools.AddMissingComponent<iTweenEvent>(m_camera);
        cameraTween.type = iTweenEvent.TweenType.MoveTo;

        cameraTween.values["easetype"] = iTween.EaseType.linear;
        cameraTween.values["time"] = this.cameraMoveTime;
        cameraTween.values["movetopath"] = false;
        cameraTween.values["path"] = iTweenPath.GetPath("camerapath1");
        cameraTween.values["oncomplete"] = "onTweenComplete";

        // Each moving object gets its own callback component, so onMovePathComplete is reached
        // once for each finished path.
        m_camera.AddComponent<SitcomTweenCallback>().onComplete += this.onMovePathComplete;
        

        // 注视动画
        iTweenEvent lookTween = NGUITools.AddMissingComponent<iTweenEvent>(m_lookTarget);
        lookTween.type = iTweenEvent.TweenType.MoveTo;

        lookTween.values["easetype"] = iTween.EaseType.linear;
        lookTween.values["time"] = this.targetMoveTime;
        lookTween.values["movetopath"] = false;
        lookTween.values["path"] = iTweenPath.GetPath("targetpath1");
        lookTween.values["oncomplete"] = "onTweenComplete";

        m_lookTarget.AddComponent<SitcomTweenCallback>().onComplete += this.onMovePathComplete;


        // The two moves can have different durations; nothing proceeds until both finish.
        lookTween.Play();
        cameraTween.Play();
    }

    private void onMovePathComplete(object iargs)
    {
        ++m_finishCounter;
        // The counter only goes up, so the follow-up runs on the second report alone.
        if (2 == m_finishCounter) // 两个动画结束
        {
            EditorCameraLookAt look = m_camera.GetComponent<EditorCameraLookAt>();
            look.enabled = false;
            look.m_LookTarget = null;

            if (ArenaProcessManager.mInstance.IsOtherClient)
            {
                BattleWindow battlewindow = WindowManager.Instance.findWindow("BattleWindow") as BattleWindow;
                battlewindow.showArenaBattleView();

                PVPArenaBattleCtrl.GetPVPInstance().Invoke("StartFight", PVPArenaBattleCtrl.GetPVPInstance().m_delay_start_time);
            }
            else
            {
                ArenaProcessManager.mInstance.SendMessage_FightReady();
                PVPArenaBattleCtrl.GetPVPInstance().ShowWaitingMessage();
            }
        }
    }
}
