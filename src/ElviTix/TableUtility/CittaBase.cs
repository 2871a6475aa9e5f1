/*
 * Holds one citta row, parsed from string cells by init in a fixed order. Plain int cells go
 * through int.TryParse, so a bad cell becomes 0. Comma lists fill fixed three-slot arrays, cell 14
 * is deserialized and cast to a JSON array, and cells 15 to 19 fill the upgrade cost fields only
 * when the row is long enough. Beside the Column getters, several alias properties read the same
 * fields, so one cell feeds several names.
 */
using System;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace ElviTix.TableUtility {
    public class CittaBase : TableBase  {
        private int column1;
		public int Column1 { get { return this.column1; } }

        private int column2;
		public int Column2 { get { return this.column2; } }

        private int column3;
		public int Column3 { get { return this.column3; } }

        private string column4;
		public string Column4 { get { return this.column4; } }

        private int column5;
		public int Column5 { get { return this.column5; } }

        private int column6;
		public int Column6 { get { return this.column6; } }

        private int column7;
		public int Column7 { get { return this.column7; } }

        /// <summary>
        /// The three slots are fixed here, and init writes every slot, so the length never changes.
        /// The getter hands out this array itself, so a caller that writes into AbilityIds changes
        /// the row for every other reader.
        /// </summary>
        private int[] column8 = new int[3];
		public int[] Column8 { get { return this.column8; } }

        private int[] column9 = new int[3];
		public int[] Column9 { get { return this.column9; } }

        private int column10;
		public int Column10 { get { return this.column10; } }

        private int[] column11 = new int[3];
		public int[] Column11 { get { return this.column11; } }

        private int[] column12 = new int[3];
		public int[] Column12 { get { return this.column12; } }

        private int column13;
		public int Column13 { get { return this.column13; } }

        private JArray column14;
		public JArray Column14 { get { return this.column14; } }


		// The row's columns under the names its callers use: name id, skill, quality, description,
		// auto level, the level and quality items, abilities and skills (now and before), the
		// compose row, the hero it belongs to and the attribute formulas.
		public int NameId { get { return this.column1; } }
		public int mIDDes { get { return this.column1; } }
		public int SkillId { get { return this.column2; } }
		public int Quality { get { return this.column3; } }
		public string Description { get { return this.column4; } }
		public int AutoLv { get { return this.column5; } }
		public int LevelItemId { get { return this.column6; } }
		public int QualityItemId { get { return this.column7; } }
		public int[] AbilityIds { get { return this.column8; } }
		public int[] SkillIds { get { return this.column9; } }
		public int composeId { get { return this.column10; } }
		public int unlock { get { return this.column10; } }
		public int[] AbilityIdsOld { get { return this.column11; } }
		public int[] SkillIdsOld { get { return this.column12; } }
		public int mHeroID { get { return this.column13; } }
		public int m_BelongToHero { get { return this.column13; } }
		public int composeHero { get { return this.column13; } }
		public JArray Attributes { get { return this.column14; } }

		/// <summary>
		/// These stay empty until a row with at least 20 cells is read, so callers of itemid and
		/// book get a zero-length array rather than null.
		/// </summary>
		private int[] itemIds = new int[0];
		private int[] itemNums = new int[0];
		private int levelCoin;
		private int gradeCoin;
		private int needExp;
		public int[] itemid { get { return this.itemIds; } }
		public int[] book { get { return this.itemIds; } }
		public int[] itemnum { get { return this.itemNums; } }
		public int[] book_num { get { return this.itemNums; } }
		public int coin { get { return this.levelCoin; } }
		public int grade_coin { get { return this.gradeCoin; } }
		public int exp { get { return this.needExp; } }

		public CittaBase() { }


		override public void init(string[] row) {
			base.init(row);
			int.TryParse(row[1], out column1);
			int.TryParse(row[2], out column2);

			int.TryParse(row[3], out column3);

			this.column4 = row[4];
			// Turns each backslash-n pair in the cell into a newline, so a description can span
			// lines.
			this.column4 = this.column4.Replace("\\n", "\n");

			int.TryParse(row[5], out column5);
			int.TryParse(row[6], out column6);
			int.TryParse(row[7], out column7);



			// Pieces past the third are dropped and missing ones become 0: "101,102" gives {101,
			// 102, 0}, and "5,x,7,9" gives {5, 0, 7}. The else branch also clears slots left over
			// if init runs twice on the same object.
			int l1 = row[8].Split(new char[]{','}).Length;
			for (int i=0; i<3; i++) {
				if (i < l1) {
					int.TryParse(row[8].Split(new char[]{','})[i], out column8[i]);
				} else {
					this.column8[i]=0;
				}
			}


			int l2 = row[9].Split(new char[]{','}).Length;
			for (int i=0; i<3; i++) {
				if (i < l2) {
					int.TryParse(row[9].Split(new char[]{','})[i], out column9[i]);
				} else {
					this.column9[i]=0;
				}
			}


			int.TryParse(row[10], out column10);

            int l3 = row[11].Split(new char[]{','}).Length;
            for (int i = 0; i < 3; i++)
            {
                if (i < l3)
                {
                    int.TryParse(row[11].Split(new char[]{','})[i], out column11[i]);
                }
                else
                {
                    this.column11[i] = 0;
                }
            }


			int l4 = row[12].Split(new char[]{','}).Length;
			for (int i=0; i<3; i++) {
				if (i < l4) {
					int.TryParse(row[12].Split(new char[]{','})[i], out column12[i]);
				} else {
					this.column12[i]=0;
				}
			}

			int.TryParse(row[13], out column13);

			// A cell holding a JSON object or a bare number deserializes to something other than
			// JArray, and the cast then throws.
			this.column14 = (JArray)JsonConvert.DeserializeObject(row[14].ToString());

			// Columns 15 on (the items a level or grade up takes and their counts, the coin cost
			// of a level up and of a grade up, the hero level this row needs) are read when the row
			// has them.
			if (row.Length > 19) {
				// The check is on length, not content: a row of exactly 20 cells (indexes 0 to 19)
				// gets here, while a 19-cell row keeps the empty arrays and zero costs.
				this.itemIds = ToInts(row[15]);
				this.itemNums = ToInts(row[16]);
				int.TryParse(row[17], out this.levelCoin);
				int.TryParse(row[18], out this.gradeCoin);
				int.TryParse(row[19], out this.needExp);
			}

		}
	}
}
