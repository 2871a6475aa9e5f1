/*
 * Runs UI windows as a navigation stack: each WindowActor reports its Unity lifecycle (OnEnable,
 * OnDisable, OnDestroy) to the one WindowStack, which keeps an ordered history of window names, a
 * registry of loaded windows by Name, the focused window, queued messages and a pending
 * redirection. A jump edits the history and then either reactivates a loaded window or asks
 * WindowManager to show it. The window's OnEnable then runs a resume coroutine that plays tweens
 * and calls ResumeAffairs until it returns false, marks the window active and lets the stack give
 * it focus. Focus, pause and destroy changes are raised as WindowEvents, first to the window's own
 * override and then through the stack to registered observers. Panel depth and z are recomputed
 * from history order, so windows later in the history draw above earlier ones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WindowActor : Window
{
	/// <summary>
	/// Lifecycle as set in this class: Awake sets create, OnEnable sets resume, the end of the
	/// resume coroutine sets active, OnDisable, PauseThisWindow and CloseThisWindow set pause, and
	/// OnDestroy sets destroy. The _focus setter refuses any window that is not active, so a window
	/// cannot take focus while it is still resuming.
	/// </summary>
	public enum WindowStatement : int
	{
		create,		// creating, until the first OnEnable
		resume,		// resume when windows opening
		active,		// resumed
		pause,		// paused by other windows opening
		destroy,	// destroyed
	}
	
	/// <summary>
	/// Raised through ResponseWindowEvent; onPrepare is raised only on the first enable after
	/// Awake, and the stack uses it to hand over a queued message.
	/// </summary>
	public enum WindowEvent : int
	{
		none,
		onCreated,
		onPrepare,
		onResumed,
		onGainedFocus,
		onLostFocus,
		onPaused,
		onDestroy,
	}
	
	/// <summary>Names of windows that callers jump to.</summary>
	public static class WINDOW_NAME
	{
		public const string ChatWindow = "ChatWindow";
		public const string RewardInfoWindow = "RewardInfoWindow";
	}

	/// <summary>
	/// ResetTrace and CreateTrace share the values of forback and forward, so JumpToWindow's switch
	/// treats them the same; popup and forward also share one branch there.
	/// </summary>
	public enum JumpType : int
	{
		none,
		popup,		// open a new window on front usually
		forward,	// open a new window and pause all old ones
		exchange,	// close last window and open a new window
		forback,	// close all upper windows to target window
		ResetTrace = forback,	// back to the window already in the trace
		CreateTrace = forward,	// open it anew on the trace
	}
	
	/// <summary>
	/// Read by PutWinToSequence, NotifyWinToResume and NotifyWinDestory: pushing a no_record or
	/// one_record window drops its older entries, one_record also collapses duplicates on resume,
	/// and no_record loses every entry when the window is destroyed.
	/// </summary>
	public enum RecordType : int
	{
		no_record,			// not named and not counting
		one_record,			// count only one same named window no matter where it placed
		all_record,			// count all windows
	}

	/// <summary>
	/// Registered per window name through SetRedirection; when this returns true, the stack keeps
	/// the redirection pending until the same object calls RedirectBy or InterruptRedirection.
	/// </summary>
	public interface IWindowRedirect
	{
		///<summary>
		/// Is the winName be redirected to another window. if there is any redirect, 
		/// you can setup yourself with WindowStack.JumpToWindow(anotherWindowName, type)
		///</summary>
		bool RedirectToWindow(string winName, JumpType type);
	};
	
	public interface IWindowObserver
	{
		///<summary>
		/// Is the win window will get the OnWindowEvent() callback
		///</summary>
		bool WatchWindow(string winName);

		///<summary>
		/// this win window got a message if he watched in WatchWindow()
		///</summary>
		void OnWindowEvent(WindowActor win, WindowEvent wevent);
	};
	
	/// <summary>
	/// Lazily created singleton; in _windows index 0 is the oldest entry and the last index is the
	/// top, and a name may appear more than once.
	/// </summary>
	public class WindowStack
	{
		/// <summary>
		/// Created on first access to instance, and returned unchanged by every alias property.
		/// </summary>
		private static WindowStack _instance;
		/// <summary>
		/// Created lazily by AddObserver, so it stays null until the first observer is added.
		/// </summary>
		private HashSet<IWindowObserver> _observers;
		/// <summary>
		/// The one pending redirection; RedirectToWindow refuses to start another while it is set,
		/// and every call to the core JumpToWindow clears it.
		/// </summary>
		private Redirection _redirection;
		/// <summary>
		/// Backing field for _focus; read and write it through that property so focus events are
		/// raised.
		/// </summary>
		private WindowActor _winFocus;
		/// <summary>
		/// The window most recently targeted by popup, forward or exchange; forback resets it to
		/// null, and Start and the resume coroutine play the Create tween only for this window.
		/// </summary>
		private string _targetWin;
		private List<string> _windows = new List<string>();
		/// <summary>
		/// World position of the button that opened each window, read in Start as the opening
		/// tween's origin.
		/// </summary>
		private Dictionary<string, Vector3> _startPosition = new Dictionary<string, Vector3>();
		private Dictionary<string, IWindowRedirect> _redirect = new Dictionary<string, IWindowRedirect>();
		/// <summary>
		/// Names of windows that resumed with m_FullScreen set; nothing in this class removes names
		/// from it.
		/// </summary>
		private HashSet<string> _fullScreens = new HashSet<string>();
		/// <summary>
		/// Names of windows with m_KeepRecent; ClearRecentWindows keeps only these in the history.
		/// </summary>
		private HashSet<string> _recents = new HashSet<string>();

		private WindowStack()
		{
		}

		public static WindowStack Instance { get { return instance; } }
		public static WindowStack Singleton { get { return instance; } }
		public static WindowStack girlWindow { get { return instance; } }

		public static WindowStack instance
		{
			get
			{
				if (null == _instance) _instance = new WindowStack();
				return _instance;
			}
		}

		/// <summary>
		/// Returns a copy, so callers may iterate it while jumps change the history.
		/// </summary>
		public List<string> Windows
		{
			get
			{
				return new List<string>(_windows);
			}
		}
		// The history itself and the windows known by name, for a return to the login scene to clear.
		public List<string> History { get { return _windows; } }
		public Dictionary<string, WindowActor> OpenedWindows { get { return _allWins; } }

		#region NotifyObservers
		/// <summary>
		/// Null is ignored; adding the same observer twice leaves one entry because the set holds
		/// each object once.
		/// </summary>
		public void AddObserver(IWindowObserver obs)
		{
			if (null == obs) return;
			if (null == _observers) _observers = new HashSet<IWindowObserver>();
			_observers.Add(obs);
		}

		public void RemoveObserver(IWindowObserver obs)
		{
			if (null == obs || null == _observers) return;
			_observers.Remove(obs);
		}
		#endregion

#region window redirecting
		class Redirection
		{
			public string src;
			public bool hasPos;
			public Vector3 pos;
			public JumpType  type;
			public IWindowRedirect redir;
		}

		/// <summary>
		/// Passing a null redirector removes the registration for that name.
		/// </summary>
		public void SetRedirection(string winName, IWindowRedirect redirObject)
		{
			if (null == redirObject)
			{
				_redirect.Remove(winName);
			} else
			{
				_redirect[winName] = redirObject;
			}
		}

		/// <summary>
		/// Returns zero when no opening position was recorded for the name.
		/// </summary>
		public Vector3 GetStartPosition(string winName)
		{ // for dynamic move window
			Vector3 ret = Vector3.zero;
			if (_startPosition.TryGetValue(winName, out ret)) return ret;
			return Vector3.zero;
		}

		public bool IsTargetWindow(string name)
		{
			return _targetWin == name;
		}

		/// <summary>
		/// Returns false when MsgCenter has no instance, so windows close normally without it.
		/// </summary>
		public bool IsMsgWindow(string name)
		{
			if (!MsgCenter.instance) return false;
			MsgCenter.MsgDialog dialog = MsgCenter.instance.Dialog;
			return dialog != null && dialog.ShowDialog && dialog.WinName == name;
		}

		/// <summary>
		/// Reading falls back to 10 without GameDefines and never returns less than 1.
		/// </summary>
		public int WinStackSize
		{
			get
			{
				GameDefines gdef = GameDefines.GetInstance();
				if (!gdef) return 10;
				return Mathf.Max(1, gdef.m_WinStackSize);
			}
			// Trims by removing the second-to-last entry so the top survives, without closing
			// anything: size 3 on [A,B,C,D,E] removes D, then C, leaving [A,B,E].
			set
			{
				GameDefines gdef = GameDefines.GetInstance();
				int size = Mathf.Max(1, value);
				while (_windows.Count > size)
				{
					_windows.RemoveAt(_windows.Count - 2);
				}
				gdef.m_WinStackSize = size;
			}
		}

		public bool IsFocusWindow(WindowActor win)
		{
			return win == _focus;
		}
		
		/// <summary>
		/// Order matters: the old window gets onLostFocus before the field changes and the new one
		/// gets onGainedFocus after. Assigning the current value does nothing. Null is accepted and
		/// clears focus, but a window whose statement is not active is silently refused.
		/// </summary>
		public WindowActor _focus
		{
			get
			{
				return _winFocus;
			}
			set
			{
				if (_winFocus == value) return;
				if (value && value.statement != WindowStatement.active) return;
				
				if (_winFocus)
				{
					_winFocus.ResponseWindowEvent(WindowEvent.onLostFocus);
				}
				_winFocus = value;
				if (_winFocus)
				{
					_winFocus.ResponseWindowEvent(WindowEvent.onGainedFocus);
				}
			}
		}
		public WindowActor focusWindow { get { return _focus; } }
		public WindowActor mCurSelectWin { get { return _focus; } }
		
		#region window history
		/// <summary>
		/// Drops the oldest entries until at most size remain; a size of 0 or less means no limit.
		/// A dropped window is closed only when its name no longer appears anywhere: size 2 on
		/// [A,B,A,C] drops A without closing it, then drops and closes B, leaving [A,C].
		/// </summary>
		private void LimitWinSequence(int size)
		{
			while (size > 0 && size < _windows.Count)
			{
				string first = _windows[0];
				_windows.RemoveAt(0);
				if (_windows.Contains(first)) continue;

				WindowActor w = GetWindow(first);
				if (w) w.CloseThisWindow(false);
			}
		}

		/// <summary>
		/// A name that is already on top is not pushed again. Older copies are removed only when
		/// the window is loaded and its RecordType allows it. Trimming to WinStackSize - 1 before
		/// the append keeps the history at WinStackSize at most.
		/// </summary>
		private void PutWinToSequence(string name)
		{
			if (name == topName) return;
			
			WindowActor win = GetWindow(name);
			if (win)
			{
				if (win.m_RecordType == RecordType.no_record ||
				    win.m_RecordType == RecordType.one_record)
				{
					// Walking downward keeps the indices still to be visited valid after RemoveAt;
					// the last entry is skipped because it cannot equal name once the topName
					// check passed.
					for (int i = _windows.Count - 2; i >= 0; --i)
					{
						if (_windows[i] == name)
							_windows.RemoveAt(i);
					}
				}
			}
			
			LimitWinSequence(WinStackSize - 1);
			_windows.Add(name);
		}

		public bool IsWinInSequence(string name)
		{
			if (string.IsNullOrEmpty(name)) return false;
			return _windows.Contains(name);
		}

		/// <summary>
		/// Pops the top name, or returns null on an empty history; the window itself is not closed
		/// here.
		/// </summary>
		private string RemoveLastWinFromSequence()
		{
			string name = null;
			if (_windows.Count > 0)
			{
				name = _windows[_windows.Count - 1];
				_windows.RemoveAt(_windows.Count - 1);
			}
			return name;
		}

		public bool CloseWindowTotally(string name)
		{
			return CloseWindowTotally(name, false);
		}

		/// <summary>
		/// Returns false when the name has no entry, even if the window is loaded. It removes every
		/// entry of the name and closes the window, with c passed on as CloseThisWindow's
		/// immediate-close flag. If that window had focus, focus moves to the newest active window.
		/// When no shown window remains in the history, the new top is resumed.
		/// </summary>
		public bool CloseWindowTotally(string name, bool c)
		{
			if (string.IsNullOrEmpty(name) || !_windows.Contains(name)) return false;
			
			WindowActor win = GetWindow(name);
			bool focusWindow = win == _focus;
			bool removed = false;
			while (_windows.Remove(name))
			{
				removed = true;
			}

			if (win) win.CloseThisWindow(c);
			
			if (focusWindow) _focus = _top;
			
			if (_prepare == null)
			{
				ResumeWindow();
			}
			return removed;
		}
		
		public void CloseAllWindow()
		{
			CloseAllWindow(false);
		}

		/// <summary>
		/// Each pass removes every entry of the current top name, so the loop runs at most once per
		/// distinct name.
		/// </summary>
		public void CloseAllWindow(bool forceClose)
		{
			while (_windows.Count > 0)
			{
				CloseWindowTotally(_windows[_windows.Count - 1], forceClose);
			}
		}

		/// <summary>
		/// Removes every entry of the name from the history without closing the window.
		/// </summary>
		public void RemoveWinFromSequence(string winName)
		{
			if (string.IsNullOrEmpty(winName)) return;
			while (_windows.Remove(winName)) {}
		}

		/// <summary>
		/// Keeps only the newest entry of the name: X on [A,X,B,X] gives [A,B,X]; nothing changes
		/// when the name is absent or only at index 0.
		/// </summary>
		public void KeepLastWinTraceInSequence(string winName)
		{ // Last And Only One
			if (_windows.Count == 0) return;
			int last = _windows.LastIndexOf(winName);
			if (last > 0)
			{
				for (int i = last - 1; i >= 0; --i)
				{
					if (_windows[i] == winName)
						_windows.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Closes and removes every entry above the newest entry of winName, then returns true: B
		/// on [A,B,C,D] closes D and C, leaving [A,B]; returns false when the name is absent.
		/// </summary>
		public bool StayWindowAsLast(string winName)
		{
			if (_windows.Count == 0 || string.IsNullOrEmpty(winName)) return false;
			int idx = _windows.LastIndexOf(winName);
			if (idx >= 0)
			{
				for (int last = _windows.Count-1; last > idx; --last)
				{
					string w = _windows[last];
					WindowActor win = GetWindow(w);
					if (win) win.CloseThisWindow(false);
					_windows.RemoveAt(last);
				}
				return true;
			}
			return false;
		}

		///<summary>
		/// 获取倒数第count个的窗口，count从0开始
		///</summary>
		public string LatestWinName(int count)
		{
			int idx = _windows.Count - count - 1;
			return idx >= _windows.Count || idx < 0 ? null : _windows[idx];
		}

		/// <summary>
		/// The newest history entry whose window is loaded and shown, whatever its statement, so a
		/// window that is still resuming counts here but not in _top.
		/// </summary>
		public WindowActor _prepare
		{
			get
			{
				for (int i = _windows.Count - 1; i >= 0; --i)
				{
					WindowActor win = GetWindow(_windows[i]);
					if (!win || !win.Active) continue;
					return win;
				}
				return null;
			}
		}

		/// <summary>
		/// The newest history entry whose window is loaded and whose statement is active; used to
		/// pass focus on when a window pauses or closes.
		/// </summary>
		public WindowActor _top
		{
			get
			{
				for (int i = _windows.Count - 1; i >= 0; --i)
				{
					WindowActor win = GetWindow(_windows[i]);
					if (!win) continue;
					if (win._statement == WindowStatement.active)
						return win;
				}
				return null;
			}
		}

		/// <summary>
		/// The raw top name; its window may not be loaded.
		/// </summary>
		public string topName
		{
			get
			{
				int len = _windows.Count;
				return len <= 0 ? null : _windows[len - 1];
			}
		}

		/// <summary>
		/// The first shown, loaded window above the newest entry of winName; an absent name gives
		/// index -1, so the search starts at the bottom.
		/// </summary>
		public WindowActor NextWindow(string winName)
		{
			int idx = _windows.LastIndexOf(winName);
			for (int i = idx + 1; i < _windows.Count; i++)
			{
				WindowActor win = GetWindow(_windows[i]);
				if (win && win.Active) return win;
			}
			return null;
		}

		/// <summary>
		/// Each name is placed by its newest entry: [A,B,A,C] gives [B,A,C]. Shown windows then get
		/// z 0, -thickness, and so on, with hidden or unloaded ones skipped and using no depth.
		/// </summary>
		public void UpdateWindowZAxis()
		{ // update position only
			float z = 0.0f;
			List<string> names = new List<string>();
			for (int i = _windows.Count - 1; i >= 0; --i)
			{
				string name = _windows[i];
				if (!names.Contains(name))
					names.Insert(0, name);
			}
			
			for (int i = 0; i < names.Count; ++i)
			{
				WindowActor w = GetWindow(names[i]);
				if (!w || !w.Active) continue;
				Vector3 v = w.transform.localPosition;
				v.z = z;
				w.transform.localPosition = v;
				z -= w.m_Thickness;
			}
		}

		/// <summary>
		/// Uses the same newest-entry order; each shown window gets a base one above the previous
		/// window's m_SafeLayer. Example: if the first window gets base 1 and its panels span 3,
		/// its m_SafeLayer is 4 and the next window's base is 5.
		/// </summary>
		public void UpdateWindowLayer(bool forceNew = false)
		{ // update layer only
			int layer = 0;
			List<string> names = new List<string>();
			for (int i = _windows.Count - 1; i >= 0; --i)
			{
				string name = _windows[i];
				if (!names.Contains(name))
					names.Insert(0, name);
			}
			
			for (int i = 0; i < names.Count; ++i)
			{
				WindowActor w = GetWindow(names[i]);
				if (!w || !w.Active) continue;
				
				w.UpdateLayer(layer + 1, forceNew);
				layer = w.m_SafeLayer;
			}
		}
		
		/// <summary>
		/// The depth just above the highest layer of the open windows, for what must draw over them.
		/// </summary>
		public int WaitingDepth
		{
			get
			{
				int layer = 0;
				for (int i = 0; i < _windows.Count; ++i)
				{
					WindowActor w = GetWindow(_windows[i]);
					if (w && w.Active)
						layer = Mathf.Max(layer, w.m_SafeLayer);
				}
				return layer + 1;
			}
		}
		/// <summary>
		/// The z just in front of the open windows (0 when none is open), for what must draw over them.
		/// </summary>
		public float Within_Depth
		{
			get
			{
				float z = 0f;
				for (int i = 0; i < _windows.Count; ++i)
				{
					WindowActor w = GetWindow(_windows[i]);
					if (w && w.Active)
						z = Mathf.Min(z, w.m_StartZ);
				}
				return z;
			}
		}

		public float UI_Window_Z { get { return Within_Depth; } }
		/// <summary>The window just below the newest one in the history, by its name (it may be unloaded meanwhile).</summary>
		public PrevWindow mPrevSelectWin { get { return new PrevWindow { SelfName = LatestWinName(1) ?? string.Empty }; } }
		public class PrevWindow { public string SelfName; }

		public bool IsFullScreenWindow(string name)
		{
			return _fullScreens.Contains(name);
		}

		/// <summary>
		/// The newest history name that ever resumed as full screen; that window may no longer be
		/// loaded.
		/// </summary>
		public string LastFullscreenWindow
		{
			get
			{
				for (int i = _windows.Count - 1; i >= 0; --i)
				{
					string winName = _windows[i];
					if (IsFullScreenWindow(winName))
					{
						return winName;
					}
				}
				return null;
			}
		}
		#endregion

		/// <summary>
		/// Loaded windows by Name: added on each OnEnable and removed on OnDestroy, so GetWindow
		/// returns null for a window that was never enabled or is destroyed; a later window with
		/// the same Name replaces the earlier one.
		/// </summary>
		private Dictionary<string, WindowActor> _allWins = new Dictionary<string, WindowActor>();
		public WindowActor GetWindow(string name)
		{
			WindowActor w;
			if (_allWins.TryGetValue(name, out w)) return w;
			return null;
		}
		
		/// <summary>
		/// Called from OnEnable before the resume coroutine. A window enabled without a jump still
		/// gets a history entry. Focus is cleared when it is not the newest shown window, and
		/// returns when a resume finishes. A full-screen window only records its name. Otherwise
		/// the entry just below it is loaded or shown, so the window underneath stays visible
		/// behind it. Depths are then recomputed.
		/// </summary>
		public void NotifyWinToResume(WindowActor win)
		{
			if (!win) return;
			
			_allWins[win.Name] = win;
			
			if (!_windows.Contains(win.Name))
				PutWinToSequence(win.Name);
			
			if (_focus != _prepare) _focus = null;
			
			if (win.m_KeepRecent) _recents.Add(win.Name);
			
			if (win.m_RecordType == RecordType.one_record)
				KeepLastWinTraceInSequence(win.Name);
			
			if (win.m_FullScreen)
			{
				_fullScreens.Add(win.Name);
			} else
			{
				string next = PreWindow(win.Name);
				if (!string.IsNullOrEmpty(next))
				{
					WindowActor w = GetWindow(next);
					if (!w)
					{
						WindowManager.instance.showWindow(next, true);
					} else
					{
						w.Active = true;
					}
				}
			}
			UpdateWindowLayer(false);
		}

		/// <summary>
		/// Focus goes to the window only if it is the newest active one in the history; a window
		/// that finishes resuming under another active window stays unfocused.
		/// </summary>
		public void NotifyWinResumed(WindowActor win)
		{
			if (!win) return;

			if (win == _top)
			{
				_focus = win;
			}
		}
		
		/// <summary>
		/// Called when the pause coroutine starts; the caller has already set pause, so _top cannot
		/// pick this window again.
		/// </summary>
		public void NotifyWinPause(WindowActor win)
		{
			if (!win) return;
			
			if (win == _focus)
				_focus = _top;
		}
		
		/// <summary>
		/// Called from OnDisable after the statement is set to pause, for the same reason as above.
		/// </summary>
		public void NotifyWinPased(WindowActor win)
		{
			if (!win) return;
			
			if (win == _focus)
				_focus = _top;
		}
		
		/// <summary>
		/// Any queued message is dropped. A no_record window loses its history entries, while other
		/// windows keep their names, so a later resume or back jump loads them again through
		/// WindowManager.
		/// </summary>
		public void NotifyWinDestory(WindowActor win)
		{
			if (!win) return;
			
			_allWins.Remove(win.Name);

			_winMsgs.Remove(win.Name);
			
			if (win.m_RecordType == RecordType.no_record)
				RemoveWinFromSequence(win.Name);
		}
		#endregion
		
		#region window recent caching
		/// <summary>
		/// Keeps only names marked m_KeepRecent, in their order, without closing any window.
		/// </summary>
		public void ClearRecentWindows(bool forceClslLastButNotFullScreen)
		{
			for (int i = _windows.Count - 1; i >= 0; --i)
			{
				string name = _windows[i];
				if (_recents.Contains(name)) continue;

				_windows.RemoveAt(i);
			}
		}

		/// <summary>
		/// Empties the history without closing any window.
		/// </summary>
		public void ForceClearRecentWindows()
		{
			_windows.Clear();
		}
		#endregion

		/// <summary>
		/// Adds one thickness per history entry, so a repeated name counts more than once, unlike
		/// UpdateWindowZAxis.
		/// </summary>
		public float _winThickness
		{
			get
			{ // update thickness
				float thickness = 0f;
				for (int i = 0; i < _windows.Count; ++i)
				{
					WindowActor w = GetWindow(_windows[i]);
					if (!w || !w.Active) continue;
					thickness -= w.m_Thickness;
				}
				return thickness;
			}
		}

		/// <summary>
		/// The m_SafeLayer of the newest shown window, or 0 when none is shown.
		/// </summary>
		public int topLayer
		{
			get
			{
				WindowActor win = _prepare;
				if (win)
					return win.m_SafeLayer;
				else
					return 0;
			}
		}

		/// <summary>
		/// The entry just below the newest entry of the name: B on [A,B,C,B] gives C; null when the
		/// name is absent or at index 0.
		/// </summary>
		public string PreWindow(string winName)
		{
			if (string.IsNullOrEmpty(winName)) return null;
			
			for (int i = _windows.Count - 1; i >= 0; --i)
			{
				if (_windows[i] == winName)
				{
					if (i > 0)
						return _windows[i-1];
					else
						return null;
				}
			}
			return null;
		}
		
		public bool HasWindowTrace(string winName)
		{
			return _windows.Contains(winName);
		}
		
		///<summary>
		/// 如果窗口或菜单曾经显示过则直接返回该窗口，否则返回false
		///</summary>
		///<param name="maxRecall">最大后退多少次，不大于0表示不限制</param>
		public bool TryBackToWindow(string winName, int maxRecall = -1)
		{
			int back = 0;
			bool start = true;
			for (int i = _windows.Count - 1; i >= 0; --i)
			{
				if (maxRecall > 0)
				{
					if (back++ > maxRecall) break;
				}
				if (_windows[i] == winName)
				{
					if (!start)
						JumpToWindow(winName, JumpType.forback);
					return true;
				}
				start = false;
			}
			return false;
		}
		
		///<param name="diff">if 'pos' changed now</param>
		public void JumpToWindow(string win, JumpType type, Vector3 pos, bool diff, WindowActor wnd = null)
		{
			if (string.IsNullOrEmpty(win) && type != JumpType.forback) return;
			if (!string.IsNullOrEmpty(win) && !WindowManager.instance.MatchWindowAsset(win)) return;

			ChooseHeroWindow.s_JumpType = type;
			_redirection = null;

			if (JumpType.forback != type)
			{
				if (diff)
				{
					_startPosition[win] = pos;
				} else
				{
					_startPosition.Remove(win);
				}
			}
			
			switch (type)
			{
			case JumpType.forback:
				{
					// Only the top window may back out of itself; a wnd that is in the history but
					// lower down is ignored, as is a history holding only the main window.
					if (wnd && _windows.Contains(wnd.Name) && wnd.Name != topName)
						return;
					
					if (_windows.Count == 1 && _windows[0] == DefaultMainWindow)
						return;
					
					_targetWin = null;

					#region ugly backward system
					string first;
					if (!wnd || _windows.Contains(wnd.name))
					{ // notice: using gameObject.Name not winName
						first = RemoveLastWinFromSequence();
					} else
					{
						first = null;
					}
					
					// With wnd given it is closed; otherwise the popped top window is closed.
					WindowActor w = wnd ? wnd : (string.IsNullOrEmpty(first) ? null : GetWindow(first));
					if (w) w.CloseThisWindow(false);
			
					first = topName;
					// Pops and closes until win is on top: for win A on [Main,A,B,C], C is popped
					// first, then B, leaving [Main,A].
					if (!string.IsNullOrEmpty(win) && _windows.Contains(win)) // if winName have trace
					{
						for (; first != win; first = topName)
						{
							first = RemoveLastWinFromSequence();
							w = GetWindow(first);
							if (w) w.CloseThisWindow(false);
						}
					}
					
					// An emptied history falls back to the main window; NotifyWinToResume adds its
					// entry when its OnEnable runs.
					if (string.IsNullOrEmpty(first) && !string.IsNullOrEmpty(DefaultMainWindow))
						first = DefaultMainWindow;
					
					if (!string.IsNullOrEmpty(first))
					{
						w = GetWindow(first);
						if (w)
						{
							// Focus is set before Active, so a paused window refuses it here and
							// gets focus later through NotifyWinResumed.
							_focus = w;
							w.Active = true;
						}
						else
						{
							WindowManager.instance.showWindow(first, true);
						}
					}
					#endregion
				break;
				}
			case JumpType.exchange:
				{
					// Exchanging to the current top does nothing; otherwise the top entry is
					// popped and its window closed with animation before the target is pushed, so
					// [Main,A] to B gives [Main,B].
					if (win == topName) return;
					
					_targetWin = win;

					WindowActor w;
					string last = RemoveLastWinFromSequence();
					w = string.IsNullOrEmpty(last) ? null : GetWindow(last);
					if (w)
					{
						if (w.Name == _targetWin)
							return;
						
						w.CloseThisWindow(false); // need to call here, not onPaused
					}
					
					PutWinToSequence(_targetWin);
					
					w = GetWindow(_targetWin);
					if (w)
					{
						w.Active = true;
						UpdateWindowLayer(false);
						UpdateWindowZAxis();
						_focus = w;
					} else
					{
						WindowManager.instance.showWindow(_targetWin, true);
					}
					break;
				}
			// Windows underneath are not paused here; that happens when a full-screen window gains
			// focus and OnWindowEvent calls DisableUnderWindow.
			case JumpType.popup:
			case JumpType.forward:
				{
					_targetWin = win;

					if (_targetWin != topName)
						PutWinToSequence(_targetWin);

					WindowActor w = GetWindow(_targetWin);
					if (w)
					{
						w.Active = true;
						// Depth and z are updated right away for an already loaded window, whereas
						// a newly loaded one updates them from its own OnEnable.
						UpdateWindowLayer(false);
						UpdateWindowZAxis();
						_focus = w;
					} else
					{
						WindowManager.instance.showWindow(_targetWin, true);
					}
					break;
				}
			}
		}
		
		///<summary>
		/// reopen the top window on the list if the current is closed but in the 
		/// window list, return false if no window to resume.
		///</summary>
		public bool ResumeWindow()
		{
			string winName = topName;
			if (string.IsNullOrEmpty(winName)) return false;
			
			WindowActor w = GetWindow(winName);
			if (w)
			{
				if (!w.Active)
				{
					w.Active = true;
				}
				UpdateWindowLayer();
				UpdateWindowZAxis();
				_focus = w;
			} else
			{
				WindowManager.instance.showWindow(winName, true);
			}
			return true;
		}

		// Drops whatever redirection is pending.
		public void InterruptRedirection()
		{
			InterruptRedirection(null);
		}

		/// <summary>
		/// Passing null clears any pending redirection; otherwise only its owner can clear it.
		/// </summary>
		public void InterruptRedirection(IWindowRedirect who)
		{
			if (null == _redirection) return;

			if (null == who || who == _redirection.redir)
				_redirection = null;
		}

		/// <summary>
		/// Only the redirector that owns the pending redirection may complete it; the stored jump
		/// type and button position are replayed toward the new target.
		/// </summary>
		public bool RedirectBy(IWindowRedirect who, string tarWin)
		{
			if (null == _redirection || null == who || who != _redirection.redir)
				return false;

			JumpToWindow(tarWin, _redirection.type, 
			             _redirection.pos, _redirection.hasPos, null);
			return true;
		}

		public bool RedirectToWindow(string winName)
		{
			return RedirectToWindow(winName, JumpType.forward);
		}

		/// <summary>
		/// Refuses while a redirection is pending. A registered redirector gets the name only for
		/// non-forback jumps; if it declines, the record is dropped and false is returned with no
		/// jump made. Without a redirector the jump happens at once and the result is true.
		/// </summary>
		public bool RedirectToWindow(string winName, JumpType type, GameObject btn = null)
		{
			if (null != _redirection) return false;

			bool hasPos = btn;
			Vector3 pos = hasPos ? btn.transform.position : Vector3.zero;
			IWindowRedirect redir;
			if (type != JumpType.forback && _redirect.TryGetValue(winName, out redir))
			{
				if (string.IsNullOrEmpty(winName)) return false;

				_redirection = new Redirection();
				_redirection.hasPos = hasPos;
				_redirection.pos = pos;
				_redirection.type = type;
				_redirection.redir = redir;
				_redirection.src = winName;

				bool redirected = redir.RedirectToWindow(winName, type);
				if (!redirected)
					_redirection = null;
				return redirected;
			} else
			{
				JumpToWindow(winName, type, pos, hasPos, null);
				return true;
			}
		}

		public void JumpToWindow(string winName)
		{
			JumpToWindow(winName, JumpType.forward);
		}

		/// <summary>
		/// A null btn gives no position, so JumpToWindow forgets any stored opening position for
		/// the name.
		/// </summary>
		public void JumpToWindow(string winName, JumpType type, WindowActor wnd = null, GameObject btn = null)
		{
			bool hasPos = btn;
			Vector3 pos = hasPos ? btn.transform.position : Vector3.zero;
			JumpToWindow(winName, type, pos, hasPos, wnd);
		}

		/// <summary>
		/// One queued message per window name; a newer message replaces an older one.
		/// </summary>
		Dictionary<string, string> _winMsgs = new Dictionary<string, string>();
		/// <summary>
		/// A loaded window receives the message at once. Otherwise it is queued, unless ignore is
		/// set, and delivered at the window's onPrepare. False is returned only when the window is
		/// not loaded and ignore is set.
		/// </summary>
		public bool SendMessage(string targetWin, string msg, bool ignore = false)
		{
			WindowActor wnd = GetWindow(targetWin);
			if (!wnd)
			{
				if (ignore) return false;
				_winMsgs[targetWin] = msg;
				return true;
			}
			wnd.OnRecievedMsg(msg);
			_winMsgs.Remove(targetWin);
			return true;
		}
		
		/// <summary>
		/// Names at or above the newest entry of the full-screen window are protected even where
		/// they also appear lower. For F on [A,B,F,B], the protected names are {F,B}, so only A is
		/// paused or closed.
		/// </summary>
		private void DisableUnderWindow(bool closeActive, WindowActor fullscreenWnd)
		{
			if (!fullscreenWnd) return;
			
			int start = _windows.LastIndexOf(fullscreenWnd.Name);
			if (start < 0) return;
			HashSet<string> include = new HashSet<string>();
			for (int j = start; j < _windows.Count; ++j)
			{
				include.Add(_windows[j]);
			}
			for (int i = start - 1; i >= 0; --i)
			{
				WindowActor under = GetWindow(_windows[i]);
				if (!under || include.Contains(under.Name)) continue;
				
				if (closeActive)
				{
					under.CloseThisWindow(false);
				} else
				{
					under.PauseThisWindow();
				}
			}
		}
		
		public void CloseWindow(WindowActor win, bool c)
		{
			if (!win) return;
			
			CloseWindowTotally(win.Name, c);
		}

		/// <summary>
		/// Observers must not be added or removed from inside their OnWindowEvent, because the set
		/// is being enumerated and .NET throws InvalidOperationException on such a change.
		/// </summary>
		public void OnWindowEvent(WindowActor win, WindowEvent wevent)
		{
			if (!win) return;
			
			if (null != _observers && _observers.Count > 0)
			{
				foreach (IWindowObserver obs in _observers)
				{
					if (!obs.WatchWindow(win.Name)) continue;
					obs.OnWindowEvent(win, wevent);
				}
			}

			string msg;
			if (wevent == WindowEvent.onPrepare && _winMsgs.TryGetValue(win.Name, out msg))
			{
				_winMsgs.Remove(win.Name);
				win.OnRecievedMsg(msg);
			}
			
			// A full-screen window that gains focus pauses the windows below it.
			if (wevent == WindowEvent.onGainedFocus && win.m_FullScreen)
			{
				DisableUnderWindow(false, win);
			}
		}
	}

	/// <summary>
	/// Used by the forback branch as the fallback when the history empties, and to refuse backing
	/// out of a history that holds only this name.
	/// </summary>
	public static string DefaultMainWindow = "MainWindow";
	public static WindowStack wndMgr { get { return WindowStack.instance; } }
	// The window stack under the names other callers use.
	public static WindowStack AT { get { return WindowStack.instance; } }
	public static WindowStack ActorService { get { return WindowStack.instance; } }
	public static WindowStack CurStack { get { return WindowStack.instance; } }
	protected WindowStack m_WindowProcessor { get { return WindowStack.instance; } }
	public static WindowStack CurrentActor { get { return WindowStack.instance; } }
	public static WindowStack CurrentStack { get { return WindowStack.instance; } }
	public static WindowStack CurrentWindow { get { return WindowStack.instance; } }
	public static WindowStack CurrentWindowManager { get { return WindowStack.instance; } }
	public static WindowStack DEG_Manager { get { return WindowStack.instance; } }
	public static WindowStack GetInstance() { return WindowStack.instance; }
	public static WindowStack GetWorkWindowMgr() { return WindowStack.instance; }
	public static WindowStack Instance { get { return WindowStack.instance; } }
	public static WindowStack M_ACTOR_MANAGER { get { return WindowStack.instance; } }
	public static WindowStack Manager { get { return WindowStack.instance; } }
	public static WindowStack Navigator { get { return WindowStack.instance; } }
	public static WindowStack SM { get { return WindowStack.instance; } }
	public static WindowStack Singleton { get { return WindowStack.instance; } }
	public static WindowStack Stack { get { return WindowStack.instance; } }
	public static WindowStack UISwitch { get { return WindowStack.instance; } }
	public static WindowStack current { get { return WindowStack.instance; } }
	public static WindowStack @default { get { return WindowStack.instance; } }
	public static WindowStack gActorInstance { get { return WindowStack.instance; } }
	public static WindowStack getInstance() { return WindowStack.instance; }
	public static WindowStack girlWindow { get { return WindowStack.instance; } }
	public static WindowStack global { get { return WindowStack.instance; } }
	public static WindowStack instance { get { return WindowStack.instance; } }
	public static WindowStack instanceObj { get { return WindowStack.instance; } }
	public static WindowStack mActor { get { return WindowStack.instance; } }
	public static WindowStack mJumpTo { get { return WindowStack.instance; } }
	public static WindowStack mWData { get { return WindowStack.instance; } }
	public static WindowStack mWinManager { get { return WindowStack.instance; } }
	public static WindowStack m_Current { get { return WindowStack.instance; } }
	public static WindowStack m_humanWindow { get { return WindowStack.instance; } }
	public static WindowStack mainStack { get { return WindowStack.instance; } }
	public static WindowStack manager { get { return WindowStack.instance; } }
	public static WindowStack mgr { get { return WindowStack.instance; } }
	public static WindowStack navigator { get { return WindowStack.instance; } }
	public static WindowStack sWindowManager { get { return WindowStack.instance; } }
	public static WindowStack s_System { get { return WindowStack.instance; } }
	public static WindowStack s_pumpkin { get { return WindowStack.instance; } }
	public static WindowStack s_stack { get { return WindowStack.instance; } }
	public static WindowStack s_windows { get { return WindowStack.instance; } }
	public static WindowStack stack { get { return WindowStack.instance; } }
	public static WindowStack uiWindowMgr { get { return WindowStack.instance; } }
	public static WindowStack wactor { get { return WindowStack.instance; } }
	public static WindowStack window { get { return WindowStack.instance; } }
	public static WindowStack windowManager { get { return WindowStack.instance; } }
	public static WindowStack windowStack { get { return WindowStack.instance; } }

	/// <summary>
	/// Z depth the window takes up; UpdateWindowZAxis steps by it and m_StartZ subtracts it.
	/// </summary>
	public float m_Thickness;  // 放到Window Prefab中预先加载
	/// <summary>
	/// When false, the window below is kept shown on resume; when true, gaining focus pauses the
	/// windows below.
	/// </summary>
	public bool m_FullScreen = true;
	/// <summary>
	/// Escape closes the window only while it has focus.
	/// </summary>
	public bool m_BackKeyClose = true;
	/// <summary>
	/// Offset added to the base depth that UpdateLayer receives.
	/// </summary>
	public int m_SaftyLayer;  // 放到Window Prefab中预先加载
	public RecordType m_RecordType = RecordType.one_record;
	/// <summary>
	/// When set, OnDisable calls closeWindow, but only after a real enable.
	/// </summary>
	public bool m_AutoUnload;
	public bool m_ModalClose;
	public bool m_KeepRecent;
	
	/// <summary>
	/// Read only in Awake; without a TweenCtrl, resume and pause skip every animation step.
	/// </summary>
	public bool m_UseTween = true;
	public GameObject m_DefaultCloseButton;
	public Object prefab_CloseButton;
	
	/// <summary>
	/// A null value means the load is still in flight.
	/// </summary>
	private Dictionary<string, Object> _LoadedAssets = new Dictionary<string, Object>();
	/// <summary>
	/// The first call starts the load and returns null, and further calls return null until the
	/// callback stores the asset. After that the asset is returned, and autoRemove forgets it so
	/// the next call loads it again.
	/// </summary>
	public Object GetAsset(string res, bool autoRemove)
	{
		if (!_LoadedAssets.ContainsKey(res))
		{
			_LoadedAssets.Add(res, null);
			ResManager.Agent.loadAsset(res, OnLoadAssetFinish, res);
			return null;
		}
		Object gobj = _LoadedAssets[res];
		if (gobj)
		{ // Do not load the gobj more than once at the same moment.
			if (autoRemove)
			{ // remove if Instantiate'ed.
				_LoadedAssets.Remove(res);
			}
		}
		return gobj;
	}
	
	/// <summary>
	/// The res key passed to loadAsset as user data comes back in boundle.
	/// </summary>
	void OnLoadAssetFinish(Object asset, object boundle = null, object ss1 = null, object ss2 = null)
	{
		string boundleStr = boundle as string;
		_LoadedAssets[boundleStr] = asset;
	}

	private ButtonAgent _closeButton;
	private TweenCtrl _tween;
	private PanelLayer _layer;
	/// <summary>
	/// Base depth set by the last UpdateLayer call.
	/// </summary>
	private int _layerZ;
	private WindowStatement _statement = WindowStatement.create;

	/// <summary>
	/// True from OnEnable until OnDisable, so m_AutoUnload acts only on a disable that follows an
	/// enable.
	/// </summary>
	private bool _opened;

	#region Messages of the Components
	/// <summary>
	/// Returning false skips the focus tweens, but the stack and its observers are still notified.
	/// </summary>
	protected virtual bool OnWindowEvent(WindowEvent evt)
	{
		return true;
	}

	/// <summary>
	/// Called during resume with the seconds elapsed since it began, 0 on the first call. Returning
	/// true keeps it being called each frame and holds off the active state.
	/// </summary>
	protected virtual bool ResumeAffairs(bool firstTime, float elapse)
	{
		return false;
	}
	
	protected virtual void OnRecievedMsg(string evt)
	{
		
	}
	
	public PanelLayer _panels
	{
		get
		{
			if (null == _layer)
			{
				_layer = new PanelLayer(transform);
			}
			return _layer;
		}
	}
	
	public int _topLayer
	{
		get { return _layerZ; }
	}
	// The highest depth of the window's panels; a panel at one above draws over the window.
	public int mPanelDepth { get { return m_SafeLayer; } }
	public int Depth_ { get { return mPanelDepth; } }
	
	public WindowStatement statement
	{
		get { return _statement; }
	}
	public WindowStatement CurStatement { get { return _statement; } }
	protected WindowStatement windowStatement { get { return _statement; } }
	// The window stack that moves between windows.
	protected WindowStack jumpCmd { get { return WindowStack.instance; } }
	protected WindowStack WindowJumpMgr { get { return WindowStack.instance; } }
	protected WindowStack jumpManager { get { return WindowStack.instance; } }
	protected WindowStack ActionWindowFollow { get { return WindowStack.instance; } }
	// Whether the window is shown.
	public bool Active { get { return winActive; } set { winActive = value; } }
	public void JumpToWindow(string winName, JumpType type, WindowActor wnd = null, GameObject btn = null)
	{
		WindowStack.instance.JumpToWindow(winName, type, wnd, btn);
	}
	
	/// <summary>
	/// This is the key into the registry, the history and queued messages, so a window whose Name
	/// differs from the name jumped to is not found by GetWindow.
	/// </summary>
	public virtual string Name
	{
		get { return windowName; }
	}

	// The window's name under the other names that windows override: each asks the next, so Name returns whichever one a window overrides.
	public virtual string windowName { get { return winLable; } }
	public virtual string winLable { get { return TagName; } }
	public virtual string TagName { get { return WindowName; } }
	public virtual string WindowName { get { return winUrl; } }
	public virtual string winUrl { get { return qmi; } }
	public virtual string qmi { get { return WinName; } }
	public virtual string WinName { get { return WindowID; } }
	public virtual string WindowID { get { return windowID; } }
	public virtual string windowID { get { return GetWndName; } }
	public virtual string GetWndName { get { return SelfName; } }
	public virtual string SelfName { get { return CacheKey; } }
	public virtual string CacheKey { get { return ClassName; } }
	public virtual string ClassName { get { return GetModuleName; } }
	public virtual string GetModuleName { get { return Identity; } }
	public virtual string Identity { get { return InitWindowName; } }
	public virtual string InitWindowName { get { return PrefabName; } }
	public virtual string PrefabName { get { return ResName; } }
	public virtual string ResName { get { return ResourcePath; } }
	public virtual string ResourcePath { get { return SELF_CLASS_NAME; } }
	public virtual string SELF_CLASS_NAME { get { return ViewName; } }
	public virtual string ViewName { get { return WindowClassName; } }
	public virtual string WindowClassName { get { return WindowKey; } }
	public virtual string WindowKey { get { return WndName; } }
	public virtual string WndName { get { return identify; } }
	public virtual string identify { get { return key; } }
	public virtual string key { get { return namef; } }
	public virtual string namef { get { return outLinkAddress; } }
	public virtual string outLinkAddress { get { return panelName; } }
	public virtual string panelName { get { return patternPath; } }
	public virtual string patternPath { get { return prefabPath; } }
	public virtual string prefabPath { get { return uiName; } }
	public virtual string uiName { get { return windowClassName; } }
	public virtual string windowClassName { get { return layoutPath; } }
	public virtual string layoutPath { get { return name; } }
	public virtual new string name { get { return base.name; } set { base.name = value; } }
	
	/// <summary>
	/// Without a layer it builds a temporary PanelLayer and returns its Layers with no offset;
	/// otherwise it returns _layerZ + Layers.
	/// </summary>
	public int m_SafeLayer
	{
		get
		{
			if (null == _layer)
			{
				PanelLayer i = new PanelLayer(transform);
				return i.Layers;
			} else
			{
				return _layerZ + _layer.Layers;
			}
		}
	}
	
	public float m_StartZ
	{
		get { return transform.localPosition.z - m_Thickness; }
	}

	public bool _animating
	{
		get { return _tween && _tween.Playing; }
	}
	
	/// <summary>
	/// forceNew rebuilds the PanelLayer from the current transform. Layer 5 with m_SaftyLayer 2
	/// sets the panel depth base to 7.
	/// </summary>
	public void UpdateLayer(int layer, bool forceNew)
	{
		if (forceNew || null == _layer)
		{
			_layer = new PanelLayer(transform);
		}
		
		_layerZ = layer + m_SaftyLayer;
		_layer.SetPanelDepth(_layerZ);
	}
	
	/// <summary>
	/// The next m_SafeLayer read builds a temporary layer, and the next UpdateLayer creates a new
	/// one.
	/// </summary>
	public void CleanLayer()
	{
		_layer = null;
	}

	/// <summary>
	/// The window's own override runs first, then the stack, which calls observers, delivers
	/// messages and pauses windows below a full-screen one.
	/// </summary>
	private void ResponseWindowEvent(WindowEvent evt)
	{
		if (OnWindowEvent(evt))
		{
			if (_tween && evt == WindowEvent.onGainedFocus)
			{
				_tween.Play(new SampleStrFilter("GainedFocus", false), TweenCtrl.PlayMode.forward);
			} else if (_tween && evt == WindowEvent.onLostFocus)
			{
				_tween.Play(new SampleStrFilter("LostFocus", false), TweenCtrl.PlayMode.forback);
			}
		}
		
		wndMgr.OnWindowEvent(this, evt);
	}

	/// <summary>
	/// The statement is set to create before onCreated, so OnEnable treats the next enable as the
	/// first. With a close-button prefab, an instance is created under m_DefaultCloseButton and
	/// used instead of that object.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		
		if (m_UseTween)
		{
			_tween = this.GetComponent<TweenCtrl>();
		}
		_layer = new PanelLayer(transform);
		_statement = WindowStatement.create;
		ResponseWindowEvent(WindowEvent.onCreated);
		
		if (m_DefaultCloseButton)
		{
			GameObject obj = m_DefaultCloseButton;
			if (prefab_CloseButton)
				obj = ComponentToolkit.Instantiate(m_DefaultCloseButton.transform, 
				                                   "DefaultCloseButton", prefab_CloseButton);

			if (obj)
			{
				_closeButton = ButtonAgent.GetButtonAgent(obj);
				_closeButton.clickCallback = OnCloseThis_Click;
				_closeButton.gameObject.name = "DefaultCloseButton";
			}
		}
	}
	
	/// <summary>
	/// Clicks are ignored while a tween plays or when OnCloseThisClick refuses; the forback jump
	/// then closes this window only if it is on top.
	/// </summary>
	private void OnCloseThis_Click(GameObject go)
	{
		if (_closeButton)
		{
			_closeButton.name = Name + "_close";
		}
		
		if (_tween && _tween.Playing)
		{ // no close operation while playing animation
			return;
		}
		
		if (OnCloseThisClick())
		{
			wndMgr.JumpToWindow(null, JumpType.forback, this);
		}
	}

	/// <summary>
	/// With m_ModalClose set, an OnClick on this component closes the window, using the close
	/// button's position.
	/// </summary>
	void OnClick()
	{
		if (m_ModalClose && OnCloseThisClick())
		{
			wndMgr.JumpToWindow(null, JumpType.forback, this, m_DefaultCloseButton);
		}
	}
	
	/// <summary>
	/// Override and return false to refuse a close by button, Escape or modal click.
	/// </summary>
	protected virtual bool OnCloseThisClick()
	{
		return true;
	}

	/// <summary>
	/// The position curve starts from the recorded opening position, converted into the local space
	/// of its target's parent, or zero when none was recorded. One filter is reused with its text
	/// changed to reset the GainedFocus, Resume and Create targets. A window that is not the jump
	/// target has Create set to its final state, so it opens without that animation.
	/// </summary>
	protected override void Start()
	{
		if (_tween)
		{
			TweenCtrl.Tweener tw = _tween.GetCurve(
				TweenCtrl.TweenType.position, new SampleStrFilter("#", false));
			if (null != tw)
			{
				tw.from = MainToolkit.Position2Local(
					wndMgr.GetStartPosition(Name), tw.m_Target.parent);
			}
			
			SampleStrFilter filter;
			const int TargetMask = 93;
			
			filter = new SampleStrFilter("GainedFocus", false);
			_tween.ResetTargetStat(
				filter, TweenCtrl.PlayMode.forward, TargetMask);
			
			filter.text = "Resume";
			_tween.ResetTargetStat(
				filter, TweenCtrl.PlayMode.forward, TargetMask);
			
			filter.text = "Create";
			_tween.ResetTargetStat(
				filter, TweenCtrl.PlayMode.forward, TargetMask);
			
			if (!wndMgr.IsTargetWindow(Name))
				_tween.SetTargetFinalStat(filter, TweenCtrl.PlayMode.forward, TargetMask);
		}
	}

	/// <summary>
	/// firstTime is true only on the first enable after Awake. The stack is notified before the
	/// coroutine, so the history and registry are ready. The coroutine is started by name so
	/// StopResume can stop it.
	/// </summary>
	protected override void OnEnable()
	{
		_opened = true;
		bool firstTime = statement == WindowStatement.create;
		_statement = WindowStatement.resume;
		
		WindowStack.instance.NotifyWinToResume(this);
		StartCoroutine("ResumeWindow", firstTime);
	}

	/// <summary>
	/// Waits for the end of the frame, updates z, raises onPrepare on the first run and calls
	/// ResumeAffairs once. It then plays Create for the jump target and Resume, and keeps calling
	/// ResumeAffairs. If it returns true for 0.5 s while the tweens take 0.3 s, the window turns
	/// active after about 0.5 s and then gets onResumed and a chance at focus.
	/// </summary>
	private IEnumerator ResumeWindow(bool firstTime)
	{
		yield return new WaitForEndOfFrame();
		wndMgr.UpdateWindowZAxis();
		if (firstTime) ResponseWindowEvent(WindowEvent.onPrepare);
		
		bool keepRunning;
		float begin = Time.time;
		keepRunning = ResumeAffairs(firstTime, 0.0f);
		yield return null;
		
		if (_tween)
		{
			if (firstTime && wndMgr.IsTargetWindow(Name))
			{ // move from start position
				_tween.Play(new SampleStrFilter("Create", false), TweenCtrl.PlayMode.forward);
			}
			
			while (_tween.Playing)
			{
				if (keepRunning)
				{
					float elapse = Time.time - begin;
					keepRunning = ResumeAffairs(firstTime, elapse);
				}
				yield return 0;
			}
			
			// positioning/resuming
			_tween.Play(new SampleStrFilter("Resume", false), TweenCtrl.PlayMode.forward);
		}

		while (keepRunning || _animating)
		{
			if (keepRunning)
			{
				float elapse = Time.time - begin;
				keepRunning = ResumeAffairs(firstTime, elapse);
			}
			yield return 0;
		}

		_statement = WindowStatement.active;
		ResponseWindowEvent(WindowEvent.onResumed);
		WindowStack.instance.NotifyWinResumed(this);
	}

	/// <summary>
	/// A running tween is interrupted and the statement is set to pause before the stack passes
	/// focus to the newest active window.
	/// </summary>
	protected override void OnDisable()
	{
		if (_tween && _tween.Playing)
		{
			_tween.Interrupt();
		}

		_statement = WindowStatement.pause;

		WindowStack.instance.NotifyWinPased(this);
		ResponseWindowEvent(WindowEvent.onPaused);
		if (m_AutoUnload && _opened)
		{
			closeWindow();
		}
		_opened = false;
	}

	/// <summary>
	/// The window leaves the registry before onDestroy is raised, so handlers no longer find it
	/// through GetWindow. A message window submits its dialog and loses its history entries.
	/// GC.Collect(2, Optimized) asks for a full collection that the runtime may skip.
	/// </summary>
	protected override void OnDestroy()
	{
		wndMgr.NotifyWinDestory(this);
		_LoadedAssets.Clear();
		
		_statement = WindowStatement.destroy;
		ResponseWindowEvent(WindowEvent.onDestroy);
		this._tween = null;
		this._layer = null;
		
		if (wndMgr.IsMsgWindow(Name))
		{
			MsgCenter.SubmitCurrent();
			wndMgr.RemoveWinFromSequence(Name);
		}
		
		System.GC.Collect(2, System.GCCollectionMode.Optimized);
	}
	#endregion

	/// <summary>
	/// Only the focused window reacts to the release of Escape, so one press closes at most one
	/// window.
	/// </summary>
	protected virtual void Update()
	{
		if (m_BackKeyClose)
		{
			bool pressB = Input.GetKeyUp(KeyCode.Escape);
			if (pressB && wndMgr.IsFocusWindow(this))
			{
				OnCloseThis_Click(_closeButton ? _closeButton.gameObject : null);
			}
		}
	}
	
	/// <summary>
	/// Acts only while resuming; stopping the coroutine means onResumed is not raised for this
	/// enable.
	/// </summary>
	private void StopResume()
	{
		if (_statement == WindowStatement.resume)
		{
			StopCoroutine("ResumeWindow");
			if (_tween)
			{
				_tween.Interrupt();
			}
		}
	}
	
	/// <summary>
	/// Does nothing on a hidden window; the window ends hidden but keeps its history entry and
	/// registry record.
	/// </summary>
	public void PauseThisWindow()
	{
		if (!Active) return;
		
		StopResume();
		
		_statement = WindowStatement.pause;
		StartCoroutine("PauseWindow", false);
	}
	
	/// <summary>
	/// c, or an already hidden window, closes at once; otherwise the pause animation runs first and
	/// the window closes at its end.
	/// </summary>
	public void CloseThisWindow(bool c = false)
	{
		StopResume();

		if (c || !Active)
		{
			closeWindow();
		}
		else
		{
			_statement = WindowStatement.pause;
			StartCoroutine("PauseWindow", true);
		}
	}
	
	/// <summary>
	/// Focus is handed off first, then running animations finish, Pause plays backward, and the
	/// window is either closed after Close plays or hidden.
	/// </summary>
	private IEnumerator PauseWindow(bool close)
	{
		wndMgr.NotifyWinPause(this);
		
		while (_animating) yield return 0;
		
		if (_tween)
		{
			_tween.Play(new SampleStrFilter("Pause", false), TweenCtrl.PlayMode.forback);
			while (_tween.Playing) yield return 0;
		}
		
		if (close)
		{
			if (_tween) _tween.Play(new SampleStrFilter("Close", false), TweenCtrl.PlayMode.forback);
			
			while (_animating) yield return 0;
			
			closeWindow();
		} else
		{
			this.Active = false;
		}
	}
}
