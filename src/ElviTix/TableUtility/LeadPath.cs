/*
 * Reads a row into one guide step: a step number, a target id, a title, a description and the id
 * of the next step. Literal backslash-n in the two texts is turned into line breaks.
 */
using System;

namespace ElviTix.TableUtility
{

	public class LeadPath : TableBase
	{
		int step;
		public int Step { get { return this.step; } }

		int targetId;
		public int TargetId { get { return this.targetId; } }

		string title;
		public string Title { get { return this.title; } }

		string description;
		public string Description { get { return this.description; } }

		int nextId;
		public int NextId { get { return this.nextId; } }

		public override void init(string[] columns)
		{
			base.init(columns);
			int.TryParse(columns[1], out this.step);
			int.TryParse(columns[2], out this.targetId);
			this.title = columns[3];
			this.title = this.title.Replace("\\n", "\n");
			this.description = columns[4];
			this.description = this.description.Replace("\\n", "\n");
			// A blank or non-numeric cell also gives a nextId of 0.
			int.TryParse(columns[5], out this.nextId);
		}

	}
}
