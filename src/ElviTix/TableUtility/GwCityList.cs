/*
 * Parses a city row: a name text, two integers, and five more integer columns read under
 * caller-facing names. Name and cityName both read the name field, which is public and so can also
 * be written directly after init.
 */
using System;
using UnityEngine;

namespace ElviTix.TableUtility {
    public class GwCityList : TableBase {
        /// <summary>
        /// Public and writable; an assignment here changes what Name and cityName return.
        /// </summary>
        public string name;
        int pot;
        int hide;
        
        public GwCityList() : 
                base() {
        }
        
        public string Name {
            get {
                return this.name;
            }
        }
        
        public int Pot {
            get {
                return this.pot;
            }
        }
        
        public int Hide {
            get {
                return this.hide;
            }
        }
        
        public override void init(string[] row) {
            base.init(row);
            this.name = row[1];
            this.name = this.name.Replace("\\n", "\n");
            int.TryParse(row[2], out this.pot);
            int.TryParse(row[3], out this.hide);

            // Columns 4 on, read under the names callers use.
            int.TryParse(row[4], out this._state);
            int.TryParse(row[5], out this._island_id);
            int.TryParse(row[6], out this._cityid);
            int.TryParse(row[7], out this._mapId);
            // Reads up to index 8, so the row needs at least 9 cells; blank cells leave 0.
            int.TryParse(row[8], out this._city_group);
        }

        // Columns and values under the names callers use.
        private int _state;
        public int state { get { return this._state; } }
        private int _island_id;
        public int island_id { get { return this._island_id; } }
        private int _cityid;
        public int cityid { get { return this._cityid; } }
        private int _mapId;
        public int mapId { get { return this._mapId; } }
        private int _city_group;
        public int city_group { get { return this._city_group; } }
        public string cityName { get { return Name; } }
    }
}
