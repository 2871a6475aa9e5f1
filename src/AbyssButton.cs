/*
 * Forwards taps on m_click_button to the battle scene's slash handler. On request, it plays a hint
 * that alternates between two hand objects at a fixed interval for a set duration, then hides
 * both.
 */
using UnityEngine;

public class AbyssButton : MonoBehaviour
{
    public GameObject m_hand_normal;
    public GameObject m_hand_click;
    public GameObject m_click_button;
    private bool m_show_click;
    private WaitForSeconds m_wait;
	public float m_last_time = 3f;
	public float m_interval_time = 0.1f;

	void Start ()
    {
        UIEventListener.Get(m_click_button).onClick = OnClick;
        // The wait is built once here, so later changes to m_interval_time change the number of
        // toggles but not the wait.
        m_wait = new WaitForSeconds(m_interval_time);
	}
	
	void Update ()
    {
	}

    public void OnClick(GameObject go)
    {
        BattleSceneManager.GetInstance().OnSlashButtonClick();
    }

    public void ShowClick()
    {
        StartCoroutine(SmoothClick());
    }

    protected System.Collections.IEnumerator SmoothClick()
    {
        // The default 3 s at 0.1 s gives about 30 toggles.
        int behaviourTime = (int)(m_last_time / m_interval_time);
        while (behaviourTime > 0)
        {
            m_hand_click.SetActive(m_show_click);
            m_hand_normal.SetActive(!m_show_click);
            m_show_click = !m_show_click;
            behaviourTime--;
            yield return m_wait;
        }
        m_hand_click.SetActive(false);
        m_hand_normal.SetActive(false);
    }
}
