/*
 * Holds up to three optional int32 fields, numbered 1 to 3, each with a presence flag that decides
 * whether it is sized and written. Setters, including the lowercase aliases, set the flag and
 * clear the cached size. SerializedSize and WriteTo check the same flags in field order, so the
 * computed size matches the bytes written. MergeFrom fills the instance passed in and overwrites a
 * field each time its tag appears.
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
  public class CSGetToken : PacketDistributed {

    public CSGetToken() { }
    
    public const int ServerTypeFieldNumber = 1;
    private bool hasServerType;
    private int serverType_;
    public bool HasServerType {
      get { return hasServerType; }
    }
    /// <summary>
    /// This alias goes through SetServerType, so assigning it also marks field 1 present.
    /// </summary>
    public int serverType { get { return ServerType; } set { ServerType = value; } }
    public int ServerType {
      get { return serverType_; }
      set { SetServerType(value); }
    }
    public void SetServerType(int value) {
      hasServerType = true;
      memoizedSerializedSize = -1;
      serverType_ = value;
    }
    
    public const int ReconnectFieldNumber = 2;
    private bool hasReconnect;
    private int reconnect_;
    public bool HasReconnect {
      get { return hasReconnect; }
    }
    public int isReconnect { get { return Reconnect; } set { Reconnect = value; } }
    public int Reconnect {
      get { return reconnect_; }
      set { SetReconnect(value); }
    }
    public void SetReconnect(int value) {
      hasReconnect = true;
      memoizedSerializedSize = -1;
      reconnect_ = value;
    }
    
    /// <summary>
    /// Cached on first call; each setter resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    
    private bool hasReason_;
    private int reason_;
    /// <summary>Field 3, which the client reads and no other field of this message holds.</summary>
    public int reason { get { return reason_; } set { hasReason_ = true; reason_ = value; memoizedSerializedSize = -1; } }
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) {
			return size;
		}
        
        size = 0;
        // Each present field costs a one-byte tag plus the varint of its value, so ServerType 5
        // gives 2 bytes. A negative value is sign-extended to ten varint bytes, which gives 11.
        if (HasServerType) {
          size += pb::CodedOutputStream.ComputeInt32Size(1, ServerType);
        }
        if (HasReconnect) {
          size += pb::CodedOutputStream.ComputeInt32Size(2, Reconnect);
        }
        if (hasReason_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, reason_);
        memoizedSerializedSize = size;
        return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasServerType) {
        output.WriteInt32(1, ServerType);
      }
      if (HasReconnect) {
        output.WriteInt32(2, Reconnect);
      }
      if (hasReason_) output.WriteInt32(3, reason_);
    }
    #region MessageStreaming Methods
    /// <summary>
    /// The second argument must be a CSGetToken, and it is filled and returned. A field absent from
    /// the input keeps its earlier value and flag.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSGetToken result = (CSGetToken) extensionRegistry;
      // The cache is cleared first because case 24 writes reason_ directly and skips the setter
      // that would otherwise clear it.
      result.memoizedSerializedSize = -1;
      
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          case 8: {
            result.ServerType = input.ReadInt32();
            break;
          }
          case 16: {
            result.Reconnect = input.ReadInt32();
            break;
          }
          // Tag 24 is field 3 with varint wire type (3 × 8 + 0). The value is stored as read.
          case 24: { result.hasReason_ = true; result.reason_ = input.ReadInt32(); break; }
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
