/*
 * Plays a floor-counter animation. Display instantiates the UI_TowerRewardLevel prefab above the
 * open windows and starts DisplayEffect. DisplayEffect counts the label from 00 up to num + 1,
 * with optional start, change and end tween phases, then calls the supplied callback with the
 * effect's GameObject.
 */
using UnityEngine;
using System.Collections;

public class ResetTowerEffect  : MonoBehaviour
{
    public UILabel m_TxtStage;
    
    public float m_MaxTime = 2;
    public float m_DeltaTime = 0.1f;
    public float m_MinDeltaTime = 0.05f;
    
    /// <summary>
    /// 初始化并显示闯塔动画
    /// </summary>
    /// <param name="parent">挂载点</param>
    /// <param name="num">层数</param>
    public static GameObject Display(Transform parent, int num, UIEventListener.VoidDelegate otherCallBack)
    {
        Object obj = ResManager.Inst.loadAssetSync("UI/UI_TowerRewardLevel", ResManager.ResideType.None);
        GameObject go = ComponentToolkit.Instantiate(parent, "resetEff", obj);
       
        var panel = go.GetComponent<UIPanel>();
        if (panel)
        {
            panel.depth = WindowManager.Inst.OpenedWindowCount + 1;
        }
        ResetTowerEffect re = go.GetComponent<ResetTowerEffect>();
        re.otherCallBack = otherCallBack;
        go.SetActive(true);
        // The coroutine is started by name, so the string must match the DisplayEffect method.
        re.StartCoroutine("DisplayEffect", num + 1);
        return go;
    }

    UIEventListener.VoidDelegate otherCallBack = null;

    /// <summary>
    /// 显示闯塔动画
    /// </summary>
    /// <param name="max">显示到的层</param>
    IEnumerator DisplayEffect(int max)
    {
        m_TxtStage.text = "00";
        int now = 0;
        // The step time is m_MaxTime spread over max and clamped to [m_MinDeltaTime, m_DeltaTime],
        // and delta is how many floors each step adds. With the defaults and max 100, 2/100 = 0.02
        // clamps to 0.05 and delta = ceil(min(5, 40)) = 5, giving 20 steps of 0.05 s. With max 10,
        // the step is 0.1 s and delta is 1.
        float deltaTime = m_MaxTime > 0 ? Mathf.Clamp(m_MaxTime / max, m_MinDeltaTime, m_DeltaTime) : m_DeltaTime;
        var yieldHanlder = new WaitForSeconds(deltaTime);
        int delta = m_MaxTime > 0 ? Mathf.Max(1, Mathf.CeilToInt(Mathf.Min(max * deltaTime, m_MaxTime / deltaTime))) : 1;


        TweenCtrl tween = GetComponent<TweenCtrl>();
        SampleStrFilter filter = new SampleStrFilter("start");
        if (tween)
        {
            tween.Play(filter);
            while (tween.IsPlaying)
                yield return null;
        }
        else
        {
            yield return yieldHanlder;
        }
        filter.Key = "change";
        while (now < max)
        {
            yield return yieldHanlder;
            // The last step is clipped so the label ends exactly on max.
            now = Mathf.Min(now + delta, max);
            m_TxtStage.text = now.ToString("00");
            if (tween)
            {
                tween.Play(filter);
            }
        }

        filter.Key = "end";
        if (tween)
        {
            tween.Play(filter);
            while (tween.IsPlaying)
                yield return null;
        }

        OnOver();

    }

    void OnOver()
    {
        if (otherCallBack != null)
        {
            otherCallBack(gameObject);
        }
    }
}
