/*
 * Wraps one nested BeastInfo message as field 1 and encodes it length-delimited: tag, byte length,
 * then the nested bytes. The field starts as a fresh BeastInfo, so SerializedSize and WriteTo
 * always include it even if no setter ran, while HasBeastInfo reports only whether a value was
 * assigned. MergeFrom decodes each field 1 into a new BeastInfo and assigns it, and IsInitialized
 * checks the nested message only when one was assigned.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.FieldAccess;
using System;
using pb = Google.ProtocolBuffers;
namespace com.elvitix.mo.message {
  [System.Serializable]
  public class SCUpdBeast : PacketDistributed {
    public const int BeastInfoFieldNumber = 1;
    private bool hasBeastInfo;
    private BeastInfo beastInfo_ = new BeastInfo();
    public bool HasBeastInfo {
      get { return hasBeastInfo; }
    }
    /// <summary>
    /// Alias of BeastInfo; both go through SetBeastInfo.
    /// </summary>
    public BeastInfo beast { get { return BeastInfo; } set { BeastInfo = value; } }
    public BeastInfo BeastInfo {
      get { return beastInfo_; }
      set { SetBeastInfo(value); }
    }
    public void SetBeastInfo(BeastInfo value) {
      hasBeastInfo = true;
      memoizedSerializedSize = -1;
      beastInfo_ = value;
    }
    
    /// <summary>
    /// -1 means not yet computed. Any other value is returned as is; setters reset it to -1.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      // Counted whether or not HasBeastInfo is set. Example: a nested size of 5 gives 1 tag byte +
      // 1 length byte + 5 = 7, and a nested size of 200 needs a 2-byte length, so 203.
      int sizeBeastInfo = BeastInfo.SerializedSize();
      size += pb::CodedOutputStream.ComputeTagSize(1) +
          pb::CodedOutputStream.ComputeRawVarint32Size((uint) sizeBeastInfo) +
          sizeBeastInfo;
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
      // The length prefix must equal the bytes BeastInfo.WriteTo then emits, or a reader would
      // misplace the next tag.
      output.WriteRawVarint32((uint) BeastInfo.SerializedSize());
      BeastInfo.WriteTo(output);
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCUpdBeast resultDistributed = (SCUpdBeast)extensionRegistry;
      
      while (true) {
        uint tag = input.ReadTag();
        BeastInfo subBuilder;
        switch (tag) {
          case 0:
            return resultDistributed;
          // 10 = (field 1 << 3) | wire type 2 (length-delimited). Any other tag matches no case
          // and is skipped by default.
          case 10: {
            // Each occurrence gets a new instance, so a repeated field 1 replaces the earlier
            // nested value rather than merging into it.
            subBuilder = new BeastInfo();
            input.ReadMessage(subBuilder);
            resultDistributed.BeastInfo = subBuilder;
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      
      // When nothing was assigned, the default BeastInfo is not checked, even though WriteTo still
      // writes it.
      if (HasBeastInfo) {
        if (!BeastInfo.IsInitialized()) { return false; }
      }
      return true;
    }
  }
}
