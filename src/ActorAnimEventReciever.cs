/*
 * Forwards Unity animation events raised on this GameObject to one assignable callback. Each call
 * passes the GameObject and the event's method name as a string. When no callback is set, every
 * event method does nothing. OnCreateEffect's int argument is not passed on.
 */
using UnityEngine;

public class ActorAnimEventReciever : MonoBehaviour
{
    private AnimEventNotify m_delegateHandle;

    public AnimEventNotify AnimEventHandler
    {
        get { return m_delegateHandle; }
        set { m_delegateHandle = value; }
    }

    /// <summary>
    /// Unity animation events call these methods by name, so renaming one would detach it from the
    /// clips' events. Each string passed on matches its method's name.
    /// </summary>
    void OnCreateEffect(int arg)
    {
        if (AnimEventHandler != null)
        {
            AnimEventHandler(gameObject, "OnCreateEffect");
        }
    }

    void OnHitEvent()
    {
        if (AnimEventHandler != null)
        {
            AnimEventHandler(gameObject, "OnHitEvent");
        }
    }

    void OnPerpareEnd()
    {
        if (AnimEventHandler != null)
        {
            AnimEventHandler(gameObject, "OnPerpareEnd");
        }
    }

    void MoveForward()
    {
        if (AnimEventHandler != null)
        {
            AnimEventHandler(gameObject, "MoveForward");
        }
    }

    void MoveBackward()
    {
        if (AnimEventHandler != null)
        {
            AnimEventHandler(gameObject, "MoveBackward");
        }
    }

    void OnSummonMonster()
    {
        if (AnimEventHandler != null)
        {
            AnimEventHandler(gameObject, "OnSummonMonster");
        }
    }

    void UpdateTarget()
    {
        if (AnimEventHandler != null)
        {
            AnimEventHandler(gameObject, "UpdateTarget");
        }
    }

    //----动画事件注册
    public delegate void AnimEventNotify(GameObject sender, string param);
}
