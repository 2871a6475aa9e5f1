/*
 * Base component for widgets inside a window. Its window hooks by default accept every event and
 * ignore messages. The window property is an alias of m_WindowActorRef, which wraps one private
 * field.
 */
using UnityEngine;
using ElviTix;

public class WindowAdapter : AutoBindMono
{
    //"""----------------------------------------
    //	保存自己属于哪个窗口的引用，在窗口启动时设置
    //"""
    public virtual bool OnWindowEvent(WindowActor.WindowEvent Event)
    {
        return true;
    }

    public virtual void OnRecieveMessage(string name)
    {
    }

    #region
    private WindowActor windowActor;
    public WindowActor window { get { return m_WindowActorRef; } set { m_WindowActorRef = value; } }
    public WindowActor m_WindowActorRef
    {
        get
        {
            return windowActor;
        }
        set
        {            
            windowActor = value;
        }
    }
    #endregion
}
