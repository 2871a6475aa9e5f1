/*
 * Represents a request with no fields. It encodes to zero bytes, and decoding skips every tag
 * until the stream ends.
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
  public class CSGetNotice: PacketDistributed {

    public CSGetNotice() {
    }
    private int memoizedSerializedSize = -1;

    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        // Caching 0 lets every later call return at the check above without recomputing.
        memoizedSerializedSize = size;
        return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      // No field writes follow, so the encoded body is empty.
      int size = SerializedSize();
    }
    /// <summary>
    /// Returns at tag 0; other tags are ignored and their payload skipped.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
		// The caller must pass a CSGetNotice, which comes back untouched.
		CSGetNotice thisMessage = (CSGetNotice) extensionRegistry;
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
