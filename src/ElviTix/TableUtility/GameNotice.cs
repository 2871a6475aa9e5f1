/*
 * Parses a notice row whose column 1 is a two-slot comma list and whose columns 2 to 6 are single
 * integers. Text and VideoUrl hold integers from their cells, not text.
 */
using System;
using UnityEngine;

namespace ElviTix.TableUtility {
    public class GameNotice : TableBase {
        int text;
        int cart;
        int checkBoard;
        int online;
        int videourl;
        /// <summary>
        /// Two slots filled from column 1; DailyList returns this array.
        /// </summary>
        int[] daylyList = new int[2];
        
        public GameNotice() : 
                base() {
        }
        
        public int[] DailyList {
            get {
                return this.daylyList;
            }
        }
        
        public int Text {
            get {
                return this.text;
            }
        }
        
        public int Cart {
            get {
                return this.cart;
            }
        }
        
        public int CheckBoard {
            get {
                return this.checkBoard;
            }
        }
        
        public int Online {
            get {
                return this.online;
            }
        }
        
        public int VideoUrl {
            get {
                return this.videourl;
            }
        }
        
        public override void init(string[] row) {
            base.init(row);
            int len = row[1].Split(new char[] {
                        ','}).Length;
            // A cell of "1" gives [1,0]; in "1,2,3" the third entry is dropped.
            for (int i = 0; (i < 2); i = (i + 1)) {
                if ((i < len)) {
                    int.TryParse(row[1].Split(new char[] {
                                        ','})[i], out this.daylyList[i]);
                }
                else {
                    this.daylyList[i] = 0;
                }
            }
            int.TryParse(row[2], out this.text);
            int.TryParse(row[3], out this.cart);
            int.TryParse(row[4], out this.checkBoard);
            int.TryParse(row[5], out this.online);
            int.TryParse(row[6], out this.videourl);
        }
    }
}
