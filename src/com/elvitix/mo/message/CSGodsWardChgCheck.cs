/*
 * Carries one optional int32 Enemy as protobuf field 1; SetEnemy sets its presence flag and clears
 * the cached size. SerializedSize adds the field only when it is present and caches the sum.
 * WriteTo sizes the message first and then writes tag and value. MergeFrom assigns through the
 * setter, so a value read from input is marked present and is written again.
 */
namespace com.elvitix.mo.message
{
  [global::System.Serializable]
	public class CSGodsWardChgCheck : PacketDistributed
	{
		public const int ENEMY_FIELD_NUMBER = 1;
		private bool hasEnemy;
		private int enemy_;
		public int Enemy {
			get { return enemy_; }
			set { SetEnemy(value); }
		}
		
		public void SetEnemy(int a) {
			hasEnemy = true;
			memoizedSerializedSize = -1;
			enemy_ = a;
		}
		
		private int memoizedSerializedSize = -1;
	    public bool HasEnemy {
	        get { return hasEnemy; }
	    }
		
		public override int SerializedSize() {
			int size = memoizedSerializedSize;
			if (size != -1) return size;
			
			size = 0;
			if (HasEnemy) {
			  // An Enemy of 0 that was set still costs 2 bytes: one tag byte and one varint byte.
			  size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, Enemy);
			}
			memoizedSerializedSize = size;
			return size;
		}
		
		public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream sw) {
			int size = SerializedSize();
			if (HasEnemy) {
				sw.WriteInt32(1, Enemy);
			}
		}
		
		public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream read, PacketDistributed target) {
			CSGodsWardChgCheck cs = (CSGodsWardChgCheck) target;
			
			while (true) {
			  uint tag = read.ReadTag();
			  switch (tag) {
			    case 0x00: {  //0000
			      return cs;
			    }
			    case 0x08: {  //1000
				  cs.Enemy = read.ReadInt32();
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
