/*
 * Holds one drop row read from a JSON object, not string cells: init reads the "dorpItem_id" and
 * "inbox_id" values as text and parses each as an int.
 */
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace ElviTix.TableUtility {
    public class DropItemLevelcc : TableBase  {
        private int dropItemId;
		public int DropItemId { get { return this.dropItemId; } }

        private int inboxId;
		public int InboxId { get { return this.inboxId; } }


        public DropItemLevelcc() { }


		override public void init(JObject json) {
			base.init(json);

			int.TryParse(json["dorpItem_id"].ToString(), out dropItemId);
			int.TryParse(json["inbox_id"].ToString(), out inboxId);

		}
	}
}
