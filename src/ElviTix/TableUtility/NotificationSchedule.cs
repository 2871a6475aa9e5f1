/*
 * Reads a scheduled notification row. Title, message, time and days are kept as texts, with
 * literal backslash-n turned into line breaks. Three numbers follow for type, repeat and enabled.
 * Columns 8 to 11 add an action button text and three more numbers.
 */
using System;

namespace ElviTix.TableUtility
{

	public class NotificationSchedule : TableBase
	{
		/// <summary>
		/// title, message and time are public fields, so the matching properties return whatever a
		/// caller last assigned after init.
		/// </summary>
		public string title;
		public string Title { get { return this.title; } }

		public string message;
		public string Message { get { return this.message; } }

		public string time;
		public string Time { get { return this.time; } }

		string days;
		public string Days { get { return this.days; } }

		int scheduleType;
		public int ScheduleType { get { return this.scheduleType; } }

		int repeat;
		public int Repeat { get { return this.repeat; } }

		int enabled;
		public int Enabled { get { return this.enabled; } }

		public override void init(string[] columns)
		{
			base.init(columns);
			this.title = columns[1];
			this.title = this.title.Replace("\\n", "\n");
			this.message = columns[2];
			this.message = this.message.Replace("\\n", "\n");
			// time and days stay text, and nothing here checks their format.
			this.time = columns[3];
			this.time = this.time.Replace("\\n", "\n");
			this.days = columns[4];
			this.days = this.days.Replace("\\n", "\n");
			int.TryParse(columns[5], out this.scheduleType);
			int.TryParse(columns[6], out this.repeat);
			int.TryParse(columns[7], out this.enabled);

			// Columns 8 on, read under the names callers use.
			this._actionButton = columns[8];
			// A row needs at least twelve cells, and a blank numeric cell, such as an unset sound,
			// gives 0.
			int.TryParse(columns[9], out this._timeUnit);
			int.TryParse(columns[10], out this._number);
			int.TryParse(columns[11], out this._sound);
		}


		// Columns and values under the names callers use.
		private string _actionButton = string.Empty;
		public string actionButton { get { return this._actionButton; } }
		private int _timeUnit;
		public int timeUnit { get { return this._timeUnit; } }
		private int _number;
		public int number { get { return this._number; } }
		private int _sound;
		public int sound { get { return this._sound; } }
	}
}
