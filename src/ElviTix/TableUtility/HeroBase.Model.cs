namespace ElviTix.TableUtility {
	// The hero row's values that come from its job and its model row (HeroModel by MODEL).
	public partial class HeroBase {
		public string jobIcon => HeroStruct.TheJobIcon( (JobType)JOB );
		private HeroModel Model => TableManager.GetInstance().GetData<HeroModel>( MODEL );
		public string m_ModelName => Model != null ? Model.NAME_ : string.Empty;
		public float charSize => Model != null ? Model.PIC_SIZE : 1f;
		public int voice => Model != null ? Model.voice : 0;
	}
}
