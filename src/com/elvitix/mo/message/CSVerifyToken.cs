/*
 * Carries an optional token string as field 1 and an optional int32 connect type as field 2, each
 * sized and written only when its presence flag is set. Setters set the flag and clear the cached
 * size, and MergeFrom parses into the instance passed in through those same setters.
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
  public class CSVerifyToken : PacketDistributed {

    public CSVerifyToken() { }
    
    public const int TokenFieldNumber = 1;
    private bool hasToken;
    private string token_ = string.Empty;
    public bool HasToken {
      get { return hasToken; }
    }
    public string Token {
      get { return token_; }
      set { SetToken(value); }
    }
    public void SetToken(string value) {
      hasToken = true;
      memoizedSerializedSize = -1;
      token_ = value;
    }
    
    public const int ConnectTypeFieldNumber = 2;
    private bool hasConnectType;
    private int connectType_;
    public bool HasConnectType {
      get { return hasConnectType; }
    }
    public int ConnectType {
      get { return connectType_; }
      set { SetConnectType(value); }
    }
    public void SetConnectType(int value) {
      hasConnectType = true;
      memoizedSerializedSize = -1;
      connectType_ = value;
    }
    
    /// <summary>
    /// Cached size with -1 meaning not computed; it is reset when Token or ConnectType changes.
    /// </summary>
    private int memoizedSerializedSize = -1;
    
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) {
			return size;
		}
        
        size = 0;
        // A string costs a tag byte, a varint of its UTF-8 byte length, and the bytes themselves,
        // so "abc" gives 1 + 1 + 3 = 5.
        if (HasToken) {
          size += pb::CodedOutputStream.ComputeStringSize(1, Token);
        }
        if (HasConnectType) {
          size += pb::CodedOutputStream.ComputeInt32Size(2, ConnectType);
        }
        memoizedSerializedSize = size;
        return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasToken) {
        output.WriteString(1, Token);
      }
      if (HasConnectType) {
        output.WriteInt32(2, ConnectType);
      }
    }
    #region MessageStreaming Methods
    /// <summary>
    /// The argument must be a CSVerifyToken. Values found in the input overwrite earlier ones, and
    /// unknown tags are skipped together with their payload.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSVerifyToken result = (CSVerifyToken) extensionRegistry;
      
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Tag 10 is field 1 with length-delimited wire type (1 × 8 + 2), and tag 16 is field 2
          // as a varint (2 × 8 + 0).
          case 10: {
            result.Token = input.ReadString();
            break;
          }
          case 16: {
            result.ConnectType = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
      
      return result;
    }
    #endregion
    

    /// <summary>
    /// No field is required, so any instance counts as initialized.
    /// </summary>
    public override bool IsInitialized() {
        return true;
    }
    
  }
  
}

#pragma warning restore 1591, 0612, 3021
