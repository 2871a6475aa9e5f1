/*
 * A server-to-client sale sync packet that carries a return code, a nested SaleInfo, a flag and a
 * reward count as fields 1 to 4. Each setter records that its field is present and drops the
 * cached size. SerializedSize adds up the present scalar fields plus the nested message, and
 * WriteTo uses that cache to write the fields in number order. MergeFrom fills an existing
 * instance from the wire, and IsInitialized defers to the nested SaleInfo once it has been set.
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
  public class SCSyncSale : PacketDistributed {
    public const int RetCodeFieldNumber = 1;
    public const int SaleItemsFieldNumber = 2;
    public const int FlagFieldNumber = 3;
    private bool hasRetCode;
    private int retCode_;
    private bool hasSaleItems;
    private bool hasFlag;
    private int flag_;
    /// <summary>
    /// Starts as an empty SaleInfo rather than null, so sizing and writing can call into it before
    /// any value is assigned.
    /// </summary>
    private SaleInfo saleItems_ = new SaleInfo();
    private int memoizedSerializedSize = -1;
    
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }
    
    public bool HasSaleItems {
      get { return hasSaleItems; }
    }
    /// <summary>
    /// A second name for SaleItems; both names read and write the same field and go through
    /// SetSaleInfo.
    /// </summary>
    public SaleInfo Info { get { return SaleItems; } set { SaleItems = value; } }
    public SaleInfo SaleItems {
      get { return saleItems_; }
      set { SetSaleInfo(value); }
    }
    public void SetSaleInfo(SaleInfo value) {
      hasSaleItems = true;
      memoizedSerializedSize = -1;
      saleItems_ = value;
    }
    
    public bool HasFlag {
      get { return hasFlag; }
    }
    public int Flag {
      get { return flag_; }
      set { SetFlag(value); }
    }
    public void SetFlag(int value) {
      hasFlag = true;
      memoizedSerializedSize = -1;
      flag_ = value;
    }
    
    private bool hasSyncSaleRewardCount_;
    private int SyncSaleRewardCount_;
    /// <summary>Field 4, which the client reads and no other field of this message holds.</summary>
    public int SyncSaleRewardCount { get { return SyncSaleRewardCount_; } set { hasSyncSaleRewardCount_ = true; SyncSaleRewardCount_ = value; memoizedSerializedSize = -1; } }
    /// <summary>
    /// The result is cached after the first call. A later setter call resets it.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      // Field 2 is counted whether or not HasSaleItems is set, as tag plus length prefix plus
      // body; a 5-byte SaleInfo adds 1 + 1 + 5 = 7. Changes made inside the SaleInfo object after
      // this cache is filled are not seen here, so finish filling it before sizing this message.
      int subsize = SaleItems.SerializedSize();
      size += pb::CodedOutputStream.ComputeTagSize(2) +
          pb::CodedOutputStream.ComputeRawVarint32Size((uint) subsize) + subsize;
      if (HasFlag) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, Flag);
      }
      if (hasSyncSaleRewardCount_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, SyncSaleRewardCount_);
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      // The length prefix comes from the same SerializedSize that the size count used, so the two
      // agree as long as the SaleInfo is not changed between sizing and writing.
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint)SaleItems.SerializedSize());
      SaleItems.WriteTo(output);
      if (HasFlag) {
        output.WriteInt32(3, Flag);
      }
      if (hasSyncSaleRewardCount_) output.WriteInt32(4, SyncSaleRewardCount_);
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed other) {
      SCSyncSale result = (SCSyncSale) other;
      // Clearing the cache first means that field 4, which is assigned below without its setter,
      // cannot leave a stale size behind.
      result.memoizedSerializedSize = -1;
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
          case 8: {
            result.RetCode = input.ReadInt32();
            break;
          }
          // Tag 18 is field 2 with the length-delimited wire type. Each occurrence builds a fresh
          // SaleInfo and replaces the previous one instead of merging into it.
          case 18: {
            SaleInfo subMessage = new SaleInfo();
            input.ReadMessage(subMessage);
            result.SaleItems = subMessage;
            break;
          }
          case 24: {
            result.Flag = input.ReadInt32();
            break;
          }
          case 32: { result.hasSyncSaleRewardCount_ = true; result.SyncSaleRewardCount_ = input.ReadInt32(); break; }
        }
      }
    }
    public override bool IsInitialized() {
      if (HasSaleItems) {
        if (!SaleItems.IsInitialized()) return false;
      }
      return true;
    }
  }
  
  #endregion
}
#endregion Designer generated code
