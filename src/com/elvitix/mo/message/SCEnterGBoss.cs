/*
 * Carries a reply made of an int32 RetCode (field 1), a GWBossInfo message (field 2), a repeated
 * GBossChgInfo list (field 3), a GBossChgExtend message (field 4) and an int64 endTime (field 5),
 * and converts it to and from protocol buffer bytes. Every setter and AddChgInfo marks presence
 * and invalidates the cached size. SerializedSize and WriteTo walk the fields in number order.
 * They add scalars only when flagged, but always add both single sub-messages, each of which
 * starts as a new instance. MergeFrom decodes into a supplied instance; IsInitialized requires
 * RetCode and checks the nested messages that are present.
 */
using com;
using com.elvitix;
using com.elvitix.mo;
using com.elvitix.mo.message;
using pbc = global::Google.ProtocolBuffers.Collections;
using pb = global::Google.ProtocolBuffers;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  [global::System.Serializable]
  public class SCEnterGBoss : PacketDistributed {
    #region Constructors
    public SCEnterGBoss() { }
    #endregion
    #region Properties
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

    public bool HasBossInfo {
      get { return hasBossInfo; }
    }
    public com.elvitix.mo.message.GWBossInfo BossInfo {
      get { return bossInfo_; }
      set { SetBossInfo(value); }
    }
    public void SetBossInfo(com.elvitix.mo.message.GWBossInfo value) {
      hasBossInfo = true;
      memoizedSerializedSize = -1;
      bossInfo_ = value;
    }

    public scg::IList<com.elvitix.mo.message.GBossChgInfo> ChgInfo {
      // Returns a read-only wrapper; add entries through AddChgInfo so that the cached size is
      // cleared.
      get { return pbc::Lists.AsReadOnly(chgInfo_); }
    }
    public int ChgInfoCount {
      get { return chgInfo_.Count; }
    }
    public com.elvitix.mo.message.GBossChgInfo GetChgInfo(int index) {
      // Indexes the backing list directly; valid indexes run from 0 to ChgInfoCount - 1.
      return chgInfo_[index];
    }
    public void AddChgInfo(com.elvitix.mo.message.GBossChgInfo value) {
      chgInfo_.Add(value);
      memoizedSerializedSize = -1;
    }

    public bool HasMyInfo {
      get { return hasMyInfo; }
    }
    public com.elvitix.mo.message.GBossChgExtend myInfo {
      get { return myInfo_; }
      set { SetMyInfo(value); }
    }
    public void SetMyInfo(com.elvitix.mo.message.GBossChgExtend value) {
      hasMyInfo = true;
      memoizedSerializedSize = -1;
      myInfo_ = value;
    }

    public bool HasEndTime {
      get { return hasEndTime; }
    }
    public long endTime {
      get { return endTime_; }
      set { SetEndTime(value); }
    }
    public void SetEndTime(long value) {
      hasEndTime = true;
      memoizedSerializedSize = -1;
      endTime_ = value;
    }

    #endregion
    #region Methods
    public override int SerializedSize() {
      int serialized_size = memoizedSerializedSize;
      if (serialized_size != -1) return serialized_size;

      serialized_size = 0;
      if (hasRetCode) {
        serialized_size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      {
        // bossInfo_ is sized with no hasBossInfo check, so an unset boss info still contributes
        // its tag, its length prefix and its default body.
        int serialized_size_bossInfo = bossInfo_.SerializedSize();
        serialized_size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) serialized_size_bossInfo) + serialized_size_bossInfo;
      }
      foreach (com.elvitix.mo.message.GBossChgInfo element in ChgInfo) {
        int serialized_element_size = element.SerializedSize();
        // Each change entry is framed separately: three 8-byte entries add 3 × (1 + 1 + 8) = 30
        // bytes.
        serialized_size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) serialized_element_size) + serialized_element_size;
      }
      {
        // Treated the same way as field 2: myInfo_ is always counted.
        int serialized_size_myInfo = myInfo_.SerializedSize();
        serialized_size += pb::CodedOutputStream.ComputeTagSize(4) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) serialized_size_myInfo) + serialized_size_myInfo;
      }
      if (HasEndTime) {
        // An int64 costs a tag byte plus its varint. An endTime of 1,000,000 fits in 21 bits, so
        // it takes three varint bytes, four bytes in all.
        serialized_size += pb::CodedOutputStream.ComputeInt64Size(5, endTime);
      }
      memoizedSerializedSize = serialized_size;
      return serialized_size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int dummy = SerializedSize();
      if (hasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      // Field 2 here and field 4 below are written regardless of their presence flags, mirroring
      // SerializedSize so that the two stay consistent.
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint)bossInfo_.SerializedSize());
      bossInfo_.WriteTo(output);
      foreach (com.elvitix.mo.message.GBossChgInfo element in ChgInfo) {
        output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint)element.SerializedSize());
        element.WriteTo(output);
      }
      output.WriteTag(4, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint)myInfo_.SerializedSize());
      myInfo_.WriteTo(output);
      if (HasEndTime) {
        output.WriteInt64(5, endTime);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
      com.elvitix.mo.message.SCEnterGBoss result = (com.elvitix.mo.message.SCEnterGBoss) builder;
      while (true) {
        // Unknown tags, such as a newer server field, are skipped by default.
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
          case 18: {
            global::com.elvitix.mo.message.GWBossInfo subBuilder = new global::com.elvitix.mo.message.GWBossInfo();
            input.ReadMessage(subBuilder);
            // Assigning a decoded GWBossInfo replaces the previous one rather than merging fields
            // into it.
            result.BossInfo = subBuilder;
            break;
          }
          case 26: {
            global::com.elvitix.mo.message.GBossChgInfo subBuilder = new global::com.elvitix.mo.message.GBossChgInfo();
            input.ReadMessage(subBuilder);
            // Change entries accumulate, so decoding into an instance that already holds entries
            // extends its list.
            result.AddChgInfo(subBuilder);
            break;
          }
          case 34: {
            global::com.elvitix.mo.message.GBossChgExtend subBuilder = new global::com.elvitix.mo.message.GBossChgExtend();
            input.ReadMessage(subBuilder);
            result.myInfo = subBuilder;
            break;
          }
          case 40: {
            // Calls SetEndTime directly, which has the same effect as assigning endTime: the flag
            // is set and the cache is cleared.
            result.SetEndTime(input.ReadInt64());
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      // Without RetCode the message reports itself uninitialized, even if every nested part is
      // valid.
      if (!hasRetCode) return false;
      if (hasBossInfo) {
        if (!BossInfo.IsInitialized()) return false;
      }
      foreach (com.elvitix.mo.message.GBossChgInfo element in ChgInfo) {
        if (!element.IsInitialized()) return false;
      }
      // myInfo is validated only when it was set, although it is always serialized.
      if (hasMyInfo) {
        if (!myInfo.IsInitialized()) return false;
      }
      return true;
    }
    #endregion
    #region Fields
    public const int RETCODE_FIELD_NUMBER = 1;
    private bool hasRetCode;
    private int retCode_;
    public const int BOSSINFO_FIELD_NUMBER = 2;
    private bool hasBossInfo;
    private com.elvitix.mo.message.GWBossInfo bossInfo_ = new com.elvitix.mo.message.GWBossInfo();
    public const int CHGINFO_FIELD_NUMBER = 3;
    private pbc::PopsicleList<com.elvitix.mo.message.GBossChgInfo> chgInfo_ = new pbc::PopsicleList<com.elvitix.mo.message.GBossChgInfo>();
    public const int MYINFO_FIELD_NUMBER = 4;
    private bool hasMyInfo;
    private com.elvitix.mo.message.GBossChgExtend myInfo_ = new com.elvitix.mo.message.GBossChgExtend();
    public const int ENDTIME_FIELD_NUMBER = 5;
    private bool hasEndTime;
    private long endTime_;
    private int memoizedSerializedSize = -1;
    #endregion

  }
  
}
