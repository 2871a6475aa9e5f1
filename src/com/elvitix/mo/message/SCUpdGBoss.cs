/*
 * Wraps one nested GBossInfo message as field 1, written length-delimited and always present on
 * the wire because the field starts as an empty GBossInfo. Assigning through BossInfo or
 * SetBossInfo marks it present and clears the cached size, while updated_gang_boss is a read-only
 * alias. MergeFrom replaces the nested value with a freshly decoded one each time tag 10 appears,
 * and IsInitialized checks the nested message only when one was assigned.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.FieldAccess;
using System;
using pb = Google.ProtocolBuffers;
namespace com.elvitix.mo.message {
  [System.Serializable]
  public class SCUpdGBoss : PacketDistributed {
    public const int BossInfoFieldNumber = 1;
    private bool hasBossInfo;
    private GBossInfo bossInfo_ = new GBossInfo();
    public bool HasBossInfo {
      get { return hasBossInfo; }
    }
    /// <summary>
    /// This alias has only a getter, so it cannot mark the field present.
    /// </summary>
    public GBossInfo updated_gang_boss { get { return BossInfo; } }
    public GBossInfo BossInfo {
      get { return bossInfo_; }
      set { SetBossInfo(value); }
    }
    public void SetBossInfo(GBossInfo value) {
      hasBossInfo = true;
      memoizedSerializedSize = -1;
      bossInfo_ = value;
    }
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      // Example: a nested size of 12 adds 1 tag byte and 1 length byte, giving 14.
      int sizeBossInfo = BossInfo.SerializedSize();
      size += pb::CodedOutputStream.ComputeTagSize(1) +
          pb::CodedOutputStream.ComputeRawVarint32Size((uint) sizeBossInfo) +
          sizeBossInfo;
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      // Written even when HasBossInfo is false, using the default instance.
      output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) BossInfo.SerializedSize());
      BossInfo.WriteTo(output);
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCUpdGBoss resultDistributed = (SCUpdGBoss)extensionRegistry;
      
      while (true) {
        uint tag = input.ReadTag();
        GBossInfo subBuilder;
        switch (tag) {
          case 0:
            return resultDistributed;
          case 10: {
            // Tag 10 is field 1, length-delimited. The new object holds only what this occurrence
            // carries.
            subBuilder = new GBossInfo();
            input.ReadMessage(subBuilder);
            resultDistributed.BossInfo = subBuilder;
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      
      if (HasBossInfo) {
        if (!BossInfo.IsInitialized()) { return false; }
      }
      return true;
    }
  }
}
