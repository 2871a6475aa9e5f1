/*
 * Binds a UIToggle to a content root, so the root is shown while the tab is selected, optionally
 * animated by a TweenCtrl. Start fills in the missing root and tween, hooks the tween's round-over
 * and the toggle's onChange, and syncs state through ResetStat. On each toggle change an Interrupt
 * callback can veto it, which puts back the previous state. Otherwise m_Selected follows the
 * toggle. m_Selected holds the last accepted state, while toggleValue reads the live toggle.
 */
using App;
using UnityEngine;

public class TabPage : MonoBehaviour
{
	public delegate bool InterruptBoolCallback(GameObject sender, bool val);
	public delegate bool InterruptCallback(GameObject sender);
	public UIToggle m_TabToggle;
	public bool m_ToggleValue;
	public Transform m_ContentRoot;
	public TweenCtrl m_Tween;
	private bool m_Selected;
	private bool m_TabEnable = true;
	private TabPage.InterruptBoolCallback m_Interrupt;
	private UIEventListener.VoidDelegate m_OnChange;
	public TabPage.InterruptBoolCallback Interrupt
	{
		get
		{
			return m_Interrupt;
		}
		set
		{
			m_Interrupt = value;
		}
	}
	public UIEventListener.VoidDelegate OnChange
	{
		get
		{
			return m_OnChange;
		}
		set
		{
			m_OnChange = value;
		}
	}
	public bool selected
	{
		get
		{
			return m_Selected;
		}
	}
	// Under the names callers use: whether the page is shown, selecting it, the interrupt check
	// and the change listener.
	public bool Active { get { return selected; } }
	public bool Selected { get { return toggleValue; } set { toggleValue = value; } }
	public UIEventListener.VoidDelegate e_OnActivated { get { return OnChange; } set { OnChange = value; } }
	public bool tabEnable
	{
		get
		{
			return m_TabEnable;
		}
		set
		{
			m_TabEnable = value;
			if (m_TabToggle)
			{
				m_TabToggle.enabled = value;
			}
		}
	}
	public bool toggleValue
	{
		get
		{
			if (m_TabToggle)
			{
				// When a toggle is assigned, its value overwrites the cached field, so
				// m_ToggleValue only decides the result without one.
				m_ToggleValue = m_TabToggle.value;
			}
			return m_ToggleValue;
		}
		set
		{
			// Writes happen only when the new value differs from the current one.
			if (toggleValue ^ value)
			{
				m_ToggleValue = value;
				if (m_TabToggle)
				{
					m_TabToggle.value = value;
				}
			}
		}
	}
	private void Start()
	{
		if (!m_ContentRoot)
		{
			m_ContentRoot = base.transform;
		}
		if (!m_Tween)
		{
			m_Tween = m_ContentRoot.GetComponent<TweenCtrl>();
		}
		if (m_Tween)
		{
			m_Tween.onRoundOver = new TweenCtrl.VoidDelegate(OnTweenRoundOver);
		}
		ResetStat();
		if (m_TabToggle)
		{
			m_TabToggle.onChange.Add(new EventDelegate(this, "OnToggleChanged"));
		}
	}
	private void OnToggleChanged()
	{
		// A true result rejects the change: the toggle goes back to m_Selected and OnChange is
		// skipped.
		if (Interrupt != null && Interrupt(base.gameObject, toggleValue))
		{
			toggleValue = m_Selected;
			return;
		}
		m_Selected = toggleValue;
		if (toggleValue)
		{
			if (m_Tween)
			{
				if (m_ContentRoot)
				{
					m_ContentRoot.gameObject.SetActive(true);
				}
				m_Tween.Play(new TweenCtrl.PlayMode[]
				{
					TweenCtrl.PlayMode.forward
				});
			}
			else
			{
				OnSelectedStatChanged();
			}
		}
		else if (m_Tween)
		{
			if (m_ContentRoot)
			{
				// The root is activated even for the hiding tween so the animation is visible;
				// OnSelectedStatChanged hides it after a completed round.
				m_ContentRoot.gameObject.SetActive(true);
			}
			m_Tween.Play(new TweenCtrl.PlayMode[]
			{
				TweenCtrl.PlayMode.forback
			});
		}
		else
		{
			OnSelectedStatChanged();
		}
		if (OnChange != null)
		{
			OnChange(base.gameObject);
		}
	}
	private void OnTweenRoundOver(TweenCtrl.PlayMode current, bool completed)
	{
		// Only a completed round applies m_Selected to the root.
		if (completed)
		{
			OnSelectedStatChanged();
		}
	}
	private void OnSelectedStatChanged()
	{
		if (m_ContentRoot)
		{
			m_ContentRoot.gameObject.SetActive(m_Selected);
		}
	}
	public void ResetStat()
	{
		if (m_Tween)
		{
			// Any running tween is stopped before visibility is set directly from the current
			// toggle value.
			m_Tween.Interrupt();
		}
		m_Selected = toggleValue;
		if (m_ContentRoot)
		{
			m_ContentRoot.gameObject.SetActive(m_Selected);
		}
		if (m_TabToggle)
		{
			m_TabToggle.enabled = m_TabEnable;
		}
	}
	private void OnDestroy()
	{
		if (m_TabToggle)
		{
			// Clear removes every onChange delegate on the toggle, not only the one Start added.
			m_TabToggle.onChange.Clear();
		}
	}
}
