using System;

namespace ElviTix.TableUtility
{

	/// <summary>
	/// Message settings row: type, texts for title, message and buttons, icon, a duration, sound,
	/// extra text and priority.
	/// </summary>
	public class MsgConfig : TableBase
	{
		int msgType;
		public int MsgType { get { return this.msgType; } }

		public string title;
		public string Title { get { return this.title; } }

		string message;
		public string Message { get { return this.message; } }

		string confirmText;
		public string ConfirmText { get { return this.confirmText; } }

		string cancelText;
		public string CancelText { get { return this.cancelText; } }

		// The icon cell is text: a dialog's icon text, a notification's own text or "prefab:" view.
		string iconText;
		public string icon { get { return this.iconText; } }
		public int Icon { get { int value; int.TryParse(this.iconText, out value); return value; } }

		float duration;
		public float Duration { get { return this.duration; } }

		string sound;
		public string Sound { get { return this.sound; } }

		string extra;
		public string Extra { get { return this.extra; } }

		int priority;
		public int Priority { get { return this.priority; } }

		public int ID { get { return DropID; } }
		public int msg_type { get { return MsgType; } }
		public string content { get { return Message; } }
		/// <summary>The priority of a notification, read as its button type by dialogs.</summary>
		public int btn_type { get { return Priority; } }
		public float time { get { return Duration; } }

		public override void init(string[] columns)
		{
			base.init(columns);
			int.TryParse(columns[1], out this.msgType);
			this.title = columns[2];
			this.title = this.title.Replace("\\n", "\n");
			this.message = columns[3];
			this.message = this.message.Replace("\\n", "\n");
			this.confirmText = columns[4];
			this.confirmText = this.confirmText.Replace("\\n", "\n");
			this.cancelText = columns[5];
			this.cancelText = this.cancelText.Replace("\\n", "\n");
			this.iconText = columns[6];
			// Duration is the only float here. ToFloat uses the invariant culture, so the decimal
			// separator is a point whatever the device setting. A failed parse gives 0.
			this.duration = ToFloat(columns[7]);
			this.sound = columns[8];
			// The sound name and extra text also get backslash-n made into line breaks.
			this.sound = this.sound.Replace("\\n", "\n");
			this.extra = columns[9];
			this.extra = this.extra.Replace("\\n", "\n");
			// Priority is 0 when missing or non-numeric.
			int.TryParse(columns[10], out this.priority);

			// Columns 11 on, read under the names callers use.
			int.TryParse(columns[11], out this._depth);
			this._mark = columns[12];
			this._extend_btn = columns[13];
			this._hint = columns[14];
		}


		// Columns and values under the names callers use.
		private int _depth;
		public int depth { get { return this._depth; } }
		private string _mark = string.Empty;
		public string mark { get { return this._mark; } }
		private string _extend_btn = string.Empty;
		public string extend_btn { get { return this._extend_btn; } }
		private string _hint = string.Empty;
		public string hint { get { return this._hint; } }
	}
}
