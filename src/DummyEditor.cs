/*
 * Lets animation events play on a model outside battle. OnHitEvent freezes the Animator for the
 * event value in milliseconds, then ContinueAnimator resumes it at speed 1.
 */
using UnityEngine;
using com.dratenix.comwow;

public class DummyEditor : MonoBehaviour
{
    private Animator m_animator;
	
    public DummyEditor()
	{
	}
	
    void Start()
    {
        m_animator = GetComponent<Animator>();
    }
   
    void OnCreateEffect(int a)
    {
    }

    void OnHitEvent(int a)
    {
        m_animator.speed = 0f;
        // For example, a value of 250 resumes the animator after 0.25 seconds.
        Invoke("ContinueAnimator", a * 0.001f);
    }

    void OnPerpareEnd()
    {
    }

    public void ContinueAnimator()
    {
        m_animator.speed = 1f;
    }
}
