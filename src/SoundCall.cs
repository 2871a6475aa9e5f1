/*
 * Plays sound m_SoundID on m_Source once the m_DelayTime countdown reaches zero, then disables
 * itself. The countdown restarts at full time on each enable, and an ID of 0 pauses it and
 * disables without playing.
 */
using UnityEngine;

public class SoundCall : MonoBehaviour
{
	public int m_SoundID;
	public TimeManager.CountDownTimer m_DelayTime;
	public GameObject m_Source;
	private void OnEnable()
	{
		m_DelayTime.ResetTime(m_DelayTime.allTime);
		m_DelayTime.paused = false;
	}
	private void Update()
	{
		if (m_SoundID == 0)
		{
			m_DelayTime.paused = true;
			base.enabled = false;
			return;
		}
		if (m_DelayTime.leftTime == 0f)
		{
			AudioSystem.Instance.play(m_SoundID, m_Source, AudioSystem.SwitchType.Fade, null);
			base.enabled = false;
		}
	}
	private void OnSoundEffect(int id)
	{
		AudioSystem.Instance.play(id, m_Source, AudioSystem.SwitchType.Fade, null);
	}
}
