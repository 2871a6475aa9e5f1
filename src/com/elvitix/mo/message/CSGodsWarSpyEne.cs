/*
 * Carries one optional int32 EnemyID as protobuf field 1. Its setter goes through SetEnemy, which
 * marks the field present and clears the cached size. SerializedSize counts the field and WriteTo
 * writes it only when that flag is set, so an unset ID produces an empty message of 0 bytes.
 * MergeFrom reads tag 0x08 into the target and returns the target when ReadTag yields 0.
 */
namespace com.elvitix.mo.message
{
	[global::System.Serializable]
	public class CSGodsWarSpyEne : PacketDistributed
	{
		public const int ENEMYID_FIELD_NUMBER = 1;
		private bool hasEnemyID;
		private int enemyID_;
		public int EnemyID {
			get { return enemyID_; }
			set { SetEnemy(value); }
		}
		
		public void SetEnemy(int a) {
			hasEnemyID = true;
			memoizedSerializedSize = -1;
			enemyID_ = a;
		}
		
		private int memoizedSerializedSize = -1;
	    public bool HasEnemyID {
	        get { return hasEnemyID; }
	    }
		
		public override int SerializedSize() {
			int size = memoizedSerializedSize;
			if (size != -1) return size;
			
			size = 0;
			if (HasEnemyID) {
			  // An EnemyID of 1 gives 1 tag byte + 1 varint byte = 2.
			  size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, EnemyID);
			}
			memoizedSerializedSize = size;
			return size;
		}
		
		public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream sw) {
			int size = SerializedSize();
			if (HasEnemyID) {
				sw.WriteInt32(1, EnemyID);
			}
		}
		
		public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream read, PacketDistributed target) {
			CSGodsWarSpyEne cs = (CSGodsWarSpyEne) target;
			
			while (true) {
			  uint tag = read.ReadTag();
			  switch (tag) {
			    case 0x00: {  //0000
			      return cs;
			    }
			    case 0x08: {  //1000
				  cs.EnemyID = read.ReadInt32();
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
