/*
 * Plays gained experience into a level bar: start either runs Run, which hands Add a share of exp
 * each frame over duration, or gives Finish all of it at once. Both paths end in Finish, which
 * calls the handler.
 */
using System.Collections;
using UnityEngine;
using ElviTix.TableUtility;

/// <summary>
/// Runs a hero's experience bar from (curLv, curExp) through the gained exp, level by level along
/// the LevelUp table's nextExp, then calls the OnFinish handed to start.
/// </summary>
public class UILvUp : MonoBehaviour
{
    public delegate void OnFinish();

    public int exp;
    public int curExp;
    public int curLv;
    public float duration = 1f;
    public UISlider expSlider;
    public UILabel lvLabel;
    public UILabel expLabel;

    private OnFinish m_OnFinish;

    public void start(bool animate, OnFinish onFinish)
    {
        m_OnFinish = onFinish;
        if (animate && gameObject.activeInHierarchy)
            StartCoroutine(Run());
        else
            Finish(exp);
    }

    IEnumerator Run()
    {
        float t = 0f;
        int shown = 0;
        while (shown < exp)
        {
            t += Time.deltaTime;
            // The share of exp due by time t; a duration of zero or less gives all of it in the
            // first frame.
            int target = duration <= 0f ? exp : Mathf.Min(exp, (int)(exp * t / duration));
            Add(target - shown);
            shown = target;
            yield return null;
        }
        // All of exp has been added, so Finish(0) only refreshes the labels and calls the handler.
        Finish(0);
    }

    void Finish(int rest)
    {
        Add(rest);
        if (m_OnFinish != null)
            m_OnFinish();
    }

    void Add(int gained)
    {
        if (gained > 0)
        {
            curExp += gained;
            LevelUp row = TableManager.GetInstance().GetDataByKey(typeof(LevelUp), curLv) as LevelUp;
            // Carries overflow into levels: at curLv 3 with curExp 80, nextExp 100 and 50 gained,
            // curExp becomes 30 at level 4. A missing row or a nextExp of zero or less stops it.
            while (row != null && row.nextExp > 0 && curExp >= row.nextExp)
            {
                curExp -= row.nextExp;
                ++curLv;
                row = TableManager.GetInstance().GetDataByKey(typeof(LevelUp), curLv) as LevelUp;
            }
            if (expSlider)
                expSlider.sliderValue = row == null || row.nextExp <= 0 ? 1f : 1f * curExp / row.nextExp;
        }
        if (lvLabel)
            lvLabel.text = string.Format("Lv.{0}", curLv);
        if (expLabel)
            expLabel.text = "+" + exp;
    }
}
