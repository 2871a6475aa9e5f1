/*
 * Shows the arena loading screen: a progress bar driven by the scene loader, a rotating help tip,
 * and avatars plus a power total for both sides. Start subscribes onLoadProgress to SceneManager,
 * fills the screen through init and plays the help tween forward. Update eases the bar toward a
 * target, which comes from that callback or from the async load's progress. Once the bar is full
 * it lets the scene activate and plays the tween back and forth, and the end of that tween closes
 * the window.
 */
using SharpLua;
using UnityEngine;
using System.Collections.Generic;
using System;
using com.elvitix.mo.message;

public class ArenaLoadingWindow : Window
{
    public UILabel m_TxtProgress;   //加载百分比数值
    public UISlider m_SliderProgress;       //加载条
    public UILabel m_TxtHelp;
    public TweenCtrl m_TwnLoadingHelp;

    /// <summary>
    /// Static, so the tip keeps cycling across successive loading screens instead of restarting
    /// each time.
    /// </summary>
    private static int _HelpIndex;

    /// <summary>
    /// m_LerpTarget is where the bar is heading; m_LerpValue is what it shows, stepping toward the
    /// target by 0.02 per frame.
    /// </summary>
    private float m_LerpTarget;
    private float m_LerpValue;

    public GameObject m_HeroAvatarPrefab;
    public GameObject m_ChallengerAvatarPrefab;

    public UILabel[] m_TxtHpAtt;
    public Transform[] m_HeroAnchors;
    public Transform[] m_ChallengerAnchors;

    protected override void Awake()
    {
        base.Awake();
        isNotScale = true;
    }

    protected override void Start()
    {
        AudioSystem.instance.play(8, null, AudioSystem.SwitchType.Fade);

        SceneManager.instance.OnLoadProgressUpdateEvent = onLoadProgress;

        init();

        m_TwnLoadingHelp.NotifyArrivedDelegate = onTweenOver;
        m_TwnLoadingHelp.Play(TweenCtrl.PlayMode.forward);
    }

    void Update()
    {
        if (SceneManager.instance.loading_ao != null)
        {
            float progress = SceneManager.instance.loading_ao.progress;
            // Unity's async load reports at most 0.9 while activation is held, so progress is
            // divided by 0.9 and mapped onto the range from SceneManager.cursor to 1; e.g. cursor
            // 0.2 and progress 0.45 give 0.5 × 0.8 + 0.2 = 0.6. Once the target is 1 it is no
            // longer overwritten here.
            if (progress <= 0.9f && m_LerpTarget != 1.0f) m_LerpTarget = SceneManager.instance.loading_ao.progress / 0.9f * (1.0f - SceneManager.instance.cursor) + SceneManager.instance.cursor;
            // Activation waits until the bar has visibly reached 1, and the allowSceneActivation
            // check makes the back-and-forth tween start only once.
            if (progress >= 0.9f && m_LerpValue >= 1.0f && !SceneManager.instance.loading_ao.allowSceneActivation)
            {
                SceneManager.instance.loading_ao.allowSceneActivation = true;
                this.m_TwnLoadingHelp.Play(TweenCtrl.PlayMode.forback);
            }
        }

        // At 0.02 per frame an empty-to-full bar takes about 50 frames; a target below the current
        // value snaps the bar down at once.
        if (m_LerpValue < m_LerpTarget)
            m_LerpValue += 0.02f;
        else
            m_LerpValue = m_LerpTarget;

        m_SliderProgress.value = m_LerpValue > m_LerpTarget ? m_LerpTarget : m_LerpValue;
    }

    /// <summary>
    /// Only the forback play, started when activation is allowed, closes the window; the opening
    /// forward play does not.
    /// </summary>
    void onTweenOver(TweenCtrl.PlayMode mode, bool forward)
    {
        if (mode == TweenCtrl.PlayMode.forback)
        {
            closeWindow();
        }
    }

    protected override void OnDisable()
    {
        closeWindow();
    }

    protected override void OnDestroy()
    {
        // Clears the loader's callback so it no longer points at this destroyed window.
        SceneManager.instance.OnLoadProgressUpdateEvent = null;
    }

    public void onLoadProgress(float value)
    {
        m_LerpTarget = value;
    }

    private void init()
    {
        // The help row is looked up with key _HelpIndex + 1, and a ContentID of 0 leaves the tip
        // empty.
        ElviTix.TableUtility.LoadingHelp help = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.LoadingHelp>(_HelpIndex + 1);
        m_TxtHelp.text = (help.ContentID != 0 ? GHelper.id2Str(help.ContentID) : string.Empty);

        // Wraps by the table's pool size; with 3 rows the index goes 0, 1, 2, 0.
        _HelpIndex = (_HelpIndex + 1) % ElviTix.TableUtility.TableManager.GetInstance().GetPoolSize(typeof(ElviTix.TableUtility.LoadingHelp));

        ArenaProcessManager.Role x_Role = ArenaProcessManager.instance.awayRole;
        ArenaProcessManager.Role r_Role = ArenaProcessManager.instance.homeRole;

        // Each side's power is the sum of its heroes' attPower plus the current hero's hp rounded
        // up, replaced by nowFight.power once the match is over.
        int arrtValue = 0;
        //our
        {
            GameObject go;
            List<ChsHeroInfo> heroArray = x_Role.GetSortedArray();
            for (int i = 0, imax = heroArray.Count; i < imax; i++)
            {
                go = UnityEngine.Object.Instantiate(m_HeroAvatarPrefab) as GameObject;
                // Heroes are parented by their sorted index, so a side's list must not be longer
                // than the anchors reserved for it.
                go.transform.parent = m_HeroAnchors[i];
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.GetComponent<HeroItem>().hero = heroArray[i];

                arrtValue += heroArray[i].attPower;
            }

            if (ArenaProcessManager.instance.isVSEnd)
            {
                arrtValue = x_Role.nowFight.power;
            }
            else
            {
                arrtValue += Mathf.CeilToInt(x_Role.currentHeroPower.attrs.hp.floatValue);
            }

            m_TxtHpAtt[0].text = arrtValue.ToString();
        }

        arrtValue = 0;
        //other
        {
            GameObject go;
            List<ChsHeroInfo> heroArray = r_Role.GetSortedArray();

            for (int i = 0, imax = heroArray.Count; i < imax; i++)
            {
                go = UnityEngine.Object.Instantiate(m_HeroAvatarPrefab) as GameObject;
                // The home role's heroes use anchors from index 4 on, after the away role's.
                go.transform.parent = m_HeroAnchors[4 + i];
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.GetComponent<HeroItem>().hero = heroArray[i];

                arrtValue += heroArray[i].attPower;
            }

            if (ArenaProcessManager.instance.isVSEnd)
            {
                arrtValue = r_Role.nowFight.power;
            }
            else if (ArenaSummaryWindow.bAttType == ArenaType.PLAYOFF)
            {
                arrtValue = ArenaPlayoffChooseEnemyWindow.Inst.enemyPower;
            }
            else
            {
                arrtValue += Mathf.CeilToInt(r_Role.currentHeroPower.attrs.hp.floatValue);
            }

            m_TxtHpAtt[1].text = arrtValue.ToString();
        }
    }
}
