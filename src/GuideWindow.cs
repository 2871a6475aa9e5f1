/*
 * Drives the tutorial overlay. The mask areas registered on GRoot.S.eventMsk are highlighted with
 * a finger pointer, pulsing frames and a shader cut-out in the mask texture. The showMask
 * overloads replace those areas and then redraw the finger and frames from them, and Update pushes
 * the first area's rectangle into the mask material when something has changed. Tips, a countdown
 * slider, fades of the mask's "_alpha" and a background effect are driven from outside. The timer
 * and fade coroutines run on GRoot.S rather than this component, and a click outside the valid
 * areas can trigger the sitcom action stored under "action".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ElviTix;

public class GuideWindow : Window
{
    //手指
    public GameObject finger;
    public GameObject fingerSp;

    //框
    public UISprite frameSp;

    //指引文本框
    public UILabel tipLb;
    public UILabel funcTipLb;
    public TweenCtrl funTip;

    //倒计时
    public UISlider timeSD;

    //遮罩
    public UITexture maskTex;

    /// <summary>
    /// Handles for playing effects, kept so that hiding can stop them.
    /// </summary>
    private Effect m_backEffect;
    private Effect m_fingerEffect;
    /// <summary>
    /// Set whenever the mask areas change or the window is enabled; cleared once the shader
    /// rectangle has been written.
    /// </summary>
    private bool m_maskChanged;
    private Material m_maskMaterial;
    /// <summary>
    /// Only single-area masks requested with lastAreaChange true let updateMaskArea write a new
    /// rectangle.
    /// </summary>
    private bool m_lastIsAreaChange;
    /// <summary>
    /// A pending one-shot alpha; Update applies it when it is above zero and then resets it to 0.
    /// </summary>
    private float initFadeValue;
    private List<GameObject> m_fingers=new List<GameObject>();
    private List<GameObject> m_frames=new List<GameObject>();

    public delegate void OnFadeCallback();
    public delegate void OnTimerCallback();

    public float SetFadeValue
    {
        set { initFadeValue = value; }
    }
    public float fadeFrom { set { initFadeValue = value; } }

    /// <summary>
    /// Each enable clears every mask area, hides the finger, frames, tip and timer, and marks the
    /// mask dirty, so reset() returns the overlay to this same empty state.
    /// </summary>
    protected override void OnEnable()
    {
        GRoot.S.eventMsk.clear();
        showFrame(false);
        showFinger(false, null);
        tipLb.gameObject.SetActive(false);
        timeSD.gameObject.SetActive(false);
        GRoot.S.eventMsk.onCatchClick = onInvaliedAreaClicked;
        maskTex.gameObject.SetActive (GuideSystem.instance.m_maketEnable);
        maskTex.width = UILayout.ws;
        maskTex.height = UILayout.hs;
        m_maskChanged = true;
    }

    public void reset()
    {
        OnEnable();
    }

    /// <summary>
    /// Nothing happens until NGUI has created the draw call. The rectangle is then rewritten only
    /// if flagged dirty or if the draw call's material instance differs from the one last written
    /// to.
    /// </summary>
    private void Update()
    {
        if (maskTex.drawCall == null)
        {
            return;
        }

        if (initFadeValue > 0)
        {
            maskTex.drawCall.dynamicMaterial.SetFloat ("_alpha", initFadeValue);
            initFadeValue = 0;
        }

        if (m_maskChanged == false && maskTex.drawCall.dynamicMaterial == m_maskMaterial)
        {
            return;
        }

        updateMaskArea();
    }

    private void updateMaskArea()
    {
        if (m_lastIsAreaChange == false)
        {
            return;
        }

        // The corners come from NGUITools: [0] is bottom-left and [2] is top-right, so the
        // divisions map the mask bounds into 0..1 of the container. Example: container x from -2
        // to 2 and mask min x -1 gives (-1+2)/4 = 0.25.
        Vector3[] windowPos = NGUITools.GetWorldCorners (GRoot.S.container);
        // Only the first mask area feeds the shader rectangle.
        Bounds bd = GRoot.S.eventMsk.getMaskArea(0);
        Vector3 min = bd.min;
        Vector3 max = bd.max;
        Vector4 maskRect = new Vector4((min.x - windowPos[0].x) / (windowPos[2].x - windowPos[0].x), (min.y - windowPos[0].y) / (windowPos[2].y - windowPos[0].y), (max.x - windowPos[0].x) / (windowPos[2].x - windowPos[0].x), (max.y - windowPos[0].y) / (windowPos[2].y - windowPos[0].y));
        m_maskMaterial = maskTex.drawCall.dynamicMaterial;
        m_maskMaterial.SetVector("_MaskRect", maskRect);
        m_maskChanged = false;
    }

    private void onInvaliedAreaClicked()
    {
        // The click does nothing unless the sitcom has a nonzero "action" index stored as a string
        // and at least one mask area exists.
        object actiontime = SitcomSystem.S.getParam("action");
        if (actiontime == null)
        {
            return;
        }

        int iActIndex = int.Parse(actiontime as string);
        if (iActIndex == 0)
        {
            return;
        }

        if (GRoot.S.eventMsk.getMaskAreas().Count < 1)
        {
            return;
        }

        SitcomSystem.S.activeAction(iActIndex);
    }

    /// <summary>
    /// Clearing first means the new area replaces all earlier ones; the finger and frames are then
    /// rebuilt from the mask list.
    /// </summary>
    public void showMask(Vector3 center, Vector3 size, bool lastAreaChange = true)
    {
        m_lastIsAreaChange = lastAreaChange;
        GRoot.S.eventMsk.clear();
        GRoot.S.eventMsk.addMaskArea(center, size);

        if (GuideSystem.instance.m_fingerEnable)
        {
            showFinger(true, GuideSystem.instance.m_fingerAnim);
        }

        if (GuideSystem.instance.m_flashEnable)
        {
            showFrame(true);
        }

        m_maskChanged = true;
    }

    public void showMask(Vector3[] centers, Vector3[] sizes)
    {
        // With several areas the shader rectangle is not updated, so only the finger and frames
        // mark them. sizes must be at least as long as centers.
        m_lastIsAreaChange = false;
        GRoot.S.eventMsk.clear();

        int c = centers.Length;
        for (int i = 0; i < c; i++)
        {
            GRoot.S.eventMsk.addMaskArea(centers[i], sizes[i]);
        }

        if (GuideSystem.instance.m_fingerEnable)
        {
            showFinger(true, GuideSystem.instance.m_fingerAnim);
        }

        if (GuideSystem.instance.m_flashEnable)
        {
            showFrame(true);
        }

        m_maskChanged = true;
    }

    public void showFinger(bool show, string action)
    {
        if (show) //显示
        {
            // Hiding first destroys the clones from a previous call and stops the old finger
            // effect before new ones are built.
            showFinger(false, null);

            List<Bounds> bds = GRoot.S.eventMsk.getMaskAreas();
            int c = bds.Count;
            if (c < 1)
            {
                return;
            }

            // The template finger serves area 0, and one clone per extra area is parented to it.
            // Example: 3 areas give the template plus 2 clones.
            finger.SetActive(true);
            m_fingers.Add(finger);
            for (int i = 1; i < c; i++)
            {
                GameObject obj = Instantiate(finger) as GameObject;
                m_fingers.Add(obj);
            }

            for (int i = 0; i < c; i++)
            {
                if (i > 0)
                {
                    m_fingers[i].transform.parent = finger.transform;
                }
                m_fingers[i].transform.localScale = Vector3.one;

                // Only x and y are moved to the area centre; each finger keeps its own z.
                Vector3 pos = m_fingers[i].transform.position;
                pos.x = bds[i].center.x;
                pos.y = bds[i].center.y;
                m_fingers[i].transform.position = pos;
            }

            GHelper.playAnim(fingerSp.gameObject, action, true, null);
        }
        else
        {
            finger.SetActive(false);
            // The loop starts at 1 so the template at index 0 is only deactivated, never
            // destroyed.
            for (int i = 1, iMax = m_fingers.Count; i < iMax; i++)
            {
                Destroy(m_fingers[i]);
            }
            m_fingers.Clear();
        }

        if (show)
        {
            m_fingerEffect = EffectManager.instance.play(401035, null, finger, null, null, 10000);
        }
        else
        {
            if(m_fingerEffect!=null)
            {
                m_fingerEffect.stop();
                m_fingerEffect = null;
            }
        }
    }

    public void showFrame(bool visible)
    {
        if (visible)
        {
            // Same scheme as the finger: the template frame covers area 0, and clones are parented
            // to this window and destroyed on hide.
            showFrame(false);

            List<Bounds> bds = GRoot.S.eventMsk.getMaskAreas();
            int c = bds.Count;
            if (c < 1)
            {
                return;
            }

            frameSp.gameObject.SetActive(true);
            frameSp.transform.localScale = Vector3.one;
            m_frames.Add(frameSp.gameObject);
            for (int i = 1; i < c; i++)
            {
                GameObject obj = Instantiate(frameSp.gameObject) as GameObject;
                obj.transform.parent = transform;
                obj.transform.localScale = Vector3.one;
                m_frames.Add(obj);
            }
            
            for (int i = 0; i < c; i++)
            {
                Bounds bd = bds[i];
                UISprite sp = m_frames[i].GetComponent<UISprite>();

                //先居中
                sp.transform.position = bd.center;

                //再把大小转换为本地
                Vector3 localSize = sp.transform.worldToLocalMatrix * bd.size;
                sp.width = (int)localSize.x;
                sp.height = (int)localSize.y;

                //执行缩放动画
                ACManager.instance.Play("guide1" + i, "guide_scale", 1f, sp.gameObject, new Vector3(1f, 1f, 1f), new Vector3(1.5f, 1.5f, 1.5f), ACTween.TweenType.scale, true, ACTween.PlayMode.Pingpong, TimeManager.TimeType.real_time, null);
            }
        }
        else
        {
            frameSp.gameObject.SetActive(false);
            for (int i = 1, iMax = m_frames.Count; i < iMax; i++)
            {
                Destroy(m_frames[i]);
            }
            m_frames.Clear();
        }
    }

    public void showTip(string tip,bool func)
    {
        // A function tip opens a panel that waits for a click. A plain tip only fades the label
        // in.
        if(func)
        {
            maskTex.gameObject.SetActive(true);
            funTip.transform.parent.gameObject.SetActive(true);
            funcTipLb.text = tip;
            funTip.onTweenOver2 = onOpenTweenOver;
            funTip.PlayForward();
        }
        else
        {
            tipLb.gameObject.SetActive(true);
            tipLb.text = tip;
            ACManager.instance.Play("guide1", "guide_alpha", 1f, tipLb.gameObject, new Vector3(0.1f, 0.1f, 0.1f), new Vector3(1f, 1f, 1f), ACTween.TweenType.alpha, true, ACTween.PlayMode.Once, TimeManager.TimeType.real_time, null);
        }
    }

    /// <summary>
    /// The click handler is attached only after the opening tween ends, so the panel cannot be
    /// dismissed mid-animation.
    /// </summary>
    private void onOpenTweenOver(TweenCtrl.PlayMode pm,bool first)
    {
        UIEventListener.Get(funTip.transform.parent.gameObject).onClick = onTipClick;
    }	

    /// <summary>
    /// Closing hides the mask and panel, drops the tween callback and advances the sitcom to its
    /// next action.
    /// </summary>
    private void onCloseTweenOver(TweenCtrl.PlayMode pm, bool first)
    {
        maskTex.gameObject.SetActive(false);
        funTip.onTweenOver2 = null;
        funTip.transform.parent.gameObject.SetActive(false);
        SitcomSystem.S.playNextAction();
    }

    private void onTipClick(GameObject go)
    {
        UIEventListener.Get(funTip.transform.parent.gameObject).onClick = null;
        funTip.onTweenOver2 = onCloseTweenOver;
        funTip.PlayForback();
    }

    public void setTimer(float _time,OnTimerCallback OnTimer)
    {
        timeSD.gameObject.SetActive(true);
        timeSD.value = 1;
        GRoot.S.StartCoroutine(tickAnimation(_time,OnTimer));
    }

    /// <summary>
    /// Real time is used, so the slider runs even when the game time scale changes. The value goes
    /// from 1 down toward 0; example: limit 4s at 1s elapsed shows 0.75.
    /// </summary>
    private IEnumerator tickAnimation(float limit_time,OnTimerCallback OnTimer)
    {
        float showStartTime = Time.realtimeSinceStartup;
        float current_time = 0;
        while (current_time < limit_time)
        {
            if (null != timeSD)
            {
                timeSD.value = 1 - current_time / limit_time;
            }
            current_time = Time.realtimeSinceStartup - showStartTime;
            yield return null;
        }

        // If the slider object is gone, the overlay is not reset and OnTimer is not called.
        if (null != timeSD)
        {
            // reset() hides the slider and clears all mask areas before the callback runs.
            reset();
            if (OnTimer != null)
            {
                OnTimer();
            }
        }
    }

    public void fade(float delay, float target, float time, OnFadeCallback OnFade)
    {
        // A zero duration applies the target at once and calls OnFade synchronously.
        if (time == 0)
        {
            setFadeValue(target);
            if (OnFade != null)
            {
                OnFade();
            }
        }
        else
        {
            GRoot.S.StartCoroutine(fadeAnimation(delay, target, time, OnFade));
        }
    }

    private IEnumerator fadeAnimation(float delay, float target, float time, OnFadeCallback OnFade)
    {
        float showStartTime = Time.realtimeSinceStartup;
        float current_time = 0;
        // The value is interpolated from delay to target. Example: delay 0.2, target 1, time 2s
        // gives 0.6 at 1s.
        float limit = target - delay;
        while (current_time < time)
        {
            setFadeValue(delay + current_time / time * limit);
            current_time = Time.realtimeSinceStartup - showStartTime;
            yield return null;
        }
        
        // The exact target is written at the end, since the loop exits on the first frame at or
        // past time.
        setFadeValue(target);
        if (OnFade != null)
        {
            OnFade();
        }
    }

    private void setFadeValue(float val)
    {
        if (maskTex.drawCall != null)
        {
            // The value is clamped to 0..1 and silently dropped while NGUI has no draw call yet.
            val = Mathf.Clamp(val, 0, 1);
            maskTex.drawCall.dynamicMaterial.SetFloat("_alpha", val);
        }
    }

    public void showBackEffect(bool show)
    {
        if (show)
        {
            m_backEffect = EffectManager.instance.play(1028, null, gameObject, onEffectCallback, null, 0);
        }
        else if (m_backEffect != null)
        {
            m_backEffect.stop();
            m_backEffect = null;
        }
    }

    /// <summary>
    /// Flags the background effect as UI once it starts playing; other events are ignored.
    /// </summary>
    private void onEffectCallback(Effect.EventType ev, Effect ef, GameObject caster)
    {
        if (ev != Effect.EventType.Play)
        {
            return;
        }
        ef.isUI = true;
    }
}
