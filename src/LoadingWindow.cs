/*
 * Loading screen that plays audio and shows a rotating tip, a poem line and a random background
 * image above a progress bar. In scene mode, Update blends the scene load operation's progress and
 * onLoadProgress values into the bar. It allows scene activation once the load reaches 0.9 and the
 * lagging progress reaches 1, then plays the tween backward, and the end of the backward tween
 * closes the window. In other modes, a coroutine fills the bar over duration seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.u2d.phriction.transitions;
using ElviTix.TableUtility;

public class LoadingWindow : Window
{
    /// <summary>
    /// Static, so the tip keeps rotating across openings; Start advances it once per opening and
    /// wraps it at the LoadingHelp row count.
    /// </summary>
    static int loadCgIndex = 0;
    public bool isScene = true;
    public int maxCg  = 1;
    public float duration;
    private float _fackProgress;
    private float _fackAlias;
    public UITexture cg;
    public UISprite progressSp;
    public UILabel tipLb;//提示
    public UILabel poetryLb;//诗句
    public TweenCtrl tween;
    protected override void Awake()
    {
        base.Awake();
        asyncLoad = true;
    }

    protected override void Start()
    {
        AudioSystem.Instance.play(40, null, AudioSystem.SwitchType.Fade);

        SceneManager.Instance.onLoadProgress = onLoadProgress;

        //tip
        var valueHelp = TableManager.GetInstance().GetData<LoadingHelp>(loadCgIndex + 1);
        // Table rows start at 1, so index 0 reads row 1; a textType of 0 leaves the tip empty.
        tipLb.text = valueHelp.textType != 0 ? GHelper.id2Str(valueHelp.textType) : string.Empty;

        //诗句
        int poemSize = ElviTix.TableUtility.TableManager.GetInstance().GetPoolSize(typeof(LoadingHelp));
        // Needs a non-empty LoadingHelp table, because integer modulo by zero throws; with 5 rows,
        // index 4 wraps to 0.
        loadCgIndex = (loadCgIndex  + 1) % poemSize;
        int randomP = GRandom.rand(0, poemSize);
        valueHelp = TableManager.GetInstance().GetData<LoadingHelp>(randomP + 1);
        poetryLb.text = valueHelp.textType != 0 ? GHelper.id2Str(valueHelp.poem) : string.Empty;

        //cg
        int index = GRandom.rand(0, maxCg);
        // An index of 2 loads "Texture/Loading/Loading2".
        string tempCg = string.Format("Loading{0}", index);

        onTextureLoadFinish
            (ResManager.instance.loadAssetSync<Texture>("Texture/Loading/" + tempCg, ResManager.ResideType.InView));

        tween.extendOverCall = onTweenOver;

        if (!isScene)
            StartCoroutine(UpdateCurProgress());
    }

    private void onTextureLoadFinish(UnityEngine.Object o, object p1 = null, object p2 = null, object p3 = null)
    {
        if (o == null)
            return;
        cg.mainTexture = o as Texture;
    }

    private void onTweenOver(TweenCtrl.PlayMode mode, bool ignoreTimeScale)
    {
        // Only the end of the backward play closes the window; the forward play does not.
        if (mode == TweenCtrl.PlayMode.forback)
        {
            closeWindow();
        }
    }

    protected override void OnDisable()
    {
        closeWindow();
        clearVertexCach();
    }

    protected override void OnDestroy()
    {
        SceneManager.Instance.onLoadProgress = null;
        isScene = true;
        WindowManager.Single.closeWindow("VedioWindow");
    }

    void Update()
    {
        if (isScene)
        {
            if (SceneManager.Instance.loading_ao != null)
            {
                float p = SceneManager.Instance.loading_ao.progress;
                // Maps load progress 0 to 0.9 onto the range cursor to 1: with cursor 0.2 and
                // progress 0.45, the value is 0.45 / 0.9 * 0.8 + 0.2 = 0.6. It stops updating once
                // the value is exactly 1.
                if(p <= 0.9f && _fackAlias != 1)
                    _fackAlias = SceneManager.Instance.loading_ao.progress / 0.9f * (1f - SceneManager.Instance.cursor) + SceneManager.Instance.cursor;
                // Unity holds an async scene load at 0.9 while allowSceneActivation is false; the
                // last check makes this block run only once.
                if (p >= 0.9f && _fackProgress >= 1 && !SceneManager.Instance.loading_ao.allowSceneActivation)
                {
                    SceneManager.Instance.loading_ao.allowSceneActivation = true;

                    tween.Play(TweenCtrl.PlayMode.forback);
                }
            }

            // _fackProgress trails the target by 0.02 per frame, so going from 0.5 to 1 takes
            // about 25 frames and delays activation. The fill shows the larger of the two values.
            if (_fackProgress < _fackAlias)
                _fackProgress += 0.02f;
            else
                _fackProgress = _fackAlias;

            progressSp.fillAmount = _fackProgress > _fackAlias ? _fackProgress : _fackAlias;
        }
    }

    public void onLoadProgress(float f)
    {
        _fackAlias = f;
    }

    /// <summary>
    /// Uses unscaled time so a zero timeScale does not stall it; here _fackProgress holds the
    /// elapsed seconds, and the bar shows their clamped fraction of duration.
    /// </summary>
    IEnumerator UpdateCurProgress()
    {
        float time_temp = 0;
        while (time_temp < duration)
        {
            time_temp += Time.unscaledDeltaTime;
            _fackProgress = time_temp;
            _fackAlias = Mathf.Clamp(_fackProgress / duration, 0, 1);

            progressSp.fillAmount = _fackAlias;
            yield return null;
        }
        tween.Play(TweenCtrl.PlayMode.forback);
    }
}
