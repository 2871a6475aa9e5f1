namespace ElviTix.TableUtility
{
	/// <summary>
	/// The Monster row's picture, read through its model row (TableManager).
	/// </summary>
	public partial class Monster
	{
		// The monster's head picture: its model's head icon.
		public string photo { get { HeroModel model = TableManager.GetInstance().GetData<HeroModel>(modelId); return model != null ? model.headIcon : string.Empty; } }
	}
}
