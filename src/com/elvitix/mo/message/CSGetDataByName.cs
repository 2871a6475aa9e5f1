/*
 * Holds a list of name strings as repeated protobuf field 1 and converts it to and from the wire
 * format. AddDataNames appends a name and clears the cached size. SerializedSize then sums each
 * string's encoded size plus one tag byte per entry. WriteTo emits each name as its own field 1
 * entry, in insertion order. MergeFrom reads tag 10 entries back into the instance it is handed,
 * appending to whatever that instance already holds.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  
  [global::System.Serializable]
  public class CSGetDataByName : PacketDistributed {
    public const int DATANAMES_FIELD_NUMBER = 1;
    /// <summary>
    /// Keeps insertion order; duplicate names are stored as separate entries and each is written.
    /// </summary>
    private pbc::PopsicleList<string> dataNames_ = new pbc::PopsicleList<string>();
    public scg::IList<string> DataNamesList {
      get { return pbc::Lists.AsReadOnly(dataNames_); }
    }
    public int DataNamesCount {
      get { return dataNames_.Count; }
    }
    public string GetDataNames(int index) {
      return dataNames_[index];
    }
    public void AddDataNames(string value) {
      dataNames_.Add(value);
      // Clearing the cache to -1 forces the next SerializedSize call to recount, so a stale length
      // is not reused after the list grows.
      memoizedSerializedSize = -1;
    }
    
    private int memoizedSerializedSize = -1;
    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      {
        int dataSize = 0;
        foreach (string element in DataNamesList) {
          dataSize += pb::CodedOutputStream.ComputeStringSize(element);
        }
        size += dataSize;
        // Tag 10 fits in one byte, so each entry adds exactly one byte on top of its string size;
        // with two names this term adds 2.
        size += 1 * dataNames_.Count;
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      // Fills the size cache before writing; nothing else here uses the value.
      int size = SerializedSize();
      if (dataNames_.Count > 0) {
        foreach (string element in DataNamesList) {
          output.WriteString(1, element);
        }
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSGetDataByName builder = (CSGetDataByName) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0:
          {
            return builder;
          }
          case 10: {
            // Tag 10 is field 1 with the length-delimited wire type; each occurrence appends one
            // more name.
            builder.AddDataNames(input.ReadString());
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
  
}

#endregion Designer generated code
