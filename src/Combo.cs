/*
 * Drives a combo HUD. It mirrors ComboData's ball value as a fill texture, reacts to ComboData
 * notifications, and turns queued evaluate items into animated ComboItem instances. Start
 * subscribes to DataChanged and, only if the ball-slash function is unlocked, starts refreshBall
 * ticking. onDataChanged dispatches by notify id to the evaluate coroutine, the fill reset, the
 * spin of target, or the ball-ready effect. showEvaluate and Update share m_timer: 0 means idle,
 * and any other value counts real time since the last item, before the closing tween plays.
 */
using UnityEngine;
using System.Collections;

public class Combo : MonoBehaviour
{
    public	Transform	target;
    public  GameObject[] 	evaluateItem;
    public  GameObject  ballBt;
    public  UITexture   ballFill;
    public  GameObject  slashGo;
    public  UICounterLabel slashLb;
    public  UISprite    slashSp;
    public  float    tweenTime = 1f;

    /// <summary>
    /// Coroutine host on a separate GameObject, so showEvaluate is tied to that component rather
    /// than to this one; OnDestroy destroys the component.
    /// </summary>
    private	MonoBehaviour			m_mono;
    private ComboData               m_combo;
    private Effect                  effTemp;
    private TweenCtrl m_tween;
    private bool m_playing;
    private float m_timer;
    /// <summary>
    /// Fill level last written to the shader; refreshBall moves it up toward ballValue in steps of
    /// 0.01.
    /// </summary>
    private float cutoff;
    private float m_rotateSpeed;

    // Use this for initialization
    void Start()
    {
        GameObject obj	= new GameObject("coroutine");
        m_mono			= obj.AddComponent<MonoBehaviour>();
        m_tween = GetComponent<TweenCtrl>();

        m_combo = DataManager.Instance.comboData;
        m_combo.DataChanged += onDataChanged;

        // Copying the material means setting _Cutoff changes only this texture, not every
        // UITexture sharing the original material.
        ballFill.material = new Material(ballFill.material);
        ballFill.material.SetFloat("_Cutoff", m_combo.ballValue);

        UIEventListener.Get(ballBt).onClick = onSlashClick;
        slashGo.SetActive(false);

        if (PlayerManager.GetInstance().HasAnyFunc((uint)FuncTypes.BallSlashAttack))
        {
            // The fill starts climbing after 1 s and steps every 0.05 s; if the function is locked
            // at Start, the fill never animates.
            InvokeRepeating("refreshBall", 1f, 0.05f);
        }
    }

    void onSlashClick(GameObject go)
    {
        if (!PlayerManager.GetInstance().HasAnyFunc((uint)FuncTypes.BallSlashAttack))
        {
            return;
        }

        if (!m_combo.isBall)
        {
            return;
        }

        // Resumes the voice player, which the IsBall guide path pauses.
        GRoot.voicePlayer.play();

        AudioSystem.Instance.play(167);
        BeheadSystem.GetInstance().GodSwordAttack();
        EffectManager.Instance.play(1149, null, go);
    }

    private void OnEnable()
    {
        m_playing = false;
    }

    void refreshBall()
    {
        // The fill only rises here, by 0.01 per tick. Going from 0 to a ballValue of 0.5 takes 50
        // ticks, about 2.5 s; lowering it relies on ClearValue.
        if (cutoff >= m_combo.ballValue)
        {
            return;
        }
        cutoff += 0.01f;
        // 进度条随时间走满
        ballFill.material.SetFloat("_Cutoff", cutoff);
        // 同时更新所有ui texture copy
        if (null != ballFill.m_rightCopy)
            ballFill.m_rightCopy.material.SetFloat("_Cutoff", cutoff);
    }

    // Update is called once per frame
    void Update()
    {
        if (m_rotateSpeed > 0.5f)
        {
            // Speed decays by 1% plus 0.05 every frame, so 10 becomes 9.85; spinning stops at 0.5
            // or below. The decay is per frame, not per second.
            target.Rotate(0, 0, -(m_rotateSpeed = m_rotateSpeed - (m_rotateSpeed * 0.01f + 0.05f)));
        }

        if (m_timer == 0)
        {
            return;
        }

        m_timer += Time.unscaledDeltaTime;
        // Each new item resets m_timer to 0.01, so the forback tween plays about one second after
        // the last item, and the timer then returns to idle.
        if (m_timer > 1f)
        {
            m_tween.Play(TweenCtrl.PlayMode.forback);
            m_timer = 0f;
        }
    }

    void OnDestroy()
    {
        if (m_combo != null)
        {
            m_combo.DataChanged -= onDataChanged;
        }
        Object.Destroy(m_mono);
    }

    void onDataChanged(int notifyId, object data)
    {
        switch (notifyId)
        {
            case (int)ComboData.NotifyEnum.ShowEvaluate:
                // A running showEvaluate keeps popping until the queue is empty, so notifications
                // that arrive while it runs need no second coroutine.
                if (!m_playing)
                {
                    m_mono.StartCoroutine(showEvaluate());
                }
                break;
            case (int)ComboData.NotifyEnum.ClearValue:
                // With -0.01, the next refreshBall tick steps to 0 and writes it to the shader; at
                // 0 the ballValue check would return early and leave the old fill showing.
                if (m_combo.ballValue == 0)
                    cutoff = -0.01f;
                break;
            case (int)ComboData.NotifyEnum.Accelerated:
                // Speed grows in steps of 10 only while below 120, so it peaks just under 130.
                if(m_rotateSpeed < 120f)
                    m_rotateSpeed += 10f;
                break;
            case (int)ComboData.NotifyEnum.IsBall:
                bool _isBall = m_combo.isBall && PlayerManager.GetInstance().HasAnyFunc((uint)FuncTypes.BallSlashAttack);
                if (_isBall)
                {
                    AudioSystem.Instance.play(168);
                    // At guide step 23, when the guide shows, the ready effect is frozen at its
                    // start and the voice stays paused until onSlashClick resumes it.
                    if (DataManager.Instance.userData.m_currentGuide == (int)GuideData.GuideEnum.GUIDE_STEP_23 &&
                        GuideSystem.Instance.showGuide((int)GuideData.GuideShowEnum.GUIDE_9, false, ballBt))
                    {
                        effTemp = EffectManager.Instance.play(1148, null, ballBt.gameObject, onEffecCallback4Guide);
                        GRoot.voicePlayer.pause();
                    }
                    else
                        effTemp = EffectManager.Instance.play(1148, null, ballBt.gameObject);
                }
                else
                {
                    if (effTemp != null)
                    {
                        effTemp.stop();
                        effTemp = null;
                    }
                }
                break;
        }
    }

    private void onEffecCallback4Guide(Effect.EventType eType, Effect e, GameObject parent)
    {
        if (eType != Effect.EventType.Play)
        {
            return;
        }
        e.paused = true;
    }

    IEnumerator showEvaluate()
    {
        // Because of short-circuiting, GuideSystem.showGuide is called only when the function is
        // unlocked and the user is at step 23.
        bool showGuide = PlayerManager.GetInstance().HasAnyFunc((uint)FuncTypes.BallSlashAttack) &&
            DataManager.Instance.userData.m_currentGuide == (int)GuideData.GuideEnum.GUIDE_STEP_23 &&
            GuideSystem.Instance.showGuide((int)GuideData.GuideShowEnum.GUIDE_10, false);

        m_playing = true;
        ComboData.EvaluateItem t_item = m_combo.popComboItem();
        while (t_item != null)
        {
            if (m_timer == 0f)
            { 
                // The opening tween plays only when idle, that is, for the first item after the
                // previous closing tween.
                m_tween.Play(default(TweenCtrl.PlayMode));
            }

            // Item types map onto evaluateItem with an offset of 2: type 2 uses element 0, type 3
            // uses element 1.
            GameObject itemClone = Instantiate(evaluateItem[(int)t_item.type - 2]) as GameObject;
            itemClone.SetActive(true);
            // Assigning parent keeps the world transform, so local scale and position are reset to
            // sit exactly on this object.
            itemClone.transform.parent = transform;
            itemClone.transform.localScale = Vector3.one;
            itemClone.transform.localPosition = Vector3.zero;
            if (m_combo.isBall)
            {
                AudioSystem.Instance.play(210);
            }

            if (showGuide)
            {
                yield return new WaitForSeconds(1f);
                showGuide = false;
            }

            m_timer = 0.01f;
            ComboItem cItem = itemClone.AddComponent<ComboItem>();
            // If more items are still queued, each one gets half the time: with a tweenTime of 1,
            // a backlog moves at 0.5 s per item.
            float tween = m_combo.comboItemCount() > 0 ? 0.5f * tweenTime : tweenTime;
            cItem.tweenTime = tween;
            cItem.target = this.target;
            cItem.eItem = t_item;

            yield return m_mono.StartCoroutine(GHelper.WaitForRealSeconds(tween));

            t_item = m_combo.popComboItem();
        }
        m_playing = false;
    }
}
