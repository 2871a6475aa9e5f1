namespace ElviTix.TableUtility {
	public partial class HeroModel {
		// The hero's select voice: the sound the Skillsound table gives this model.
		public int voice {
			get {
				Skillsound row = TableManager.GetInstance().GetData<Skillsound>( DropID );
				return row != null ? row.MusicId : 0;
			}
		}
	}
}
