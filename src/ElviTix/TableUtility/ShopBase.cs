/*
 * Fills a shop row from the table cells: base.init handles the shared row part first, then cells 1
 * to 4 become the sale script text, the refresh time, the channel name and the channel level. Text
 * cells turn each backslash-n pair into a real line break.
 */
using System;

namespace ElviTix.TableUtility {
	public class ShopBase : TableBase {
		private string saleScriptid;
		private int refreshTime;
		private string channelName;
		private int channelLV;

		public ShopBase() {
		}
		public string SaleScriptid {
			get {
				return saleScriptid;
			}
		}
		public int RefreshTime {
			get {
				return refreshTime;
			}
		}
		public string ChannelName {
			get {
				return channelName;
			}
		}
		public int ChannelLV {
			get {
				return channelLV;
			}
		}
		// The shop's name text under the names callers use.
		public string name { get { return channelName; } }
		public string shop { get { return channelName; } }
		public override void init(string[] param) {
			base.init(param);

			this.saleScriptid = param[1];
			this.saleScriptid = this.saleScriptid.Replace("\\n", "\n");

			// A cell that is empty or not an integer leaves 0 here.
			int.TryParse(param[2], out this.refreshTime);

			this.channelName = param[3];
			this.channelName = this.channelName.Replace("\\n", "\n");

			int.TryParse(param[4], out this.channelLV);
		}
	}
}
