/*
 * Carries a repeated int32 list under field 1. AddInfoIDs appends a value and clears the cached
 * size. SerializedSize sums each value's varint length plus one tag byte per element, and WriteTo
 * writes each value as its own tagged field. MergeFrom appends every tag-8 value to the instance
 * passed in, so merging into an instance already in use extends its list.
 */
#pragma warning disable 1591, 0612, 3021
using pb = global::Google.ProtocolBuffers;
using muxChannel.gateway;
using com.elvitix.mo.message;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  
  [global::System.Serializable]
  public class CSGetSysInfo : PacketDistributed {

    public CSGetSysInfo() {
      infoIDs = new pbc::PopsicleList<int>();
    }
    
    public const int InfoIDsFieldNumber = 1;
    private pbc::PopsicleList<int> infoIDs;
    public scg::IList<int> InfoIDsList {
      // Returns a read-only view, so callers add values through AddInfoIDs, which also clears the
      // cached size.
      get { return pbc::Lists.AsReadOnly(infoIDs); }
    }
    public int InfoIDsCount {
      get { return infoIDs.Count; }
    }
    public int GetInfoIDs(int index) {
      return infoIDs[index];
    }
    public void AddInfoIDs(int value) {
      infoIDs.Add(value);
      memoizedSerializedSize = -1;
    }
    
    private int memoizedSerializedSize = -1;
    
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) {
			return size;
		}
        
        size = 0;
        {
          int dataSize = 0;
          foreach (int element in InfoIDsList) {
            dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
          }
          size += dataSize;
          // Elements are written unpacked, each with its own tag, and field 1 as a varint has the
          // one-byte tag 8. For example, values 5 and 300 take 1 + 2 data bytes plus 2 tag bytes,
          // 5 bytes in all.
          size += 1 * infoIDs.Count;
        }
        memoizedSerializedSize = size;
        return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (infoIDs.Count > 0) {
        foreach (int element in InfoIDsList) {
          output.WriteInt32(1, element);
        }
      }
    }
    #region MessageStreaming Methods
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSGetSysInfo result = (CSGetSysInfo) extensionRegistry;
      
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          case 8: {
            result.AddInfoIDs(input.ReadInt32());
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
      
      return result;
    }
    #endregion
    

    public override bool IsInitialized() {
        return true;
    }
    
  }
  
}

#pragma warning restore 1591, 0612, 3021
