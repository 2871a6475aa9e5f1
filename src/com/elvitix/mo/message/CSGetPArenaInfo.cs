/*
 * Carries one optional int32 player ID as protobuf field 1. Presence is tracked by a flag that
 * only SetPlayerID sets, and both the PlayerID setter and MergeFrom go through it. So a PlayerID
 * of 0 that was set is still sized and written, while an unset field is left out. WriteTo sizes
 * the message first and then writes the tag and value.
 */
namespace com.elvitix.mo.message
{
	[global::System.Serializable]
	public class CSGetPArenaInfo : PacketDistributed
	{
		public const int PLAYERID_FIELD_NUMBER = 1;
		private bool hasPlayerID;
		private int playerID_;
		public int PlayerID {
			get { return playerID_; }
			set { SetPlayerID(value); }
		}
		
		public void SetPlayerID(int a) {
			hasPlayerID = true;
			memoizedSerializedSize = -1;
			playerID_ = a;
		}
		
		private int memoizedSerializedSize = -1;
	    public bool HasPlayerID {
	        get { return hasPlayerID; }
	    }
		
		public override int SerializedSize() {
			int size = memoizedSerializedSize;
			if (size != -1) return size;
			
			size = 0;
			if (HasPlayerID) {
			  // The size is one tag byte plus the varint: PlayerID 150 gives 1 + 2 = 3 bytes, and
			  // any negative ID takes 1 + 10 = 11.
			  size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, PlayerID);
			}
			// SetPlayerID clears the cache, so a size taken after it counts the new value.
			memoizedSerializedSize = size;
			return size;
		}
		
		public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream sw) {
			int size = SerializedSize();
			if (HasPlayerID) {
				sw.WriteInt32(1, PlayerID);
			}
		}
		
		public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream read, PacketDistributed target) {
			CSGetPArenaInfo cs = (CSGetPArenaInfo) target;
			
			while (true) {
			  uint tag = read.ReadTag();
			  switch (tag) {
			    case 0x00: {  //0000
			      return cs;
			    }
			    case 0x08: {  //1000
				  cs.PlayerID = read.ReadInt32();
				  break;
				}
			    default: { read.SkipField(tag); break; }
			  }
			}
		}
		
		public override bool IsInitialized() {
			return true;
		}
	}
}
