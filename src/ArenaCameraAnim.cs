/*
 * Runs an arena intro for a camera that must be supplied through m_Camera or cameraObj before
 * Start. Start places the camera at origPos with Euler angles origLookAt, plays an optional sound
 * and the effect under ArenaEffect after 0.7 s, and can shake the camera after shakeDelay. When
 * the effect reports Stop, animClip plays on the camera. When the clip ends, a replay client shows
 * the battle view and schedules StartFight, while a fighter reports ready and waits.
 */
using UnityEngine;

/// <summary>
/// 镜头动画
/// soundid是0的时候，直接播放动画
/// </summary>
public class ArenaCameraAnim : MonoBehaviour 
{
    public int effectId = 0;
    public int soundId = 0;
    public string animClip;
    public float shakeDelay = 0.0f;
    public float shakeTime = 0.0f;
    public Vector3 origPos;
    public Vector3 origLookAt;

    private GameObject Camera;
    /// <summary>
    /// Both setters store into Camera, which Start positions.
    /// </summary>
    public GameObject m_Camera { set { cameraObj = value; } }
    public GameObject cameraObj
    {
        set
        {
            Camera = value;
        }
    }

    void Start()
    {
        Camera.transform.position = origPos;
        Camera.transform.rotation = Quaternion.Euler(origLookAt);

        Invoke("showYanjingEffect", 0.7f);
        if (shakeTime > 0.0f)
        {
            Invoke("shakeCamera", shakeDelay);
        }
    }
    
    private void showYanjingEffect()
    {
        GameObject child = GameObject.Find("ArenaEffect");
       
        // Sound
        if( this.soundId != 0 )
        {
            AudioSystem.getInstance().play(soundId);
        }
        EffectManager.getInstance().play(effectId, null, child, onEffectCallback);
    }

    private void shakeCamera()
    {
        iTween.ShakePosition(Camera, new Vector3(0.2f, 0.2f), shakeTime);
    }

    private void onEffectCallback(Effect.EventType eventType, Effect effect, GameObject go)
    {
        // Other effect events are ignored.
        if (eventType != Effect.EventType.Stop) return;

        GHelper.playAnim(Camera, animClip, true, this.onAnimOver);
    }

    private void onAnimOver()
    {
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
