/*
 * Blinks a tip board, the first child, on the main window. It stays hidden for m_DelaySeconds,
 * then shows for m_ShowSeconds if a doing task passes TFilter and none of the ignored tips is
 * present, and repeats. The timer and board reset whenever messages or a guide are active, or the
 * main window loses focus. Focus events arrive through the observer registered in Start.
 */
using UnityEngine;

public class MainStoryTip : MonoBehaviour, WindowActor.IWindowObserver
{
    public string[] m_IgnoredTips;

    public float m_DelaySeconds = 0;

    public float m_ShowSeconds = 0;

    public int m_MaxLv;

    private GameObject tipBoard;

    private float stepTimer;

    Filter<BaseTask> _tfilter;
    #region Mono Method

    void Start()
    {
        _tfilter = new TFilter();
        if (transform.childCount > 0)
            tipBoard = transform.GetChild(0).gameObject;
        // Without a child there is nothing to show, so the component turns itself off and never
        // registers as an observer.
        if (tipBoard)
        {
            tipBoard.SetActive(false);
            WindowActor.ActorService.AddObserver(this);
        }
        else
            enabled = false;
    }

    void Update()
    {
        if (MsgCenter.MessageCount != 0 || GuideSystem.Instance.isGuiding())
        {
            stepTimer = 0;
            if (tipBoard && tipBoard.activeSelf )
                tipBoard.SetActive(false);
            return;
        }
        stepTimer += Time.unscaledDeltaTime;
        // Example: with delay 3 and show 5, a hidden board is checked after 3 s and, once shown,
        // hidden again after 5 s; unscaled time keeps this running while the game is paused or
        // slowed.
        float delta = tipBoard.activeSelf ? m_ShowSeconds : m_DelaySeconds;
        if (stepTimer > delta)
        {
            stepTimer = 0;
            UpdateState();
        }
        // Past the level cap the board hides and updates stop, though a later onGainedFocus
        // enables the component again and this check repeats.
        if (m_MaxLv > 0 && PlayerManager.GetInstance().playerLv > m_MaxLv)
        {
            tipBoard.SetActive(false);
            enabled = false;
        }
    }

    #endregion

    #region Local Method

    void UpdateState()
    {
        if (!tipBoard)
            return;
        // Hiding needs no checks; only showing can be vetoed by the ignored tips and by the task
        // query.
        bool isShow = !tipBoard.activeSelf;
        if (isShow)
        {
            for (int i = 0; i < m_IgnoredTips.Length; i++)
            {
                if (TipView.TipManager.HasTip(m_IgnoredTips[i]))
                {
                    isShow = false;
                    break;
                }
            }
        }
        if (isShow)
        {
            var tasks = TaskManager.instance.GetTaskQueue(TaskState.doing, _tfilter);
            isShow = tasks.Count > 0;
        }
        if (isShow ^ tipBoard.activeSelf)
            tipBoard.SetActive(isShow);
    }

    void OnDestroy()
    {
        WindowActor.ActorService.RemoveObserver(this);
    }
    #endregion

    #region IWindowObserver

    public bool WatchWindow(string winName)
    {
        return winName == "MainWindow";
    }

    public void OnWindowEvent(WindowActor window, WindowActor.WindowEvent evt)
    {
        if (evt == WindowActor.WindowEvent.onLostFocus)
        {
            stepTimer = 0;
            if (tipBoard)
                tipBoard.SetActive(false);
            enabled = false;
        }
        else if (evt == WindowActor.WindowEvent.onGainedFocus)
        {
            stepTimer = 0;
            enabled = true;
        }
    }
    #endregion
    class TFilter : Filter<BaseTask>
    {
        public override bool FilterTarget(BaseTask p)
        {
            // Keeps non-null tasks marked needShow whose meta type is 2.
            return p != null && p.needShow && p.TaskMeta.type == 2/*主线任务*/;
        }
    }
}
