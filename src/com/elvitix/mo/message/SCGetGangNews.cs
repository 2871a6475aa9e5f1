/*
 * Carries an optional int result code (field 1) and a repeated list of GangNewsInfo entries (field
 * 2) in protocol buffer wire format. It differs from SCGangNews by the extra code and by using
 * field 2 for the list. SetRetCode and AddNews each reset the cached size to -1. SerializedSize
 * recomputes and caches the size, and WriteTo fills that cache before writing the code and then
 * each entry in order. MergeFrom decodes into a supplied packet, and IsInitialized requires the
 * code.
 */
using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class SCGetGangNews :
      PacketDistributed {
    #region Constructors
    #endregion
    #region Fields
    public const int RetCodeFieldNumber = 1;
    /// <summary>
    /// Decides whether field 1 appears in the output; a code set to 0 is still written.
    /// </summary>
    private bool hasRetCode;
    private int retCode_;
 
    public const int NewsFieldNumber = 2;
    private Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.GangNewsInfo> News_ = new Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.GangNewsInfo>();
 
    #endregion
    #region Properties
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    /// <summary>
    /// Read-write alias of RetCode.
    /// </summary>
    public int err_code { get { return RetCode; } set { RetCode = value; } }
    public int RetCode {
      get { return retCode_; }
      set {
        SetRetCode(value);
      }
    }
    /// <summary>
    /// Resets the cache on every call, even when the code is unchanged.
    /// </summary>
    public void SetRetCode(int value) {
      hasRetCode = true;
      SerializedSizeCache = -1;
      retCode_ = value;
    }
 
    /// <summary>
    /// Alias of NewsList.
    /// </summary>
    public scg::IList<global::com.elvitix.mo.message.GangNewsInfo> news { get { return NewsList; } }
    public scg::IList<global::com.elvitix.mo.message.GangNewsInfo> NewsList {
      get {
        // Read-only view; AddNews is the only way in, which keeps the cache in step.
        return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(News_);
      }
    }
    public int NewsCount {
      get { return News_.Count; }
    }
    /// <summary>
    /// The index must lie in 0 to NewsCount - 1.
    /// </summary>
    public global::com.elvitix.mo.message.GangNewsInfo GetNews(int index) {
      return News_ [index];
    }
    #endregion
    public void AddNews(global::com.elvitix.mo.message.GangNewsInfo node) {
      News_.Add( node );
      SerializedSizeCache = -1;
    }
 
    #region Methods
    /// <summary>
    /// -1 means not computed. AddNews and SetRetCode reset it.
    /// </summary>
    int SerializedSizeCache = -1;
    public override int SerializedSize() {
      int size = SerializedSizeCache;
			if (size != -1) {
        return size;
      }

      size = 0;
      if (HasRetCode) {
        // A set code of 5 costs 2 bytes; a negative code costs 11 (tag plus 10 varint bytes).
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      // Each entry adds tag + length varint + body; an entry of 127 bytes adds 1 + 1 + 127, and
      // one of 128 bytes adds 1 + 2 + 128.
      foreach (global::com.elvitix.mo.message.GangNewsInfo _ in this.NewsList) {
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
      // Entries follow field 1 in list order.
      foreach (global::com.elvitix.mo.message.GangNewsInfo _ in this.NewsList) {
        output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) _.SerializedSize());
        _.WriteTo(output);
      }
    }
 
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed packet) {
      // The packet must be an SCGetGangNews; parsed entries are appended to any already there.
      SCGetGangNews ret = (SCGetGangNews) packet;
      global::com.elvitix.mo.message.GangNewsInfo subBuilder;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return ret;
          }
          // Tag 8: field 1 as a varint; the last value read wins.
          case 8: {
            ret.RetCode = input.ReadInt32();
            break;
          }
          // Tag 18: field 2, length-delimited; each occurrence appends one entry.
          case 18: {
            subBuilder = new global::com.elvitix.mo.message.GangNewsInfo();
            input.ReadMessage(subBuilder);
            ret.AddNews(subBuilder);
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    public override bool IsInitialized() {
      // Without a result code the message is not initialized, even with valid entries.
      if (!HasRetCode) return false;
      foreach (global::com.elvitix.mo.message.GangNewsInfo element in NewsList) {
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
