/*
 * A reply message with an int32 result code (field 1), an int32 id (field 2), a nested RewardMsg
 * (field 3) and a flag stored as int32 (field 4). Fields 1, 2 and 4 are sized and written only
 * when their flags are set. The nested message is framed and written on every call, as a tag, a
 * length varint and its own bytes. MergeFrom fills the instance passed in and replaces Product
 * with a freshly parsed RewardMsg whenever tag 26 appears.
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
  public class SCGetSpriteProduct : PacketDistributed {

    public SCGetSpriteProduct() { }
    
    public const int RetCodeFieldNumber = 1;
    private bool hasRetCode;
    private int retCode_;
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    public int result { get { return RetCode; } set { RetCode = value; } }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }
    
    public const int SpriteIdFieldNumber = 2;
    private bool hasSpriteId;
    private int spriteId_;
    public bool HasSpriteId {
      get { return hasSpriteId; }
    }
    public int spriteID { get { return SpriteId; } set { SpriteId = value; } }
    public int SpriteId {
      get { return spriteId_; }
      set { SetSpriteId(value); }
    }
    public void SetSpriteId(int value) {
      hasSpriteId = true;
      memoizedSerializedSize = -1;
      spriteId_ = value;
    }
    
    public const int ProductFieldNumber = 3;
    private bool hasProduct;
    /// <summary>
    /// Starts as an empty RewardMsg, so SerializedSize and WriteTo can call into it without a null
    /// check. Replacing it through SetProduct marks it present.
    /// </summary>
    private RewardMsg product_ = new RewardMsg();
    public bool HasProduct {
      get { return hasProduct; }
    }
    public RewardMsg rewards { get { return Product; } set { Product = value; } }
    public RewardMsg Product {
      get { return product_; }
      set { SetProduct(value); }
    }
    public void SetProduct(RewardMsg value) {
      hasProduct = true;
      memoizedSerializedSize = -1;
      product_ = value;
    }
    
    /// <summary>
    /// Cached size; -1 means not yet computed. Each setter clears it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    
    private bool hasIsProduceMoney_;
    /// <summary>
    /// The property stores 1 or 0, while a parsed value is kept exactly as received, and the getter
    /// treats any nonzero value as true.
    /// </summary>
    private int isProduceMoney_;
    /// <summary>Field 4, which the client reads and no other field of this message holds.</summary>
    public bool isProduceMoney { get { return isProduceMoney_ != 0; } set { hasIsProduceMoney_ = true; isProduceMoney_ = (value ? 1 : 0); memoizedSerializedSize = -1; } }
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) {
			return size;
		}
        
        size = 0;
        if (HasRetCode) {
          size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
        }
        if (HasSpriteId) {
          size += pb::CodedOutputStream.ComputeInt32Size(2, SpriteId);
        }
        {
          // The sub-message is counted whether or not HasProduct is set. Tag 3 costs 1 byte, then
          // comes a varint of the length, then the body, so a 10-byte RewardMsg adds 12.
          int msgSize = Product.SerializedSize();
          size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
        }
        if (hasIsProduceMoney_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, isProduceMoney_);
        memoizedSerializedSize = size;
        return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      if (HasSpriteId) {
        output.WriteInt32(2, SpriteId);
      }
      // Written on every call to match SerializedSize. The length prefix must equal the number of
      // bytes Product.WriteTo emits, so that a reader finds field 4 right after it.
      output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) Product.SerializedSize());
      Product.WriteTo(output);
      if (hasIsProduceMoney_) output.WriteInt32(4, isProduceMoney_);
    }
    #region MessageStreaming Methods
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCGetSpriteProduct result = (SCGetSpriteProduct) extensionRegistry;
      result.memoizedSerializedSize = -1;
      
      uint tag;
      // ReadTag returns 0 at end of input. Tags not listed are ignored, and
      // default skips an unknown field's payload.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          case 8: {
            result.RetCode = input.ReadInt32();
            break;
          }
          case 16: {
            result.SpriteId = input.ReadInt32();
            break;
          }
          // Each tag-26 occurrence builds a new RewardMsg and replaces Product, so when field 3
          // repeats, only the last one is kept.
          case 26: {
            RewardMsg subBuilder = new RewardMsg();
            input.ReadMessage(subBuilder);
            result.Product = subBuilder;
            break;
          }
          // Tag 32 is field 4 as a varint (4 × 8). This case sets the flag and value directly and
          // relies on the cache reset at the top of the method.
          case 32: { result.hasIsProduceMoney_ = true; result.isProduceMoney_ = input.ReadInt32(); break; }
          default: { input.SkipField(tag); break; }
        }
      }
      
      return result;
    }
    #endregion

    /// <summary>
    /// Only a Product marked present is checked, so the default empty RewardMsg does not affect the
    /// result.
    /// </summary>
    public override bool IsInitialized() {
        if (HasProduct) {
          if (!Product.IsInitialized()) return false;
        }
        return true;
    }
    
  }
  
}

#pragma warning restore 1591, 0612, 3021
