namespace com.elvitix.mo.message
{
  [global::System.Serializable]
	public class CSGetBRVCR : PacketDistributed
	{
		public const int TIME_FIELD_NUMBER = 1;
		private bool hasTime;
		private long time_;
		public long Time {
			get { return time_; }
			set { SetTime(value); }
		}
		
		public void SetTime(long a) {
			hasTime = true;
			memoizedSerializedSize = -1;
			time_ = a;
		}
		
		private int memoizedSerializedSize = -1;
	    public bool HasTime {
	        get { return hasTime; }
	    }
		
		public override int SerializedSize() {
			int size = memoizedSerializedSize;
			if (size != -1) return size;
			
			size = 0;
			// Time is written only when it has been set, so an unset Time and a Time of zero
			// differ on the wire.
			if (HasTime) {
			  size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt64Size(1, Time);
			}
			// The size is cached once computed, and a setter resets it, so a Time set after a size call is
			// counted.
			memoizedSerializedSize = size;
			return size;
		}
		
		public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream sw) {
			int size = SerializedSize();
			if (HasTime) {
				sw.WriteInt64(1, Time);
			}
		}
		
		public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream read, PacketDistributed target) {
			CSGetBRVCR cs = (CSGetBRVCR) target;
			
			while (true) {
			  uint tag = read.ReadTag();
			  switch (tag) {
			    // A tag of zero marks the end of input, and it is the only way out of this loop.
			    case 0x00: {  //0000
			      return cs;
			    }
			    // Tag 0x08 is field 1 with wire type 0 (varint), since 1 << 3 | 0 = 8. A tag of
			    // any other value matches no case and default skips its payload.
			    case 0x08: {  //1000
				  cs.Time = read.ReadInt64();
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
