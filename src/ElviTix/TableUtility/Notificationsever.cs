/*
 * Reads a notification row: a title and a message, with literal backslash-n turned into line
 * breaks, then a type and a delay. Each number is 0 when its cell isn't a whole number.
 */
using System;

namespace ElviTix.TableUtility
{

	public class Notificationsever : TableBase
	{
		string title;
		public string Title { get { return this.title; } }

		string message;
		public string Message { get { return this.message; } }

		int notificationType;
		public int NotificationType { get { return this.notificationType; } }

		int delay;
		public int Delay { get { return this.delay; } }

		public override void init(string[] columns)
		{
			base.init(columns);
			this.title = columns[1];
			this.title = this.title.Replace("\\n", "\n");
			this.message = columns[2];
			this.message = this.message.Replace("\\n", "\n");
			int.TryParse(columns[3], out this.notificationType);
			int.TryParse(columns[4], out this.delay);
		}

	}
}
