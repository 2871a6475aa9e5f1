/*
 * Defines a message with no fields: it encodes to zero bytes and, when decoded, skips every field
 * until the end of input. SerializedSize caches 0 on its first call, WriteTo writes nothing, and
 * MergeFrom returns the instance it was handed after consuming its bytes.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.FieldAccess;
using System;
using pb = Google.ProtocolBuffers;
namespace com.elvitix.mo.message {
  [System.Serializable]
  public class CSSpriteSync : PacketDistributed {
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      // With no fields the size is always 0, so after the first call the cached 0 is returned.
      size = 0;
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      // The passed object is the target and is returned as it is. A different type throws at this
      // cast.
      CSSpriteSync resultDistributed = (CSSpriteSync)extensionRegistry;
      
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0:
            return resultDistributed;
          // Any nonzero tag is ignored and its payload skipped. Only tag 0 ends the loop.
          default: {
            input.SkipField(tag);
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      return true;
    }
  }
}
