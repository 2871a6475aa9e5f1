/*
 * Drives one achievement pop-up through waitting, coming, showing, leaving and back to waitting,
 * and reports every state change through NotifyCallback. NotifyTask fills the labels and icons
 * from a task and starts the intro tween. When that tween ends, or if there is none, a timed
 * display begins, after which StopShow interrupts the tweens and ends the note at once. Clicks are
 * passed back to the AchNotification given in NotifyTask.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using com.elvitix.mo.message;
using ElviTix.CommonSpace;

public class AchNote : MonoBehaviour {
    public enum NoteStat
    {
        waitting,
        coming,
        showing,
        leaving,
    }

    public delegate void StatNotify(AchNote ach, NoteStat st);

    public float m_Duration = 0;

    public UILabel m_AchName;

    public UISprite m_AchIcon;

    public UISprite m_AchLVIcon;

    public UILabel m_AchNum;

    private TweenCtrl m_TweenCtrlIn;

    private TweenCtrl m_TweenCtrlOut;

    private BaseTask m_NotifiedTask;

    private NoteStat m_Stat;

    private bool m_Inited;

    private AchNotification m_Manager;

    public StatNotify NotifyCallback {
        get; set;
    }

    public BaseTask NotifiedTask {
        get { return m_NotifiedTask; }
    }

    private void Awake() {
        Init();
        m_Stat = NoteStat.waitting;
    }

    /// <summary>
    /// Collects the TweenCtrl components on this object once. Group 1 is the intro, group 2 the
    /// outro, and group 0 serves as both; when several match, the last one found wins. The flag
    /// lets Awake and NotifyTask both call it without rebinding.
    /// </summary>
    private bool Init() {
        if (!m_Inited) {
            // 初始化动画
            TweenCtrl[] tcs = GetComponents<TweenCtrl>();
            for (int i = 0; i < tcs.Length; ++i) {
                if (tcs[i].m_Group == 1 || tcs[i].m_Group == 0) {
                    m_TweenCtrlIn = tcs[i];
                }
                if (tcs[i].m_Group == 2 || tcs[i].m_Group == 0) {
                    m_TweenCtrlOut = tcs[i];
                }
            }
            // 绑定动画
            if (m_TweenCtrlIn) {
                m_TweenCtrlIn.TweenOverCall = new TweenCtrl.VoidDelegate(OnTweenOver);
            }
            if (m_TweenCtrlOut) {
                m_TweenCtrlOut.TweenOverCall = new TweenCtrl.VoidDelegate(OnTweenOver);
            }

            m_Inited = true;
        }
        return m_Inited;
    }

    private void ChangeState(NoteStat st) {
        m_Stat = st;
        if (NotifyCallback != null) {
            NotifyCallback(this, st);
        }
    }

    public void NotifyTask(AchNotification manager, BaseTask task) {
        if (task == null) {
            return;
        }
        m_Manager = manager;
        Init();

        m_NotifiedTask = task;
        // The task is declared under the name task so the backtick-delimited placeholders in the
        // content template can be filled from the provider.
        var d = new TaskVisitor("task", m_NotifiedTask);
        TaskDataProvider.DataInstance.DeclareCustom(d);

        // auto concat
        m_AchName.text = Strings.GetComplateString(m_NotifiedTask.Actor.m_ContentIstance, '`', '`', TaskDataProvider.DataInstance);


        GHelper.setSprite(m_AchIcon, m_NotifiedTask.Actor.m_IconName);

        // Integer division picks the level icon; for example, ID 30012 gives 3 and the sprite
        // Ach_lv3.
        int type = (m_NotifiedTask.Actor.m_ID / 10000);
        string fn = "Ach_lv" + type;

        GHelper.setSprite(m_AchLVIcon, fn);

        // Shows the achievement-point reward count, or 0 when the task has no such reward.
        TaskReward itx = m_NotifiedTask.GetPReward(PlayerAttType.player_ach);
        int num = 0;
        if (itx != null) {
            num = itx.count;
        }
        m_AchNum.text = num.ToString();


        ChangeState(NoteStat.coming);

        int length = 0;
        if (m_TweenCtrlIn) {
            length = m_TweenCtrlIn.Play(TweenCtrl.PlayMode.Normal);
        }

        // With no intro tween, or one of zero length, the timed display starts at once instead of
        // waiting for OnTweenOver.
        if (length <= 0) {
            StartShow();
        }
    }


    private void OnTweenOver(TweenCtrl.PlayMode mode, bool isOrigin) {
        // Acts only when the tween returns to its origin; the current state decides whether that
        // finishes the intro or the exit.
        if (isOrigin) {
            if (NoteStat.coming == m_Stat) {
                StartShow();
            } else if (NoteStat.leaving == m_Stat) {
                End();
            }
        }
    }

    private void StartShow() {
        ChangeState(NoteStat.showing);
        // Waits m_Duration seconds, then calls StopShow.
        StartCoroutine("OnShowing", m_Duration);
    }

    IEnumerator OnShowing(float dur) {
        yield return new WaitForSeconds(dur);
        StopShow();
    }

    /// <summary>
    /// Sends leaving and then waitting to the callback within one call, so a listener sees both, in
    /// that order, before this returns.
    /// </summary>
    public void StopShow() {
        ChangeState(NoteStat.leaving);
        if (m_TweenCtrlIn) {
            m_TweenCtrlIn.Interrupt();
        }
        if (m_TweenCtrlOut) {
            m_TweenCtrlOut.Interrupt();
        }
        End();
    }

    private void End() {
        ChangeState(NoteStat.waitting);
    }

    // call back
    private void OnClick() {
        if (m_Manager) {
            m_Manager.AchNoteClickCallback();
        }
    }
}
