/*
 * Makes the listed children hop one after another. Each child's local y follows a parabola that
 * rises and falls over time seconds and repeats every delay seconds. Each child starts 0.6 * time
 * later than the one before it.
 */
using UnityEngine;

public class ShakeChildren : MonoBehaviour
{
    public enum shaketype
    {
        toup,
        todown,
        toleft,
        toright
    }
    public shaketype st;
    public Transform[] childlist;
    public float Amplitude = 10;//理解为高度
    public float time = 1;//物体的回落时间
    public float delay = 4;//物体的延迟时间

    /// <summary>
    /// Seconds since the component started updating; it only grows, and FixTime folds it into the
    /// current period.
    /// </summary>
    float timer = 0;

    void Start()
    {
    }

    void move(Transform trans, float fixTime)
    {
        Vector3 v3 = trans.transform.localPosition;
        // The height is 0 at t 0 and at t time and peaks at Amplitude*time*time/4 halfway; with
        // Amplitude 10 and time 1, t 0.5 gives 2.5.
        v3.y = -1 * Amplitude * fixTime * (fixTime - time);//(二次函数设置抛物线）
        trans.transform.localPosition = v3;//(改变物体的实际坐标，y=0时，物体为原位）
    }

    /// <summary>
    /// Folds elapsed time into the current period and clamps it to the hop duration. With delay 4
    /// and time 1, 9.3 becomes 1.3 and is clamped to 1, so the child rests at y 0 until the next
    /// period. Negative input also gives 0.
    /// </summary>
    float FixTime(float otime)
    {
        float time = Mathf.Max(0, otime);//保证参数不小于0
        if (time < 0)
        {
            time = 0;
        }
        if (time > delay)
        {//如果总时间减去延时时间后大于0，传参减去多余的整周时间
            float fixcout = Mathf.Floor(time / delay);
            time -= (fixcout * delay);//求余大于0时，传参减去多余的整周时间
        }
        return Mathf.Clamp(time, 0, this.time);
    }

    void OnEnabel()
    {
        for (int i = 0; i < childlist.Length; i++)
        {
            childlist[i].transform.localPosition = Vector3.zero;
        }
    }

    void Update()
    {
        timer += Time.deltaTime;//星星更新时间
        float tempTimer = timer;
        for (int i = 0; i < childlist.Length; i++)
        {
            move(childlist[i], FixTime(tempTimer));
            // Each later child reads an earlier time, so a child whose shifted time is still
            // negative rests until its turn.
            tempTimer -= time*0.6f;
        }
    }

}
