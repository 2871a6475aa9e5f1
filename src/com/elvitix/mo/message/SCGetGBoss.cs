/*
 * Holds an int result code (field 1) and one GWBossInfo sub-message (field 2) and converts them to
 * and from protocol buffer wire format. Both setters raise their presence flag and reset the
 * cached size to -1. SerializedSize rebuilds the cache, and WriteTo fills it before writing. Field
 * 2 is always counted and written because bossInfo_ begins as an empty GWBossInfo. IsInitialized
 * requires the result code and checks the boss data only when it was set.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class SCGetGBoss :
      PacketDistributed {
    #region Constructors
    #endregion
    #region Fields
    public const int RetCodeFieldNumber = 1;
    private bool hasRetCode;
    private int retCode_;
 
    public const int BossInfoFieldNumber = 2;
    private bool hasBossInfo;
    /// <summary>
    /// Default empty instance returned by BossInfo until SetBossInfo assigns another.
    /// </summary>
    private global::com.elvitix.mo.message.GWBossInfo bossInfo_ = new global::com.elvitix.mo.message.GWBossInfo();
 
    #endregion
    #region Properties
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    public int RetCode {
      get { return retCode_; }
      set {
        SetRetCode(value);
      }
    }
    /// <summary>
    /// Every call raises the flag and clears the cache, even when the value is the same.
    /// </summary>
    public void SetRetCode(int value) {
      hasRetCode = true;
      SerializedSizeCache = -1;
      retCode_ = value;
    }
 
    public bool HasBossInfo {
      get { return hasBossInfo; }
    }
    public global::com.elvitix.mo.message.GWBossInfo BossInfo {
      get { return bossInfo_; }
      set {
        SetBossInfo(value);
      }
    }
    /// <summary>
    /// Stores the given reference as is.
    /// </summary>
    public void SetBossInfo(global::com.elvitix.mo.message.GWBossInfo value) {
      hasBossInfo = true;
      SerializedSizeCache = -1;
      bossInfo_ = value;
    }
 
    #endregion
    #region Methods
    /// <summary>
    /// -1 means not computed. The setters clear this cache.
    /// </summary>
    int SerializedSizeCache = -1;
    public override int SerializedSize() {
      int size = SerializedSizeCache;
			if (size != -1) {
        return size;
      }

      size = 0;
      if (HasRetCode) {
        // Example: a code of 5 adds 1 tag byte + 1 varint byte = 2 bytes; a negative code adds 1 +
        // 10 = 11.
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      // No presence check: an unset BossInfo still contributes its tag, a length prefix and its
      // (empty) body.
      size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) BossInfo.SerializedSize()) + BossInfo.SerializedSize();
      SerializedSizeCache = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      // Fills the size cache before writing.
      int size = this.SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      // Emitted unconditionally, in step with SerializedSize.
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) BossInfo.SerializedSize());
      BossInfo.WriteTo(output);
    }
 
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed packet) {
      // The packet must be an SCGetGBoss; fields are written into it, not into this instance.
      SCGetGBoss ret = (SCGetGBoss) packet;
      global::com.elvitix.mo.message.GWBossInfo subBuilder;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return ret;
          }
          // Tag 8: field 1 as a varint; a later occurrence overwrites.
          case 8: {
            ret.RetCode = input.ReadInt32();
            break;
          }
          // Tag 18: field 2, length-delimited. A later occurrence replaces the whole sub-message.
          case 18: {
            subBuilder = new global::com.elvitix.mo.message.GWBossInfo();
            input.ReadMessage(subBuilder);
            ret.BossInfo = subBuilder;
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    public override bool IsInitialized() {
      // No result code means not initialized, whatever the boss data holds.
      if (!HasRetCode) return false;
      if (HasBossInfo) {
        if (!BossInfo.IsInitialized()) {
          return false;
        }
      }
      return true;
    }
    #region MessageStreaming

    #endregion
    #endregion
  }
  #endregion
  
}
