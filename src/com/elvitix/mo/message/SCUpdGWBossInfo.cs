/*
 * Wraps one nested GWBossInfo as field 1 and encodes it length-delimited. It has no alias
 * property, only BossInfo and SetBossInfo, and each of these sets the presence flag and clears the
 * cached size. The field starts as an empty GWBossInfo, so SerializedSize and WriteTo count and
 * write it on every call. MergeFrom replaces it with a new decoded instance for each tag 10 and
 * returns the object it was handed.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.FieldAccess;
using System;
using pb = Google.ProtocolBuffers;
namespace com.elvitix.mo.message {
  [System.Serializable]
  public class SCUpdGWBossInfo : PacketDistributed {
    public const int BossInfoFieldNumber = 1;
    private bool hasBossInfo;
    private GWBossInfo bossInfo_ = new GWBossInfo();
    public bool HasBossInfo {
      get { return hasBossInfo; }
    }
    public GWBossInfo BossInfo {
      get { return bossInfo_; }
      set { SetBossInfo(value); }
    }
    public void SetBossInfo(GWBossInfo value) {
      hasBossInfo = true;
      memoizedSerializedSize = -1;
      bossInfo_ = value;
    }
    
    /// <summary>
    /// Memoized size. -1 forces computation on the first call and after a setter.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      // Example: a nested size of 0 still costs 2 bytes, one for the tag and one for the zero
      // length, and a size of 128 costs 1 + 2 + 128 = 131.
      int sizeBossInfo = BossInfo.SerializedSize();
      size += pb::CodedOutputStream.ComputeTagSize(1) +
          pb::CodedOutputStream.ComputeRawVarint32Size((uint) sizeBossInfo) +
          sizeBossInfo;
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
      // The prefix is taken from BossInfo itself, so it matches the nested bytes that follow.
      output.WriteRawVarint32((uint) BossInfo.SerializedSize());
      BossInfo.WriteTo(output);
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      // The second argument is the object filled and returned. A different message type throws at
      // this cast.
      SCUpdGWBossInfo resultDistributed = (SCUpdGWBossInfo)extensionRegistry;
      
      while (true) {
        uint tag = input.ReadTag();
        GWBossInfo subBuilder;
        switch (tag) {
          case 0:
            return resultDistributed;
          case 10: {
            subBuilder = new GWBossInfo();
            input.ReadMessage(subBuilder);
            resultDistributed.BossInfo = subBuilder;
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      
      // An unassigned default value is skipped here.
      if (HasBossInfo) {
        if (!BossInfo.IsInitialized()) { return false; }
      }
      return true;
    }
  }
}
