/*
 * Carries an optional int result code (field 1) and a repeated list of GBossInfo entries (field 2)
 * in protocol buffer wire format. The list is reached through InfoList and InfoCount, and is
 * filled and indexed through AddBossInfo and GetBossInfo. Each change resets the cached size to
 * -1. SerializedSize rebuilds the cache, WriteTo fills it before writing, and MergeFrom decodes
 * into a supplied packet through the same setters. IsInitialized requires the result code and
 * every entry to be initialized.
 */
using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class SCGetGraveInfo :
      PacketDistributed {
    #region Constructors
    #endregion
    #region Fields
    public const int RetCodeFieldNumber = 1;
    private bool hasRetCode;
    /// <summary>
    /// Raw result code; meaningful only when hasRetCode is true.
    /// </summary>
    private int retCode_;
 
    public const int InfoFieldNumber = 2;
    private Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.GBossInfo> Info_ = new Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.GBossInfo>();
 
    #endregion
    #region Properties
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    /// <summary>
    /// Read-only alias of RetCode; assignments must go through RetCode or SetRetCode.
    /// </summary>
    public int err_code { get { return RetCode; } }
    public int RetCode {
      get { return retCode_; }
      set {
        SetRetCode(value);
      }
    }
    /// <summary>
    /// Raises the presence flag and clears the cache on every call.
    /// </summary>
    public void SetRetCode(int value) {
      hasRetCode = true;
      SerializedSizeCache = -1;
      retCode_ = value;
    }
 
    /// <summary>
    /// Alias of InfoList.
    /// </summary>
    public scg::IList<global::com.elvitix.mo.message.GBossInfo> boss { get { return InfoList; } }
    public scg::IList<global::com.elvitix.mo.message.GBossInfo> InfoList {
      get {
        // Read-only view; additions must use AddBossInfo so the cache is reset.
        return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(Info_);
      }
    }
    public int InfoCount {
      get { return Info_.Count; }
    }
    /// <summary>
    /// The index must lie in 0 to InfoCount - 1.
    /// </summary>
    public global::com.elvitix.mo.message.GBossInfo GetBossInfo(int index) {
      return Info_ [index];
    }
    #endregion
    /// <summary>
    /// Appends in call order, and WriteTo emits entries in that same order.
    /// </summary>
    public void AddBossInfo(global::com.elvitix.mo.message.GBossInfo node) {
      Info_.Add( node );
      SerializedSizeCache = -1;
    }
 
    #region Methods
    /// <summary>
    /// -1 means not computed. Adding entries clears the cache.
    /// </summary>
    int SerializedSizeCache = -1;
    public override int SerializedSize() {
      int size = SerializedSizeCache;
			if (size != -1) {
        return size;
      }

      size = 0;
      if (HasRetCode) {
        // Example: a code of 5 costs 2 bytes here, and a code of 300 costs 3, because 300 needs
        // two varint bytes.
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      // Each entry is framed by tag 2 and a varint length; a 50-byte entry adds 1 + 1 + 50 = 52
      // bytes.
      foreach (global::com.elvitix.mo.message.GBossInfo _ in this.InfoList) {
        int SerializedObjectSize = _.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) SerializedObjectSize) + SerializedObjectSize;
      }
      SerializedSizeCache = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      // Fills the size cache before writing.
      int size = this.SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      foreach (global::com.elvitix.mo.message.GBossInfo _ in this.InfoList) {
        output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) _.SerializedSize());
        _.WriteTo(output);
      }
    }
 
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed packet) {
      // The packet must be an SCGetGraveInfo; entries are appended after any it already holds.
      SCGetGraveInfo ret = (SCGetGraveInfo) packet;
      global::com.elvitix.mo.message.GBossInfo subBuilder;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return ret;
          }
          // Tag 8: field 1 as a varint; a repeat overwrites.
          case 8: {
            ret.RetCode = input.ReadInt32();
            break;
          }
          // Tag 18: field 2, length-delimited; each occurrence adds one GBossInfo.
          case 18: {
            subBuilder = new global::com.elvitix.mo.message.GBossInfo();
            input.ReadMessage(subBuilder);
            ret.AddBossInfo(subBuilder);
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    public override bool IsInitialized() {
      // The result code is mandatory here; each entry must also pass its own check.
      if (!HasRetCode) return false;
      foreach (global::com.elvitix.mo.message.GBossInfo element in InfoList) {
        if (!element.IsInitialized()) {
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
