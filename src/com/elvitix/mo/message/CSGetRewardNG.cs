/*
 * Wraps a RewardRecordInfo as an embedded message in field 1. record_ starts as a fresh instance,
 * and SerializedSize and WriteTo include it without checking HasRecord, so field 1 is sized and
 * emitted even before SetRecord is called. WriteTo writes the length-delimited tag, then the
 * record's size as a varint, then the record's own bytes. That requires
 * RewardRecordInfo.SerializedSize to agree with what its WriteTo emits.
 */
namespace com.elvitix.mo.message
{
  [global::System.Serializable]
	public class CSGetRewardNG : PacketDistributed
	{
		public const int RECORD_FIELD_NUMBER = 1;
		private bool hasRecord;
		private RewardRecordInfo record_ = new RewardRecordInfo();
		public RewardRecordInfo Record {
			get { return record_; }
			set { SetRecord(value); }
		}
		
		public void SetRecord(RewardRecordInfo a) {
			hasRecord = true;
			memoizedSerializedSize = -1;
			record_ = a;
		}
		
		private int memoizedSerializedSize = -1;
	    public bool HasRecord {
	        get { return hasRecord; }
	    }
		
		public override int SerializedSize() {
			int size = memoizedSerializedSize;
			if (size != -1) return size;
			
			size = 0;
			{
			  int msgSize = Record.SerializedSize();
			  // The size is tag, length prefix and body: a record of 5 bytes gives 1 + 1 + 5 = 7.
			  size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(1) + global::Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
			}
			memoizedSerializedSize = size;
			return size;
		}
		
		public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream sw) {
			int size = SerializedSize();
			sw.WriteTag(1, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
			sw.WriteRawVarint32((uint) Record.SerializedSize());
			Record.WriteTo(sw);
		}
		
		public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream read, PacketDistributed target) {
			CSGetRewardNG cs = (CSGetRewardNG) target;
			
			while (true) {
			  uint tag = read.ReadTag();
			  switch (tag) {
			    case 0x00: {  //0000
			      return cs;
			    }
				case 0x0a: {  //1010
					// A new instance replaces any held record instead of being merged into it.
					RewardRecordInfo subMessage = new RewardRecordInfo();
					
					read.ReadMessage(subMessage);
					cs.Record = subMessage;
					
				  	break;
				}
				default: { read.SkipField(tag); break; }
			  }
			}
		}
		
		public override bool IsInitialized() {
			if (HasRecord && !Record.IsInitialized()) return false;
			return true;
		}
	}
}
