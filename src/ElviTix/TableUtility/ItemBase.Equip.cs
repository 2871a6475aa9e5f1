namespace ElviTix.TableUtility {
	// The equipment item's values that come from its affix row (AffixModel by the item's id).
	public partial class ItemBase {
		// The body part the equipment is worn on (the affix row's second job entry), 0 for other items.
		public int equipPart {
			get {
				AffixModel affix = TableManager.GetInstance().GetData<AffixModel>( DropID );
				return affix != null ? affix.job[1] : 0;
			}
		}
	}
}
