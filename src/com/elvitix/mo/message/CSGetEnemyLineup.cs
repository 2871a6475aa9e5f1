/*
 * Holds a repeated list of string IDs as protobuf field 1, sizing, writing and reading it with the
 * Google protocol buffer coded streams. AddIds is the only method here that grows the list, and it
 * clears the cached size. SerializedSize fills that cache; WriteTo calls it first and then emits
 * one tagged string per element, in list order. MergeFrom appends every field-1 string it reads to
 * the target, so merging into a non-empty target keeps the earlier IDs.
 */
using Google.ProtocolBuffers.Collections;
using System.Collections.Generic;

namespace com.elvitix.mo.message
{
  [global::System.Serializable]
	public class CSGetEnemyLineup : PacketDistributed
	{
		public const int IDS_FIELD_NUMBER = 1;
		private PopsicleList<string> ids_ = new PopsicleList<string>();
		public IList<string> IdsList {
		  get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(ids_);  }
		}
		public string GetIds(int index) {
		  return ids_[index];
		}
		public void AddIds(string a) {
		  ids_.Add(a);
		  memoizedSerializedSize = -1;
		}
		
		 public int IdsCount {
	      get { return ids_.Count; }
	    }
		
		private int memoizedSerializedSize = -1;
		
		public override int SerializedSize() {
			int size = memoizedSerializedSize;
			if (size != -1) return size;
			
			size = 0;
			{
			  int dataSize = 0;
			  foreach (string element in IdsList) {
				dataSize += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(element);
			  }
			  size += dataSize;
			  // Each element adds one tag byte on top of its string size, since field 1 fits in a
			  // single-byte tag.
			  size += 1 * ids_.Count;
			}
			memoizedSerializedSize = size;
			return size;
		}
		
		public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream sw) {
			int size = SerializedSize();
			if (ids_.Count > 0) {
			  foreach (string element in IdsList) {
				sw.WriteString(1, element);
			  }
			}
		}
		
		public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream read, PacketDistributed target) {
		  CSGetEnemyLineup cs = (CSGetEnemyLineup) target;
		  
		  while (true) {
			uint tag = read.ReadTag();
			switch (tag) {
			  case 0x00: {  //0000
				return cs;
			  }
			  // 0x0a is field 1 with wire type 2, length-delimited (1 << 3 | 2 = 10), and each
			  // occurrence appends one more ID.
			  case 0x0a: {  //1010
			    cs.AddIds(read.ReadString());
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
