/*
 * Holds one dispatch task type row. init parses cells 1 to 20 in order, splitting comma lists into
 * fixed-length int or float arrays, and reads cells 21 to 31 into public fields only when the row
 * has more than 31 cells. Float cells and float list pieces go through ToFloat, and int cells
 * through int.TryParse, so an unparseable int ends as 0. The alias block names the experience and
 * currency columns, while cells 1, 3, 4, 5 and 20 are reachable only as Column properties.
 */
using System;
namespace ElviTix.TableUtility {
    public class DispatchTaskType : TableBase  {
        private int column1;
		public int Column1 { get { return this.column1; } }

        private int[] column2 = new int[10];
		public int[] Column2 { get { return this.column2; } }

        private string column3;
		public string Column3 { get { return this.column3; } }

        private int column4;
		public int Column4 { get { return this.column4; } }

        private int column5;
		public int Column5 { get { return this.column5; } }

        private float column6;
		public float Column6 { get { return this.column6; } }

        /// <summary>
        /// The float lists have 3 slots for time ratios, 2 for tExp, 4 for each task-level factor
        /// set and 3 for each dispatch-time set. init's loop bounds repeat these numbers and must
        /// match them.
        /// </summary>
        private float[] column7 = new float[3];
		public float[] Column7 { get { return this.column7; } }

        private float[] column8 = new float[2];
		public float[] Column8 { get { return this.column8; } }

        private int column9;
		public int Column9 { get { return this.column9; } }

        private int column10;
		public int Column10 { get { return this.column10; } }

        private float[] column11 = new float[4];
		public float[] Column11 { get { return this.column11; } }

        private float[] column12 = new float[3];
		public float[] Column12 { get { return this.column12; } }

        private float[] column13 = new float[3];
		public float[] Column13 { get { return this.column13; } }

        private float column14;
		public float Column14 { get { return this.column14; } }

        private int column15;
		public int Column15 { get { return this.column15; } }

        private float[] column16 = new float[4];
		public float[] Column16 { get { return this.column16; } }

        private float[] column17 = new float[3];
		public float[] Column17 { get { return this.column17; } }

        private float[] column18 = new float[3];
		public float[] Column18 { get { return this.column18; } }

        private float column19;
		public float Column19 { get { return this.column19; } }

        private string column20;
		public string Column20 { get { return this.column20; } }


		// The columns under the names DispatchManager reads: the colour texts, the experience
		// factors (base, by dispatch time, by time length, whether the task gives experience) and two
		// currency rewards, each an item id, factors by task level and by dispatch time, a flat
		// amount by dispatch time and a scale.
		public int[] color { get { return this.column2; } }
		public float aExp { get { return this.column6; } }
		public float[] timeTypeRatio { get { return this.column7; } }
		public float[] tExp { get { return this.column8; } }
		public int hasExp { get { return this.column9; } }
		public int Currency1 { get { return this.column10; } }
		public float[] CurrencyA1 { get { return this.column11; } }
		public float[] CurrencyT1 { get { return this.column12; } }
		public float[] CurrencyTU1 { get { return this.column13; } }
		public float CurrencyC1 { get { return this.column14; } }
		public int Currency2 { get { return this.column15; } }
		public float[] CurrencyA2 { get { return this.column16; } }
		public float[] CurrencyT2 { get { return this.column17; } }
		public float[] CurrencyTU2 { get { return this.column18; } }
		public float CurrencyC2 { get { return this.column19; } }

		// Columns 21 on, read when the row has them: the task's star, its time length (1 on, the
		// index into tExp is one less), the experience scale, the hero skills and the needed parts
		// (comma lists), the type name text id, the name colour, the icon, the demanded
		// attributes (comma list), the description text id and the title form (2 shows the two
		// titles).
		public int Star;
		public int tlength;
		public float CExp;
		/// <summary>
		/// Unlike the Column values, these are public fields that stay writable after init. The
		/// numbers keep 0 and these strings keep "" when the row has 31 cells or fewer, so readers
		/// get an empty string, not null.
		/// </summary>
		public string missionskill = "";
		public int tasktypename;
		public int tasknameColor;
		public string icon = "";
		public string taskNeedPart = "";
		public string demand = "";
		public int des1;
		public int showTable;

		public DispatchTaskType() { }


        override public void init(string[] row) {
			base.init(row);
			int.TryParse(row[1], out column1);

			// There are ten slots for the colour ids: "1,2,3" fills slots 0 to 2, the other seven
			// stay 0, and an eleventh piece is ignored.
			int l1 = row[2].Split(new char[]{','}).Length;
			for (int i=0; i<10; i++) {
				if (i < l1) {
					int.TryParse(row[2].Split(new char[]{','})[i], out column2[i]);
				} else {
					this.column2[i]=0;
				}
			}

			this.column3 = row[3];
			// Cell 3 keeps its text with backslash-n pairs turned into newlines, and cells 4 and 5
			// follow as plain ints.
			this.column3 = this.column3.Replace("\\n", "\n");
			int.TryParse(row[4], out column4);
			int.TryParse(row[5], out column5);
			column6 = ToFloat(row[6]);

			int l2 = row[7].Split(new char[]{','}).Length;
			for (int i=0; i<3; i++) {
				if (i < l2) {
					// Each piece goes through ToFloat, with the invariant culture; a failure
					// gives 0f.
					column7[i] = ToFloat(row[7].Split(new char[]{','})[i]);
				} else {
					this.column7[i]=0;
				}
			}

			int l3 = row[8].Split(new char[]{','}).Length;
			for (int i=0; i<2; i++) {
				if (i < l3) {
					// There are only two slots, so "1.2,1.5,2" keeps 1.2 and 1.5. The else branch
					// zeroes the spare slot when the cell has one piece.
					column8[i] = ToFloat(row[8].Split(new char[]{','})[i]);
				} else {
					this.column8[i]=0;
				}
			}

			int.TryParse(row[9], out column9);
			int.TryParse(row[10], out column10);

			int l4 = row[11].Split(new char[]{','}).Length;
			for (int i=0; i<4; i++) {
				if (i < l4) {
					// These are the four slots for the first currency's task-level factors; the
					// same layout repeats for the second currency in cell 16.
					column11[i] = ToFloat(row[11].Split(new char[]{','})[i]);
				} else {
					this.column11[i]=0;
				}
			}

			int l5 = row[12].Split(new char[]{','}).Length;
			for (int i=0; i<3; i++) {
				if (i < l5) {
					column12[i] = ToFloat(row[12].Split(new char[]{','})[i]);
				} else {
					this.column12[i]=0;
				}
			}

			int l6 = row[13].Split(new char[]{','}).Length;
			for (int i=0; i<3; i++) {
				if (i < l6) {
					column13[i] = ToFloat(row[13].Split(new char[]{','})[i]);
				} else {
					this.column13[i]=0;
				}
			}

			column14 = ToFloat(row[14]);
			int.TryParse(row[15], out column15);

			int l7 = row[16].Split(new char[]{','}).Length;
			for (int i=0; i<4; i++) {
				if (i < l7) {
					column16[i] = ToFloat(row[16].Split(new char[]{','})[i]);
				} else {
					this.column16[i]=0;
				}
			}

			int l8 = row[17].Split(new char[]{','}).Length;
			for (int i=0; i<3; i++) {
				if (i < l8) {
					column17[i] = ToFloat(row[17].Split(new char[]{','})[i]);
				} else {
					this.column17[i]=0;
				}
			}

			int l9 = row[18].Split(new char[]{','}).Length;
			for (int i=0; i<3; i++) {
				if (i < l9) {
					column18[i] = ToFloat(row[18].Split(new char[]{','})[i]);
				} else {
					this.column18[i]=0;
				}
			}

			// Cell 19 is a single float, the second currency's scale, matching cell 14 for the
			// first.
			column19 = ToFloat(row[19]);

			this.column20 = row[20];
			this.column20 = this.column20.Replace("\\n", "\n");

			// A length above 31 means indexes 21 to 31 all exist. A row of exactly 31 cells skips
			// the whole block, including cells 21 to 30 that it does have.
			if (row.Length > 31) {
				int.TryParse(row[21], out this.Star);
				int.TryParse(row[22], out this.tlength);
				this.CExp = ToFloat(row[23]);
				// missionskill, taskNeedPart and demand keep the raw cell text, with no
				// backslash-n swap, and are not split here.
				this.missionskill = row[24];
				int.TryParse(row[25], out this.tasktypename);
				int.TryParse(row[26], out this.tasknameColor);
				this.icon = row[27];
				this.taskNeedPart = row[28];
				this.demand = row[29];
				int.TryParse(row[30], out this.des1);
				int.TryParse(row[31], out this.showTable);
			}

        }
    }
}
