/*
 * Shows its GameObject only while the activity with m_ActId is doing or complish. It checks once
 * in Start and again on each ActivityStateChanged event for that id, until OnDestroy removes the
 * listener.
 */
using UnityEngine;

/**
 * 活动窗口默认打开页显示
 */
public class TOperateActTrigger : MonoBehaviour
{
    public int m_ActId;

    void Start()
    {
        TOperateActivity activity = OperateActivityManager.Instance.FindActivity(m_ActId);
        gameObject.SetActive(activity != null &&
            (activity.state == TaskState.doing || activity.state == TaskState.complish));
        // The listener is added even when the object starts hidden, so a later state change can
        // show it again; a missing activity hides it at start.
        OperateActivityManager.Instance.callbackCtor.AddEventListener(OnActChanged,
            TCallbackEvent.ActivityStateChanged);
    }

    void OnDestroy()
    {
        OperateActivityManager.Instance.callbackCtor.RemoveEventListener(OnActChanged,
            TCallbackEvent.ActivityStateChanged);
    }

    void OnActChanged(int type, object sender, params object[] argvs)
    {
        TOperateActivity oa = sender as TOperateActivity;
        if (oa != null && oa.actID == m_ActId)
        {
            gameObject.SetActive(oa.state == TaskState.doing || oa.state == TaskState.complish);
        }
    }
}
