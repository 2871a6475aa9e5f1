/*
 * Unity window that draws MsgCenter's one dialog and plays its queued notifications. Init, run on
 * Start or on the first display call, wires the tween callbacks, sets the panel depth and
 * registers with MsgCenter. Update polls the triggers, starts the next queued notification, and
 * sets visibility from Triggering once no dialog or notification is active. SubmitDailog plays the
 * hide tween and ends in OnDlgResult, which clears the dialog before calling the callback and then
 * DoMsgResult. A notification ends through a timed Invoke of OnNTFOver, which plays the back tween
 * and frees the slot in OnNTFTweenOver.
 */
using UnityEngine;
using System.Collections.Generic;

using com.elvitix.core.expression;

using MsgResult = MsgCenter.MsgResult;
using MsgDialog = MsgCenter.MsgDialog;
using Notification = MsgCenter.Notification;

using WindowStatement = WindowActor.WindowStatement;

/// <summary>
/// 消息框管理类
/// </summary>
public class MsgDisplay : Window
{
	public const string Resource = "MsgDisplay";

	public DialogDisplay m_DlgDisplayer;
	public NotificationDisplay m_NtfDisplayer;

	private MsgDialog m_MsgDlg = null;
	private Notification m_NTF = null;
	/// <summary>
	/// The chosen button, kept from SubmitDailog until OnDlgResult runs after the hide tween.
	/// </summary>
	private int m_MsgBtn = 0;
	private MsgResult m_Callback = null;

	private bool m_bInited = false;
	private BoxCollider m_BoxCollider = null;	// 用户阻挡触碰

	public int m_NTFPool = 10;					// 飘字队列长度上限，0表示不限
	/// <summary>
	/// Ordered by priority, highest first, with ties kept in arrival order. Index 0 plays next.
	/// </summary>
	private List<Notification> m_NTFList = new List<Notification>();

	private int m_nDepth = 0;
	public int Depth { get { return m_nDepth; } }
	private UIEventListener.VoidDelegate m_ClickCB = null;
	public UIEventListener.VoidDelegate callback {
		get {
			return m_ClickCB;
        }
		set {
			m_ClickCB = value;
        }
	}

	private TweenFilter m_TweenFilter = new TweenFilter();

	/// <summary>
	/// Display calls can arrive before Start, so each entry point calls this and the flag keeps it
	/// to one run.
	/// </summary>
	private void Init()
	{
		if (m_bInited)
			return ;

		m_NtfDisplayer.Init();
		m_DlgDisplayer.Init();

		if (m_NtfDisplayer.m_Tweener)
			m_NtfDisplayer.m_Tweener.callback = OnNTFTweenOver;
		if (m_DlgDisplayer.dlgTweener)
			m_DlgDisplayer.dlgTweener.callback = OnDlgResult;

		PanelLayer Layer = new PanelLayer(transform);
		m_nDepth = 3000;
		Layer.SetPanelDepth(m_nDepth);
		Layer = null;

		drawTransparent = true;
		
		// Registering destroys any other display that was loaded before.
		MsgCenter.LoadMsgPlayer(this);
		m_BoxCollider = GetComponent<BoxCollider>();

		m_bInited = true;
		Visible = MsgCenter.Triggering;
	}

	protected override void OnEnable()
	{
		Vector3 pos = transform.localPosition;
		pos.z = WindowActor.Instance.Within_Depth - 1f;
		transform.localPosition = pos;
	}

	protected override void Start()
	{
		if (!m_bInited)
			Init();
	}

	void Update()
	{
		MsgCenter.CheckTrigger();

		// Each frame starts at most one notification, and it returns early while a notification or
		// dialog is active.
		if (CheckNTF() || m_NTF != null)
			return ;
		if (m_MsgDlg != null)
			return ;
		
		Visible = MsgCenter.Triggering;
	}

	private bool CanPlayNTF
	{
		get {
			if (m_NTF != null)
				return false;
			if (m_NTFList.Count == 0)
				return false;
			// A tween still running, such as the previous notification's back tween, delays the
			// next notification.
			if (m_NtfDisplayer.m_Tweener && m_NtfDisplayer.m_Tweener.started)
				return false;
			return true;
		}
	}

	private bool CheckNTF()
	{
		if (CanPlayNTF)
		{
			m_NTF = m_NTFList[0];
			m_NTFList.RemoveAt(0);
			m_NtfDisplayer.UpdateNotification(m_NTF);
			m_NtfDisplayer.gameObject.SetActive(true);
			
			if (m_NtfDisplayer.m_Tweener && !m_NTF.overrideIcon)
			{
				m_TweenFilter.filterString = m_NTF.playTweenFilter;
				int result = m_NtfDisplayer.m_Tweener.Play(m_TweenFilter, TweenCtrl.PlayMode.forward);
				// For example, with time 2 and a forward time of 0.5, OnNTFOver runs after 2.5 s.
				// When Play returns 0, it runs after 2 s.
				Invoke("OnNTFOver", m_NTF.time + (result != 0 ? m_NtfDisplayer.m_Tweener.m_ForwardTime : 0f));
			}
			else
			{
				Invoke("OnNTFOver", m_NTF.time);
			}

			return true;
		}
		return false;
	}

	private void OnDlgResult(TweenCtrl.PlayMode mode, bool bSuccess)
	{
		// Only the end of the hide (forback) tween closes the dialog; the end of the show tween is
		// ignored.
		if (mode == TweenCtrl.PlayMode.forback)
		{
			if (bSuccess)
			{
				// The id is read before m_MsgDlg is cleared.
				int nDlgID = m_MsgDlg.ID;
				if (m_MsgDlg.transitWindow) {
					WindowActor.Instance.CloseWindowTotally(m_MsgDlg.window);
				}
				m_DlgDisplayer.Unload();
				m_MsgDlg = null;
				if (m_BoxCollider)
					m_BoxCollider.enabled = false;
				m_DlgDisplayer.gameObject.SetActive(false);

				// Dialog state and the callback are cleared first, so the callback can open a new
				// dialog with its own callback.
				MsgResult localCB = m_Callback;
				m_Callback = null;
				if (localCB == null || localCB(m_MsgBtn)) {
					MsgCenter.DoMsgResult(nDlgID, m_MsgBtn);
				}
			}
		}
	}

	private void OnNTFTweenOver(TweenCtrl.PlayMode mode, bool bSuccess)
	{
		if (mode == TweenCtrl.PlayMode.forback)
		{
			if (bSuccess)
			{
				m_NtfDisplayer.Unload();
				m_NTF = null; 
				m_NtfDisplayer.gameObject.SetActive(false);
			}
		}
	}
	private void OnNTFOver()
	{
		int result = 0;
		if (m_NtfDisplayer.m_Tweener && !m_NTF.overrideIcon)
		{
			m_TweenFilter.filterString = m_NTF.backTweenFileter;
			result = m_NtfDisplayer.m_Tweener.Play(m_TweenFilter, TweenCtrl.PlayMode.forback);
		}
		// 0 means no back tween is playing and no completion callback will come, so the slot is
		// freed here.
		if (result == 0)
			OnNTFTweenOver(TweenCtrl.PlayMode.forback, true);
	}
	/// <summary>
	/// 消息显示功能
	/// id			消息的ID
	/// callback	对话框结果的回调，可为null
	/// msg			消息可选参数
	/// </summary>
	public bool DisplayMsg(System.Type type, int id, MsgResult callback, params string[] msg)
	{
		Init();

		bool result = false;

		MsgCenter.DefaultMsgParams(id);
		ElviTix.TableUtility.MsgConfig config = ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.MsgConfig), id) as ElviTix.TableUtility.MsgConfig;
		if (config == null)
		{
			// The entry with key 99 replaces a missing row, and its only argument becomes the
			// missing id. The result can still become true below.
			config = ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.MsgConfig), 99) as ElviTix.TableUtility.MsgConfig;
			msg = new string[]{ "msgId=" + id };
			result = false;
		}

		PanelLayer Layer = new PanelLayer(transform);
		m_nDepth = config.depth <= 0 ? 3000 : config.depth;
		Layer.SetPanelDepth(m_nDepth);
		Layer = null;

		// Type 1 opens a dialog only when none is open; type 2 is always queued. Any other type,
		// or a busy dialog, returns false.
		if (config.msg_type == 1 && m_MsgDlg == null)
		{
			m_Callback = callback;
			DisplayDialog(type, config, msg);
			Visible = true;
			// A transit dialog whose redirect fails leaves m_MsgDlg null, so false is returned.
			result = m_MsgDlg != null;
		}
		else if (config.msg_type == 2)
		{
			AddNotification(type, config, msg);
			Visible = true;
			result = true;
		}

		return result;
	}

	private void DisplayDialog(System.Type type, ElviTix.TableUtility.MsgConfig config, params string[] msg)
	{
		Init();

		m_MsgDlg = new MsgDialog(type, config, msg);
		if (m_MsgDlg.transitWindow) {
			if (!WindowActor.Instance.RedirectToWindow(m_MsgDlg.window, WindowActor.JumpType.forward))
				m_MsgDlg = null;
		}
		else {
			m_DlgDisplayer.gameObject.SetActive(true);
			m_DlgDisplayer.UpdateDialog(m_MsgDlg, OnDlgBtnClick);
			if (m_BoxCollider)
				m_BoxCollider.enabled = true;
			if (m_DlgDisplayer.dlgTweener)
			{
				m_TweenFilter.filterString = !string.IsNullOrEmpty(m_MsgDlg.show) ? m_MsgDlg.show : "show";
				m_DlgDisplayer.dlgTweener.Play(m_TweenFilter, TweenCtrl.PlayMode.forward);
			}
		}
	}

	public bool DisplayMsg(MsgDialog config, MsgResult callback, params string[] msg)
	{
		Init();

		if (config == null || m_MsgDlg != null)
			return false;
		m_MsgDlg = config;

		if (m_MsgDlg.transitWindow) {
			bool result = WindowActor.Instance.RedirectToWindow(m_MsgDlg.window, WindowActor.JumpType.forward);
			if (!result)
				m_MsgDlg = null;
			else
				m_Callback = callback;
			return result;
		}
		else {
			m_DlgDisplayer.gameObject.SetActive(true);
			m_DlgDisplayer.UpdateDialog(m_MsgDlg, OnDlgBtnClick);
			m_Callback = callback;
			if (m_BoxCollider)
				m_BoxCollider.enabled = true;
			Visible = true;
			if (m_DlgDisplayer.dlgTweener)
			{
				m_TweenFilter.filterString = !string.IsNullOrEmpty(m_MsgDlg.show) ? m_MsgDlg.show : "show";
				m_DlgDisplayer.dlgTweener.Play(m_TweenFilter, TweenCtrl.PlayMode.forward);
			}
			return true;
		}
	}

	private void AddNotification(System.Type type, ElviTix.TableUtility.MsgConfig config, params string[] msg)
	{
		Notification ntf = new Notification(type, config, msg);

		bool bAdd = false;
		for(int i = 0; i < m_NTFList.Count; i++)
		{
			if (ntf.priority > m_NTFList[i].priority)
			{
				// The strict comparison places a new entry after those of equal priority. For
				// example, adding 3 to [5,3,1] gives [5,3,3,1].
				m_NTFList.Insert(i, ntf);
				bAdd = true;
				break;
			}
		}
		if (!bAdd)
			m_NTFList.Add(ntf);

		// The lowest-priority tail is dropped, which can be the entry just added.
		if (m_NTFList.Count > m_NTFPool && m_NTFPool > 0)
			m_NTFList.RemoveAt(m_NTFList.Count - 1);
	}

	private void OnDlgBtnClick(GameObject go)
	{
		int btn_id;
		// The first three characters of the name are skipped and the rest is parsed as the button
		// index. For example, "btn2" gives index 2; a non-numeric rest is ignored.
		string btnIDstr = go.name.Substring(3);
		if (int.TryParse(btnIDstr, out btn_id))
		{
			SubmitDailog(m_MsgDlg.ID, m_MsgDlg.GetBtn(btn_id));
		}
	}

	public void SubmitDailog(int ID, int btn)
	{
		if (m_MsgDlg != null && m_MsgDlg.ID == ID)
		{
			// Stored now and read in OnDlgResult after the tween ends.
			m_MsgBtn = btn;

			// Override and transit dialogs close at once without the hide tween.
			if (m_DlgDisplayer.dlgTweener && !m_MsgDlg.overrideIcon && !m_MsgDlg.transitWindow)
			{
				m_TweenFilter.filterString = !string.IsNullOrEmpty(m_MsgDlg.hide) ? m_MsgDlg.hide : "hide";
				int result = m_DlgDisplayer.dlgTweener.Play(m_TweenFilter, TweenCtrl.PlayMode.forback);
				if (result == 0) {
					OnDlgResult(TweenCtrl.PlayMode.forback, true);
				}
			}
			else {
				OnDlgResult(TweenCtrl.PlayMode.forback, true);
			}
		}
	}

	public MsgDialog currentMsgDialog { get { return m_MsgDlg; } }
	public MsgDialog topDialog { get { return m_MsgDlg; } }
	public MsgDialog MessageDlg { get { return m_MsgDlg; } }
	public MsgDialog GetCurMsgDialog { get { return m_MsgDlg; } }
	public MsgDialog Dialog { get { return m_MsgDlg; } }
	public MsgDialog CurrentDialog { get { return m_MsgDlg; } }
	public MsgDialog first { get { return m_MsgDlg; } }
	public MsgDialog curMsgDialog { get { return m_MsgDlg; } }
	public MsgDialog currentActor { get { return m_MsgDlg; } }
	public UIEventListener.VoidDelegate Clicked { get { return callback; } set { callback = value; } }
	public int panelDepth { get { return Depth; } }
	public int messageCount { get { return (m_MsgDlg != null ? 1 : 0) + (m_NTF != null ? 1 : 0) + m_NTFList.Count; } }

	public Notification currentNotification { get { return m_NTF; } }

	void OnClick()
	{
		if (callback != null)
			callback(gameObject);
    }

    public void InterruptNTF(Filter<Notification> filter)
    {
        // Walking backwards keeps RemoveAt from skipping entries.
        for (int i = m_NTFList.Count - 1; i >= 0; i--)
        {
            if (filter == null || !filter.FilterTarget(m_NTFList[i]))
            {
                m_NTFList.RemoveAt(i);
            }
        }
    }

	public class TweenFilter : Filter<string>
    {
		public string filterString;

        public override bool FilterTarget(string arg)
        {
			// An empty filter accepts everything; otherwise arg must be non-empty and a substring
			// of filterString. For example, filter "show,pop" accepts "pop" and also "sho".
			return string.IsNullOrEmpty(filterString) || (!string.IsNullOrEmpty(arg) && filterString.Contains(arg));
        }
    }
}
