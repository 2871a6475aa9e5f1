/*
 * Defines a message with no fields. SerializedSize caches and returns zero, WriteTo emits nothing,
 * and MergeFrom reads the whole input by skipping every tag it finds.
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
  public class CSGetRegionBelongInfo : PacketDistributed {

    public CSGetRegionBelongInfo() { }
    

    private int memoizedSerializedSize = -1;
    
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) {
			return size;
		}
        
        // Zero is stored in the cache, so later calls return at the -1 check without recomputing.
        size = 0;
        memoizedSerializedSize = size;
        return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
    }
    #region MessageStreaming Methods
    /// <summary>
    /// The second argument is the object that gets filled and returned, so it must be a
    /// CSGetRegionBelongInfo or the cast throws. ReadTag yields 0 at the end of input, which ends
    /// the loop.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSGetRegionBelongInfo result = (CSGetRegionBelongInfo) extensionRegistry;
      
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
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
