/*
 * A fieldless request packet, so SerializedSize caches and returns 0, WriteTo writes no bytes, and
 * MergeFrom only drains the input.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  #region Messages
  [global::System.SerializableAttribute()]
  public class CSGetFeteInfo : PacketDistributed {
    private int memoizedSerializedSize = -1;
    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
    }
    
    /// <summary>
    /// Reads until ReadTag returns 0 at the end of input and skips each field it meets, so any data
    /// sent in this packet is dropped rather than stored. The returned object is the other argument
    /// itself.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed other) {
      CSGetFeteInfo result = (CSGetFeteInfo) other;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
        }
      }
    }
    /// <summary>
    /// A message without fields has nothing that could be missing, so it is always valid.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }
  
  #endregion
}
#endregion Designer generated code
