namespace com.elvitix.mo.message
{
	/// <summary>
	/// The rest of ChgInfo that names ActorData, kept apart so the message compiles on its own.
	/// </summary>
	public partial class ChgInfo
	{
		/// <summary>The player's hero as a fighter, for the arena summary; no field of this message holds it.</summary>
		public ActorData actorData;
	}
}
