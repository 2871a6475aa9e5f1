/*
 * Holds one constant row that carries a float, an int and a string at once: init reads cell 1
 * through ToFloat, cell 2 through int.TryParse and cell 3 as text. Every other property is an
 * alias of one of those three, so callers pick the typed view that fits the constant.
 */
using System;
namespace ElviTix.TableUtility {
    public class ConstDefinition : TableBase  {
        private float column1;
		public float Column1 { get { return this.column1; } }

        private int column2;
		public int Column2 { get { return this.column2; } }

        private string column3;
		public string Column3 { get { return this.column3; } }

		public float floatValue { get { return Column1; } }
		public int intValue { get { return Column2; } }
		public int value { get { return Column2; } }
		public string stringValue { get { return Column3; } }
		public float ConstValue { get { return Column1; } }
		public int valueInt { get { return Column2; } }
		public int iValue { get { return Column2; } }
		public int IntValue { get { return Column2; } }
		public int ConstIntValue { get { return Column2; } }
		public string Value { get { return Column3; } }
		public string strValue { get { return Column3; } }
		public string picName { get { return Column3; } }
		public string strConfig { get { return Column3; } }


        public ConstDefinition() { }


		/// <summary>
		/// Column1 is parsed as float with the invariant culture, so the decimal point does not depend
		/// on the locale.
		/// </summary>
		override public void init(string[] row) {
			base.init(row);
			column1 = ToFloat(row[1]);
			// int.TryParse rejects a decimal point, so a cell of "1.5" here gives 0, and every int
			// alias then returns 0.
			int.TryParse(row[2], out column2);

			this.column3 = row[3];
			// Only the string view gets the backslash-n to newline swap; the float and int views
			// come from their own cells.
			this.column3 = this.column3.Replace("\\n", "\n");
		}

		// Columns and values under the names callers use.
		public string m_Data { get { return Column3; } }
		public string m_PValue { get { return Column3; } }
		public string _value0 { get { return Column3; } }
		public string DCost { get { return Column3; } }
		public string andIDArray { get { return Column3; } }
		public string parm { get { return Column3; } }
		public string m_Value { get { return Column3; } }
		public string Desc { get { return Column3; } }
		/// <summary>
		/// All these int aliases read cell 2, so a row holds one number for whichever of these
		/// meanings it serves.
		/// </summary>
		public int iAttr1 { get { return Column2; } }
		public int MaxDispatchLevel { get { return Column2; } }
		public int MinUnlock { get { return Column2; } }
		public int MAX_HARD_FORTUNA_PLAYER_LEVEL { get { return Column2; } }
		public int downLoadReward { get { return Column2; } }
		public int downloadRewardId { get { return Column2; } }
		public int targetStatus { get { return Column2; } }
		public int rate { get { return Column2; } }
	}
}
