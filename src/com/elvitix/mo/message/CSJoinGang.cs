/*
 * Carries two independent repeated fields: a list of ints as field 1 and a list of strings as
 * field 2. The Add methods append and clear the cached size, and the lists are exposed read-only
 * and by index. Nothing ties an ID at one index to a name at the same index. SerializedSize and
 * WriteTo emit every int and then every string, each with its own one-byte tag, and MergeFrom
 * appends values in wire order. With both lists empty the message is zero bytes and still valid.
 */
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class CSJoinGang : PacketDistributed {
    
    public const int GangIDFieldNumber = 1;
    public const int GangNameFieldNumber = 2;
    private pbc::PopsicleList<int> gangID_ = new pbc::PopsicleList<int>();
    private pbc::PopsicleList<string> gangName_ = new pbc::PopsicleList<string>();
    private int memoizedSerializedSize = -1;
    
    public CSJoinGang() {
      }
    
    public scg::IList<int> GangIDList {
      get { return pbc::Lists.AsReadOnly(gangID_); }
    }
    /// <summary>
    /// Count reports only the length of the ID list, not the name list.
    /// </summary>
    public int Count { get { return GangIDCount; } }
    public int GangIDCount {
      get { return gangID_.Count; }
    }
    public int GetGangID(int index) {
      return gangID_[index];
    }
    /// <summary>
    /// Duplicates are kept, since values are appended without any check.
    /// </summary>
    public void AddGangID(int value) {
      gangID_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    public scg::IList<string> GangNameList {
      get { return pbc::Lists.AsReadOnly(gangName_); }
    }
    public int GangNameCount {
      get { return gangName_.Count; }
    }
    public string GetGangName(int index) {
      return gangName_[index];
    }
    public void AddGangName(string value) {
      gangName_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      {
        int dataSize = 0;
        foreach (int element in GangIDList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        // Each element is written unpacked with its own tag, and the tags for fields 1 and 2 fit
        // in one byte, hence 1 per element. Example: IDs 5 and 300 give (1+2) data bytes + 2 tag
        // bytes = 5.
        size += 1 * gangID_.Count;
      }
      {
        int dataSize = 0;
        foreach (string element in GangNameList) {
          // dataSize collects the names' payloads without tags, and the tags are then added at one
          // byte per name.
          dataSize += pb::CodedOutputStream.ComputeStringSize(element);
        }
        size += dataSize;
        size += 1 * gangName_.Count;
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      // All ints are written before all strings, whatever order they were added in relative to
      // each other.
      if (gangID_.Count > 0) {
        foreach (int element in GangIDList) {
          output.WriteInt32(1, element);
        }
      }
      if (gangName_.Count > 0) {
        foreach (string element in GangNameList) {
          output.WriteString(2, element);
        }
      }
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed msg) {
      CSJoinGang result = (CSJoinGang) msg;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          // Tag 8 (field 1, varint) appends one ID. A packed encoding of field 1 would arrive as
          // tag 10 and fall to the skip branch.
          case 8: {
            result.AddGangID(input.ReadInt32());
            break;
          }
          // Tag 18 (field 2, length-delimited) appends one name.
          case 18: {
            result.AddGangName(input.ReadString());
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    public override bool IsInitialized() {
      return true;
    }
  }
  #endregion
}
