/*
 * Reads an AI rule row into six texts. Condition, action and target come from columns 1 to 3, with
 * literal backslash-n turned into line breaks. The after-, before- and formula-condition cells
 * come from columns 4 to 6 and are kept unchanged.
 */
using System;

namespace ElviTix.TableUtility
{

	public class MonsterAI : TableBase
	{
		string condition;
		public string Condition { get { return this.condition; } }

		string action;
		public string Action { get { return this.action; } }

		string target;
		public string Target { get { return this.target; } }

		public override void init(string[] columns)
		{
			base.init(columns);
			// Every index up to 6 is read without a check, so a row needs at least seven cells.
			this.condition = columns[1];
			this.condition = this.condition.Replace("\\n", "\n");
			this.action = columns[2];
			this.action = this.action.Replace("\\n", "\n");
			this.target = columns[3];
			this.target = this.target.Replace("\\n", "\n");

			// Columns 4 on, read under the names callers use.
			this._afterConditions = columns[4];
			this._beforeConditions = columns[5];
			this._formulaConditions = columns[6];
		}


		// Columns and values under the names callers use.
		private string _afterConditions = string.Empty;
		public string afterConditions { get { return this._afterConditions; } }
		private string _beforeConditions = string.Empty;
		public string beforeConditions { get { return this._beforeConditions; } }
		private string _formulaConditions = string.Empty;
		public string formulaConditions { get { return this._formulaConditions; } }
	}
}
