/*
 * Minimal loading screen that plays audio, cycles a dotted "Loading" label every half second, and
 * closes when onLoadProgress reports 1 or more.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.u2d.phriction.transitions;

public class LoadingWindow2 : Window
{
    public UILabel loadLb;
    protected override void Awake()
    {
        base.Awake();
        asyncLoad = true;
    }

    protected override void Start()
    {
        AudioSystem.Instance.play(40, null, AudioSystem.SwitchType.Fade);
        SceneManager.Instance.onLoadProgress = onLoadProgress;
        StartCoroutine(showLoading());
    }

    protected override void OnDestroy()
    {
        SceneManager.Instance.onLoadProgress = null;
        clearVertexCach();
    }

    IEnumerator showLoading()
    {
        string loadingStr = "Loading...";
        int index = 0;
        while (true)
        {
            if (SceneManager.Instance.loading_ao != null)
            {
                // Scene activation is allowed on every tick, so the scene switches as soon as its
                // load allows.
                SceneManager.Instance.loading_ao.allowSceneActivation = true;
            }
            // Lengths 7 to 10 give "Loading" followed by zero to three dots; index wraps after 3.
            loadLb.text = loadingStr.Substring(0, 7 + index);
            index = (index + 1) % 4;
            yield return new WaitForSeconds(0.5f);
        }
    }

    public void onLoadProgress(float f)
    {
        if (f >= 1)
        {
            closeWindow();
        }
    }
}
