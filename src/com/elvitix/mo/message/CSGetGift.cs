/*
 * Represents a request message with no fields. It always encodes to zero bytes, and decoding only
 * consumes and discards whatever tags the stream holds.
 */
using System;

using pb = global::Google.ProtocolBuffers;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using com.elvitix.mo;

namespace com.elvitix.mo.message{
  #region Messages
  [global::System.Serializable]
  public class CSGetGift: PacketDistributed {

    public CSGetGift() {
    }
    private int memoizedSerializedSize = -1;

    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        // With no fields the size is 0; caching it lets later calls return at the first check.
        memoizedSerializedSize = size;
        return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      // No bytes are written, so a CSGetGift on the wire is just an empty body.
      int size = SerializedSize();
    }
    /// <summary>
    /// Reads tags until 0; any other tag is ignored and its payload skipped.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
		// The cast means the caller must pass a CSGetGift, which is returned unchanged once tag 0
		// is read.
		CSGetGift thisMessage = (CSGetGift) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return thisMessage;
          }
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
  #endregion
  
}
