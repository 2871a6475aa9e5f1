/*
 * Holds a repeated list of int32 values as protobuf field 1, written unpacked with one tag per
 * element. The AddTypes overloads are the only way to add values, and they clear the cached size.
 * The uint overload casts to int, so values above int.MaxValue wrap to negatives. MergeFrom
 * appends every value it reads to the target's list.
 */
using Google.ProtocolBuffers.Collections;
using System.Collections.Generic;

namespace com.elvitix.mo.message
{
  [global::System.Serializable]
	public class CSGetRewardRecord : PacketDistributed
	{
		public const int TYPES_FIELD_NUMBER = 1;
		private PopsicleList<int> types_ = new PopsicleList<int>();
		public IList<int> TypesList {
		  get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(types_);  }
		}
		public int GetTypes(int index) {
		  return types_[index];
		}
		public void AddTypes(int a) {
		  types_.Add(a);
		  memoizedSerializedSize = -1;
		}
		public void AddTypes(uint a) {
		  AddTypes((int)a);
		}
		
		 public int TypesCount {
	      get { return types_.Count; }
	    }
		
		private int memoizedSerializedSize = -1;
		
		public override int SerializedSize() {
			int size = memoizedSerializedSize;
			if (size != -1) return size;
			
			size = 0;
			{
			  int dataSize = 0;
			  foreach (int element in TypesList) {
				dataSize += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32SizeNoTag(element);
			  }
			  size += dataSize;
			  // Each element costs one tag byte on top of its varint: [5, 300] gives 1 + 2 + 2 = 5
			  // bytes, and a negative value takes 10 varint bytes.
			  size += 1 * types_.Count;
			}
			memoizedSerializedSize = size;
			return size;
		}
		
		public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream sw) {
			int size = SerializedSize();
			if (types_.Count > 0) {
			  foreach (int element in TypesList) {
				sw.WriteInt32(1, element);
			  }
			}
		}
		
		public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream read, PacketDistributed target) {
		  CSGetRewardRecord cs = (CSGetRewardRecord) target;
		  
		  while (true) {
			uint tag = read.ReadTag();
			switch (tag) {
			  case 0x00: {  //0000
				return cs;
			  }
			  // Only the unpacked form is read here; a packed field 1 arrives as tag 0x0a and
			  // falls to the default case, which skips it.
			  case 0x08: {  //1000
			    cs.AddTypes(read.ReadInt32());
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
