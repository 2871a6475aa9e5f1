namespace ElviTix.Packet
{
	/// <summary>
	/// Copy drop rows of a copy's configuration.
	/// </summary>
	public static class ProtoGameData
	{
		public class stCopyItems
		{
			public int ItemType;
			public int DropCount;
		}
	}
}
