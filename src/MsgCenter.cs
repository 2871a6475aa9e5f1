/*
 * Static front end to the single MsgDisplay that is registered through LoadMsgPlayer. Each show,
 * submit and query call tests that the display exists and forwards to it, returning false or 0
 * when none is loaded. Dialogs come either from a message table id or from a MsgDialog the caller
 * builds. Queued MsgTrigger objects hold a message back until their IsTrigger condition holds; the
 * display's Update polls CheckTrigger, which shows at most one of them per call. When a dialog
 * closes, the display calls the caller's MsgResult and then, unless that returned false,
 * DoMsgResult, which runs the built-in follow-up actions for a few ids.
 */
using UnityEngine;
using System.Collections.Generic;

using com.elvitix.core.expression;

public class MsgCenter
{
	/// <summary>
	/// The display that every static call forwards to, set by LoadMsgPlayer, which MsgDisplay.Init
	/// calls. Unity's implicit bool test on it also treats a destroyed display as absent.
	/// </summary>
	private static MsgDisplay s_MsgPlayer;

	public MsgCenter()
	{}

	/// <summary>
	/// Pending triggers in the order they were added. CheckTrigger scans from the end, so the most
	/// recently added ready trigger is shown first. While the list is non-empty, Triggering is
	/// true.
	/// </summary>
	private static List<MsgTrigger> m_Triggers = new List<MsgTrigger>();

	/// <summary>
	/// The id is treated as a bit index. For example, yes (1) gives lbit 2, and 2 &amp; 10 == 2, so
	/// it takes the first color; ok (3) gives 8, which is inside 10 as well. no (1) and cancel (4)
	/// fall outside 10 and take the second color.
	/// </summary>
	public static Color BtnColor(BtnID id)
	{
		int lbit = (int)id;
		lbit = 1 << lbit;

		if ((lbit & 10) == lbit)
			return new Color(0.2745098f, 1f, 0.7803922f);
		else
			return new Color(143f/255f, 102f/255f, 238f/255f);
    }

	public static string BtnTxt(BtnID id)
	{
		// Declares btnId as the button's bit in the shared parameter pool, so completing text
		// 240001 can substitute it. For example, cancel (2) is declared as 4.
		UIParamsPool.Default.Declare("btnId", 1<<(int)id);
		string msg = Strings.LookUpDictionary(240001);
		return Strings.DefaultComplateStr(msg);
	}

	public static bool HasMessage(int id)
	{
		// The open dialog counts as well as pending triggers. Because dlgID is 0 when no dialog is
		// shown, HasMessage(0) returns true in that state.
		if (id == dlgID)
			return true;

		for(int i = 0; i < m_Triggers.Count; i++)
		{
			if (id == m_Triggers[i].id)
				return true;
		}
		return false;
	}

	/// <summary>
	/// These aliases all return the same display, and each is null until a display loads.
	/// </summary>
	public static MsgDisplay msgPlayer { get { return s_MsgPlayer; } }
	public static MsgDisplay Instance { get { return s_MsgPlayer; } }
	public static MsgDisplay instance { get { return s_MsgPlayer; } }
	public static MsgDisplay msgBox { get { return s_MsgPlayer; } }

	public static MsgDialog dlg {
		get {
			// Null both when no display is loaded and when the display has no dialog open.
			return s_MsgPlayer ? s_MsgPlayer.currentMsgDialog : null;
        }
	}

	public static int dlgID {
		get {
			// 0 stands for "no dialog", both without a display and without an open dialog.
			return (s_MsgPlayer ? (s_MsgPlayer.currentMsgDialog != null ? s_MsgPlayer.currentMsgDialog.ID : 0) : 0);
		}
	}

	public static int IndexOfMessage { get { return dlgID; } }
	public static int curMessageID { get { return dlgID; } }
	// Dialogs and notifications on screen or waiting.
	public static int MessageCount { get { return s_MsgPlayer ? s_MsgPlayer.messageCount : 0; } }
	public static int showCount { get { return MessageCount; } }

	public static int ntfID {
		get {
			// Only the notification playing now is considered; queued ones are ignored. 0 when
			// none is playing.
			Notification ntf = s_MsgPlayer ? s_MsgPlayer.currentNotification : null;
			return ntf == null ? 0 : ntf.ID;
        }
	}

	public static void LoadMsgPlayer(MsgDisplay msgPlayer)
	{
		// Replacing one live display with another destroys the old component, not its GameObject.
		// Passing null only clears the reference and destroys nothing.
		if (s_MsgPlayer && msgPlayer && s_MsgPlayer != msgPlayer)
			GameObject.Destroy(s_MsgPlayer);
		s_MsgPlayer = msgPlayer;
	}

	/// <summary>
	/// 在MsgDisplay上面显示一个Dialog内容。当MsgCenter未被初始化，或者window为null，或者消息失败时返回false
	/// </summary>
	public static bool ShowWindowAsMessage(string window, MsgResult callback)
	{
		// An empty name is rejected before any dialog is created.
		if (string.IsNullOrEmpty(window))
			return false;
		
		// The window-name constructor marks the dialog as a window transit, so the display
		// redirects to that window instead of drawing its dialog panel.
		MsgDialog msgDlg = new MsgDialog(window);
		return ShowMessage(msgDlg, callback);
	}

	/// <summary>
	/// 显示一个Dialog。当MsgCenter未被初始化，或者msg为null，或者消息失败时返回false
	/// </summary>
	public static bool ShowMessage(MsgDialog msg, MsgResult callback)
	{
		// Fails while another dialog is open, because the display refuses a second one. The
		// caller's dialog is not queued.
		return s_MsgPlayer && msg != null && s_MsgPlayer.DisplayMsg(msg, callback);
	}

	/// <summary>
	/// 按照MsgConfig来显示一条消息，消息的内容按照MsgLang.Translate来进行解析
	/// </summary>
	public static bool ShowMessage(int msgid, MsgResult callback, params string[] msg)
	{
		// A null type leaves the dialog or notification without a component class.
		return s_MsgPlayer && s_MsgPlayer.DisplayMsg(null, msgid, callback, msg);
	}

	/// <summary>
	/// 按照传进来的类型启动消息界面，具体效果同ShowMessage
	/// </summary>
	public static bool ShowComponentMsg<T>(int msgid, MsgResult callback, params string[] msg) where T: MonoBehaviour
	{
		// IsSubclassOf is false for MonoBehaviour itself, so T == MonoBehaviour is dropped by the
		// MsgDialog and Notification constructors.
		return s_MsgPlayer && s_MsgPlayer.DisplayMsg(typeof(T), msgid, callback, msg);
	}

	/// <summary>
	/// 除非和正在显示的一样，否则显示一条指定消息(ShowMessage)
	/// </summary>
	public static bool ShowMessageIgnoreSame(int msgid, params string[] msg)
	{
		// Only the playing notification and the open dialog are compared. Queued notifications
		// with the same id are not checked.
		if (MsgCenter.ntfID == msgid)
			return false;
		if (MsgCenter.dlgID == msgid)
			return false;
		return ShowMessage(msgid, msg);
	}

	public static bool ShowMessage(int msgid, params string[] msg)
	{
		// With no callback, closing the dialog still runs DoMsgResult, because the display treats
		// a null callback as consent.
		return s_MsgPlayer && s_MsgPlayer.DisplayMsg(null, msgid, null, msg);
	}

	public static void ShowMessage(MsgTrigger trigger)
	{
		if (trigger == null)
			return;

		// The list is not checked for duplicates, so the same id can wait more than once.
		m_Triggers.Add(trigger);
		// The list has just grown, so Triggering is true and this makes the display visible.
		if (s_MsgPlayer)
			s_MsgPlayer.Visible = Triggering;
	}

	public static void CheckTrigger()
	{
		// The loop runs backwards so that RemoveAt does not skip entries. Triggers whose expired
		// flag was set elsewhere are dropped without being shown.
		for(int i = m_Triggers.Count - 1; i >= 0; i--)
		{
			MsgTrigger trigger = m_Triggers[i];
			if (trigger.expired)
				m_Triggers.RemoveAt(i);
			else if (trigger.IsTrigger() && ShowMessage(trigger.id, trigger.method, trigger.msg)) {
				m_Triggers.RemoveAt(i);
				break;
            }
		}
	}

	// A dialog closed without a choice answers cancel.
	public static void SubmitCurrent()
	{
		SubmitCurrent((int)BtnID.cancel);
	}

	/// <summary>
	/// 提交消息框的回答。提示效果参看SubmitDailog(int ID, int btn)
	/// </summary>
	public static void SubmitCurrent(int btn)
	{
		// Does nothing when no dialog is open. Otherwise it submits with the open dialog's own id,
		// so the id check in SubmitDailog passes.
		if (s_MsgPlayer && s_MsgPlayer.currentMsgDialog != null)
		{
			s_MsgPlayer.SubmitDailog(s_MsgPlayer.currentMsgDialog.ID, btn);
		}
	}

	/// <summary>
	/// 清除队列中不满足过滤条件的飘字
	/// </summary>
    public static void InterruptNTF(Filter<Notification> filter)
    {
        // Queued notifications that the filter accepts are kept and the rest are dropped; a null
        // filter empties the queue. The notification already playing is left alone.
        if (s_MsgPlayer)
        {
            s_MsgPlayer.InterruptNTF(filter);
        }
    }

	/// <summary>
	/// 提交消息框的回答。如果此时显示的消息并非ID匹配，则此操作将不起作用
	/// </summary>
	public static void Submit(int ID, int btn)
	{
		if (s_MsgPlayer)
		{
			s_MsgPlayer.SubmitDailog(ID, btn);
		}
	}

	// Closing a dialog by its ID without a choice answers cancel, as SubmitCurrent() does.
	public static void Submit(int ID)
	{
		Submit(ID, (int)BtnID.cancel);
	}

	/// <summary>
	/// True while any trigger waits. MsgDisplay sets Visible from this once no dialog or
	/// notification is active.
	/// </summary>
	public static bool Triggering { get { return m_Triggers.Count > 0; } }

	/// <summary>
	/// 为特定消息声明默认参数
	/// </summary>
	public static void DefaultMsgParams(int msg_id)
	{
		// DisplayMsg calls this before translating the table row, so priceNum and boughtNum are in
		// the pool for that text. Id 6 reads goods 1 and 5063 reads goods 2, matching DoMsgResult.
		// When the goods is not found, nothing is declared.
		switch(msg_id)
		{
			case 6:
			case 5063:
			{
				ElviTix.Manager.GoodsObject gd = ElviTix.Manager.GoodsManager.Instance.FindGoods(msg_id == 6 ? 1 : 2);
				if (gd != null) {
					UIParamsPool.Default.Declare("priceNum", gd.template.price);
					UIParamsPool.Default.Declare("boughtNum", gd.boughtNum);
				}
			}
			break;
		}
	}

	/// <summary>
	/// 对话框关闭后调用该方法： DoMsgResult(dlgID, btn);
	/// dlgID是消息的ID，btn是用户的选择，见BtnID
	/// </summary>
    public static void DoMsgResult(int dlgID, int btn)
    {
		// btn_yes和btn_ok
		if (btn == (int)MsgCenter.BtnID.yes || btn == (int)MsgCenter.BtnID.ok)
		{
			// no and cancel only close the dialog. Ids not listed below have no built-in action.
			switch(dlgID)
			{
				case 5063:		// 购买优先宝石
				{
					ElviTix.Manager.GoodsObject priGem = ElviTix.Manager.GoodsManager.Instance.FindGoods(2);	// 优先购买的2号商品
					ElviTix.Manager.GoodsManager.Instance.BuyGoods(priGem.templateID, null);
				}
				break;
				case 6:			// 购买魔法石
				{
					ElviTix.Manager.GoodsObject magicGem = ElviTix.Manager.GoodsManager.Instance.FindGoods(1);
					ElviTix.Manager.GoodsManager.Instance.BuyGoods(magicGem.templateID, null);
				}
				break;
				case 7:			// 充值魔法石
				{
					WindowActor.Instance.RedirectToWindow("RechargeWindow", WindowActor.JumpType.popup, null);	// 充值魔法石
				}
				break;

				case 9002:		// 解除封印
				{
					SDKManager._unlockLogin();
				}
				break;
			}
		}
    }

	public enum MsgType
	{
		none = 0,		// 无
		dialog,
		notification,
		// Message ids of the copy-unlock prompts shown after a settlement.
		MST_MONSTERFB,
		MST_MONSTERFB_OPEN,
		MST_RUINSFB,
		MST_RuinsFBFight_Open,
	}

	// Message ids of the common prompts.
	public enum MessageCommon
	{
		RECIVED_CHARGE,
	}

	/// <summary>
	/// The values serve as bit indices: BtnTxt and BtnColor shift 1 by them, and MsgDialog.GetBtn
	/// returns entries of this kind as the submitted button.
	/// </summary>
	public enum BtnID
	{
		no = 0,
		yes,
		cancel,
		ok,
	}

	// The button results under the names callers compare them with; each is a BtnID value.
	public enum MsgMask { NO = BtnID.no, YES = BtnID.yes, CANCEL = BtnID.cancel, OK = BtnID.ok }
	public enum ConfirmResult { NO = BtnID.no, YES = BtnID.yes, CANCEL = BtnID.cancel, OK = BtnID.ok }
	public enum ResultCode { NO = BtnID.no, YES = BtnID.yes, CANCEL = BtnID.cancel, OK = BtnID.ok }
	public enum ResultButtonType { mrbtYesNoCancel = BtnID.yes, mrbtOk = BtnID.ok }
	public enum PROMPT_RESULT_TYPE { PROMPT_NO = BtnID.no, PROMPT_YES = BtnID.yes }
	// Closing a dialog without choosing answers cancel; the right-hand button is yes.
	public enum ButtonId { None = BtnID.cancel, Right = BtnID.yes }

	/// <summary>
	/// 消息处理回调，当返回false时，不再执行DoMsgResult
	/// </summary>
	public delegate bool MsgResult(int btn);

	/// <summary>
	/// Holds one dialog's translated texts and the layout chosen by prefixes in its icon field. It
	/// also answers expression references through GetValue and IsReference.
	/// </summary>
	public class MsgDialog : ReferencePool
    {
        private int m_ID;
        private string m_Title;
        private string m_Content;
        private string m_Window;
        private string m_Prefab;
        private string m_ButtonTxt;
        private List<int> m_Buttons;
        private string m_ShowTween;
        private string m_HideTween;
        private bool m_Override;
        private bool m_RichText;
        private bool m_DlgTrans = false;
        private System.Type m_type;
        private string m_openParam = string.Empty;
        
        public MsgDialog(int id)
        {
            m_ID = id;
        }

        /// <summary>
        /// Leaves ID at 0 and the button list unset. The display redirects to this window instead
        /// of drawing the dialog.
        /// </summary>
        public MsgDialog(string window)
        {
            m_DlgTrans = true;
            m_Window = window;
        }

        public MsgDialog(System.Type type, ElviTix.TableUtility.MsgConfig config, params string[] msg)
        {
			// The type is kept only for MonoBehaviour subclasses; any other type leaves m_type
			// null.
			if (type != null && type.IsSubclassOf(typeof(MonoBehaviour))) {
				m_type = type;
			}
            m_ID = config.ID;
            // The table's mark column becomes the show tween filter and extend_btn the hide tween
            // filter. MsgDisplay falls back to "show" and "hide" when these are empty.
            m_ShowTween = config.mark;
            m_HideTween = config.extend_btn;
            // The table's icon column is passed as the extend icon, and hint as the button text.
            Init(config.title, config.content, config.icon, config.hint, config.btn_type, msg);
        }

        public object GetValue(string reference)
        {
            // MSG_OPT is answered with m_openParam, which GetIcon changes between reads. All other
            // names go to the shared parameter pool.
            return reference == "MSG_OPT" ? m_openParam : UIParamsPool.Default.GetValue(reference);
        }

		public bool IsReference(string token)
        {
			return token == "MSG_OPT" ? true : UIParamsPool.Default.IsReference(token);
        }

        /// <summary>
        /// Splits off a trailing expression. For example, "Got it&lt;x&gt;" sets content to "Got
        /// it" and parses "x". If the first '&gt;' after the last '&lt;' is not the final
        /// character, content is left as it is and null is returned.
        /// </summary>
        private EpsTree GetMSGOption(ref string content)
        {
			if (string.IsNullOrEmpty(content)) 
				return null; 
			
			int ibegin = content.LastIndexOf('<');
			if (ibegin < 0)
				return null;
			int iend = content.IndexOf('>', ibegin);
			if (iend < 0 || iend != (content.Length - 1))
				return null;

			string exp = content.Substring(ibegin + 1, iend - ibegin - 1);
			content = content.Substring(0, ibegin);

			EpsTree tree = ExpressionManager.GetExpression(exp);
			// Binding the tree to this dialog routes its MSG_OPT reference to GetValue.
			tree.UseReference(this);
			return tree;
        }

        public void Init(string title, string content, string extendIcon, string buttonTxt, int btn_type, params string[] msgVal)
        {
			// The message arguments are the pool's context only while the texts are translated.
			// The context is reset to null at the end, so later lookups don't see them.
			UIParamsPool.Default.context = MsgLang.Params(msgVal);

			m_Title = MsgLang.Translate(title);
			m_Content = MsgLang.Translate(content);
			
			string rightIcon = MsgLang.Translate(extendIcon);
			// "[override]" is ten characters and is stripped before the layout prefix is checked.
			// For example, "[override]prefab: a" gives override plus prefab "a".
			if (rightIcon.StartsWith("[override]"))
			{
				m_Override = true;
				rightIcon = rightIcon.Substring(10);
			}
			else
            {
				m_Override = false;
			}

			// "prefab:" and "window:" are seven characters and "richtext:" is nine. Text without
			// any of these prefixes becomes the window name; rich text is also stored in m_Window.
			if (rightIcon.StartsWith("prefab:"))
			{
				m_Prefab = rightIcon.Substring(7).Trim();
			}
			else if (rightIcon.StartsWith("richtext:"))
            {
				m_RichText = true;
				m_Window = rightIcon.Substring(9);
			}
			else if (rightIcon.StartsWith("window:"))
            {
				m_DlgTrans = true;
				m_Window = rightIcon.Substring(7);
			}
			else
            {
				m_Window = rightIcon;
			}

			m_ButtonTxt = MsgLang.Translate(buttonTxt);

			// The resulting list maps a button's index to the BtnID value that GetBtn returns.
			m_Buttons = MainToolkit.CheckBitsIndex(btn_type);
			
			UIParamsPool.Default.context = null;
		}

        public int ID { get { return m_ID; } }
        // Under the names callers use.
        public int id { get { return m_ID; } }
        public int msgId { get { return m_ID; } }
        public int m_iMark { get { return m_ID; } }
        public int btnResult { get { return m_ID; } }
        public string title { get { return m_Title; } }
        public string content { get { return m_Content; } }
        public bool isPrefab { get { return hasPrefab; } }
        public string prefabURL { get { return m_Prefab; } }
        public System.Type prefabType { get { return m_type; } }
        public bool isHtml { get { return m_RichText; } }
        public bool isImage { get { return conContent; } }
        public bool ShowDialog { get { return m_DlgTrans; } }
        public string WinName { get { return m_Window; } }
        public int btn_count { get { return buttons; } }
        // A dialog without buttons shows neither its button row nor its title.
        public bool isEmpty { get { return buttons == 0; } }

        public string msgTitle { get { return m_Title; } }

        public bool conButtonReplacable { get { return !string.IsNullOrEmpty(m_Content); } }

        /// <summary>
        /// One trailing expression yields three values: it is read with MSG_OPT set to ICON_BOX,
        /// ICON_BG and ICON_MARK in turn. Each read must follow its assignment, and m_openParam
        /// keeps the last option afterwards.
        /// </summary>
        public void GetIcon(out string content, out string rightIcon, out string bg, out string mark, out bool hasMSGOption)
        {
            content = m_Content;
            EpsTree exp = GetMSGOption(ref content);
            hasMSGOption = (exp != null);

            if (hasMSGOption)
            {
                m_openParam = "ICON_BOX";
                rightIcon = exp.currentValue.ToString();
                m_openParam = "ICON_BG";
                bg = exp.currentValue.ToString();
                m_openParam = "ICON_MARK";
                mark = exp.currentValue.ToString();
            }
            else
            {
                rightIcon = null;
                bg = null;
                mark = null;
            }
        }

        public string window { get { return m_Window; } }

        public bool overrideIcon { get { return m_Override; } }

        public bool hasPrefab { get { return !string.IsNullOrEmpty(m_Prefab) || m_type != null; } }

        public bool isRichTxt { get { return m_RichText; } }

        public bool transitWindow { get { return m_DlgTrans; } }

        public string prefab { get { return m_Prefab; } }

		public System.Type classType { get { return m_type; } }

        /// 消息框按钮描述是否可替换
        public bool conContent { get { return !string.IsNullOrEmpty(m_ButtonTxt); } }

        /// <summary>
        /// Works like GetIcon, but on the button text and with only the ICON_BOX and ICON_BG
        /// options.
        /// </summary>
        public void GetContentIcon(out string content, out string txt, out string txt4bg, out bool hasMSGOption)
        {
            content = m_ButtonTxt;
            EpsTree exp = GetMSGOption(ref content);
            hasMSGOption = (exp != null);

            if (hasMSGOption)
            {
                m_openParam = "ICON_BOX";
                txt = exp.currentValue.ToString();
                m_openParam = "ICON_BG";
                txt4bg = exp.currentValue.ToString();
            }
            else
            {
                txt = null;
                txt4bg = null;
            }
        }

        public int buttons { get { return m_Buttons.Count; } }

        /// <summary>
        /// n is the index parsed from the clicked button's name by MsgDisplay.OnDlgBtnClick.
        /// </summary>
        public int GetBtn(int n) { return m_Buttons[n]; }

        public string show { get { return m_ShowTween; } }

        public string hide { get { return m_HideTween; } }
    }

    /// <summary>
    /// Data for one floating notice: translated text or a prefab, an optional fly word, a priority
    /// that orders the display's queue, and the seconds it stays on screen.
    /// </summary>
    public class Notification
    {
        private int m_ID;
        private string m_Content;
        private string m_FlyWord;
        private string m_Prefab;
        private int m_Pri;
        private float m_time;
        private bool m_Override;
        private string m_FlyIn;
        private string m_FlyOut;
        private System.Type m_type;

        public Notification(System.Type type, ElviTix.TableUtility.MsgConfig config, params string[] msg)
        {
			if (type != null && type.IsSubclassOf(typeof(MonoBehaviour))) {
				m_type = type;
			}
            m_ID = config.ID;
            // The same table columns that give dialogs their show and hide filters give
            // notifications their fly-in and fly-out tween filters.
            m_FlyIn = config.mark;
            m_FlyOut = config.extend_btn;
            // The table's btn_type column is used as the priority here, hint as the fly word and
            // icon as the content.
            Init(config.icon, config.hint, config.btn_type, config.time, msg);
        }

        public Notification(string content, string flyWord, int pri, float time, params string[] msg)
        {
            // Built without a table row, so ID stays 0 and both tween filters are null.
            Init(content, flyWord, pri, time, msg);
        }
        
		private void Init(string content, string flyWord, int pri, float time, params string[] msg)
        {
            UIParamsPool.Default.context = MsgLang.Params(msg);

            string rightIcon = MsgLang.Translate(content);
            if (rightIcon.StartsWith("[override]"))
            {
                m_Override = true;
                rightIcon = rightIcon.Substring(10);
            }
            else
            {
                m_Override = false;
            }

            // Only the "prefab:" prefix is handled here. A prefab leaves m_Content null.
            if (rightIcon.StartsWith("prefab:"))
            {
                m_Prefab = rightIcon.Substring(7).Trim();
            }
            else
            {
                m_Content = rightIcon;
            }

            m_FlyWord = MsgLang.Translate(flyWord);
            m_Pri = pri;
            m_time = time;

            UIParamsPool.Default.context = null;
        }

        public System.Type classType { get { return m_type; } }

        public int ID { get { return m_ID; } }

        public bool hasFlyWord { get { return !string.IsNullOrEmpty(m_FlyWord); } }

        public string flyWord { get { return m_FlyWord; } }

        public string msg { get { return m_Content; } }

        public bool overrideIcon { get { return m_Override; } }

        public bool hasPrefab { get { return !string.IsNullOrEmpty(m_Prefab) || m_type != null; } }

        public string prefab { get { return m_Prefab; } }

        public int priority { get { return m_Pri; } }

        public float time { get { return m_time; } }

		public string playTweenFilter { get { return m_FlyIn; } }
		// Under the names the notification display uses.
		public System.Type Type { get { return m_type; } }
		public string Content { get { return m_Content; } }
		public bool IsPrefab { get { return hasPrefab; } }
		public string ResName { get { return m_Prefab; } }
		public bool HasIcon { get { return hasFlyWord; } }
		public string IconName { get { return m_FlyWord; } }
		public bool IsLabel { get { return m_Override; } }

		public string backTweenFileter { get { return m_FlyOut; } }
    }

	/// <summary>
	/// 表示某个界面必须处于一定状态才会弹出某个消息
	/// </summary>
	public abstract class MsgTrigger
	{
		/// <summary>
		/// Set from outside; CheckTrigger then drops the trigger without showing it.
		/// </summary>
		public bool expired = false;
		private int m_id;
		private MsgResult m_Callback;
		private string[] m_msg;
		private float m_time;

		public abstract bool IsTrigger();
		public MsgTrigger(int id, MsgResult callback, params string[] msg)
		{
			m_id = id;
			m_Callback = callback;
			m_msg = msg;

			// Unscaled time since startup, so timeCount measures the trigger's age even while the
			// time scale is changed.
			m_time = Time.realtimeSinceStartup;
        }

		public int id { get { return m_id; } }

		public MsgResult method { get { return m_Callback; } }

		public string[] msg { get { return m_msg; } }
		
		public float timeCount { get { return Time.realtimeSinceStartup - m_time; } }
	}

	/// <summary>
	/// 排队用的，只有当MsgCenter.dlg处于关闭的时候才触发该东西
	/// </summary>
	public class MsgListTrigger : MsgTrigger
	{
		public MsgListTrigger(int DlgID, MsgResult callback, params string[] msg) : base(DlgID, callback, msg) { }

		public override bool IsTrigger ()
		{
			// Fires as soon as no dialog is open, which queues this message behind the current
			// dialog.
			return MsgCenter.dlg == null;
        }
	}

	// 仅在特定窗口处于特定状态才会触发的触发器
	public class WindowStatTrigger : MsgTrigger
	{
		private List<string> m_windows;
		private WindowActor.WindowStatement m_stat;

		public WindowStatTrigger(string[] window, WindowActor.WindowStatement stat, int DlgID, MsgResult callback, params string[] msg) : base(DlgID, callback, msg)
		{
			m_windows = new List<string>(window);
			m_stat = stat;
        }
		public WindowStatTrigger(string[] window, WindowActor.WindowStatement stat, int DlgID, params string[] msg) : base(DlgID, null, msg)
		{
			m_windows = new List<string>(window);
			m_stat = stat;
		}

		public override bool IsTrigger ()
		{
			// Fires when any listed window exists and is in the wanted state. Windows that are not
			// found are skipped, and an empty list fires at once.
			if (m_windows.Count > 0)
			{
				for(int i = 0; i < m_windows.Count; i++)
				{
					WindowActor window = WindowManager.Instance.findWindow(m_windows[i]) as WindowActor;
					if (!window)
						continue;
					if (window.CurStatement == m_stat)
						return true;
				}
				return false;
			}
			else
				return true;
        }
	}

	// 窗口显示或者非显示状态的时候才会触发的触发器
	public class WindowVisibleTrigger : MsgTrigger
	{
		private List<string> m_windows;
		private bool m_show;
		public WindowVisibleTrigger(string[] window, bool b_show, int DlgID, MsgResult callback, params string[] msg) : base(DlgID, callback, msg)
		{
			m_windows = new List<string>(window);
			m_show = b_show;
		}
		public WindowVisibleTrigger(string[] window, bool b_show, int DlgID, params string[] msg) : base(DlgID, null, msg)
		{
			m_windows = new List<string>(window);
			m_show = b_show;
		}
		public override bool IsTrigger()
		{
			if (m_windows.Count > 0)
			{
				for(int i = 0; i < m_windows.Count; i++)
				{
					if (trigger(m_windows[i]))
						return true;
				}
				return false;
			}
			else
				return true;
		}

		private bool trigger(string window)
		{
			Window wnd = WindowManager.Instance.findWindow(window);
			// A window that is not found counts as hidden. For example, with m_show false a
			// missing window fires the trigger.
			if (!wnd)
				return !m_show;
			return wnd.Visible == m_show;
		}
	}
}
