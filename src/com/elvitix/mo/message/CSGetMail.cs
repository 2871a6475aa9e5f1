/*
 * Models a message with no fields. Its size is always zero, WriteTo puts nothing on the stream,
 * and MergeFrom consumes input until tag 0, then returns the same instance it was given with
 * nothing changed.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  
  [global::System.Serializable]
  public class CSGetMail : PacketDistributed {
    private int memoizedSerializedSize = -1;
    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      // Caching 0 lets every later call return at the early check.
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      // Only fills the size cache; no bytes reach the output.
      int size = SerializedSize();
    }
    /// <summary>
    /// Any tag other than 0 is ignored, and default skips its payload.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSGetMail builder = (CSGetMail) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0:
          {
            return builder;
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
