/*
 * Carries an optional int result code (field 1) and a repeated list of RaiseRecordInfo entries
 * (field 2) in protocol buffer wire format. SetRetCode and AddRecords are the only mutators, and
 * each resets the cached size to -1. SerializedSize sums the code, when present, and each tagged,
 * length-prefixed record, then stores the total. WriteTo fills the cache and writes the code and
 * then the records in insertion order. MergeFrom decodes into a supplied packet through the same
 * mutators, and IsInitialized requires the code.
 */
using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class SCGetRaiseRecords :
      PacketDistributed {
    #region Constructors
    #endregion
    #region Fields
    public const int RetCodeFieldNumber = 1;
    /// <summary>
    /// Governs whether field 1 is serialized; a code explicitly set to 0 is still written.
    /// </summary>
    private bool hasRetCode;
    private int retCode_;
 
    public const int RecordsFieldNumber = 2;
    private Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.RaiseRecordInfo> Records_ = new Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.RaiseRecordInfo>();
 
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
    /// Resets the cache on every call, so a repeated assignment forces a recount.
    /// </summary>
    public void SetRetCode(int value) {
      hasRetCode = true;
      SerializedSizeCache = -1;
      retCode_ = value;
    }
 
    /// <summary>
    /// Alias of RecordsList.
    /// </summary>
    public scg::IList<global::com.elvitix.mo.message.RaiseRecordInfo> records { get { return RecordsList; } }
    public scg::IList<global::com.elvitix.mo.message.RaiseRecordInfo> RecordsList {
      get {
        // Read-only view; records must be added through AddRecords so the cache stays current.
        return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(Records_);
      }
    }
    public int RecordsCount {
      get { return Records_.Count; }
    }
    /// <summary>
    /// The index must lie in 0 to RecordsCount - 1.
    /// </summary>
    public global::com.elvitix.mo.message.RaiseRecordInfo GetRecords(int index) {
      return Records_ [index];
    }
    #endregion
    /// <summary>
    /// Appends in call order, which is the order WriteTo emits.
    /// </summary>
    public void AddRecords(global::com.elvitix.mo.message.RaiseRecordInfo node) {
      Records_.Add( node );
      SerializedSizeCache = -1;
    }
 
    #region Methods
    /// <summary>
    /// -1 means not computed. AddRecords resets it.
    /// </summary>
    int SerializedSizeCache = -1;
    public override int SerializedSize() {
      int size = SerializedSizeCache;
			if (size != -1) {
        return size;
      }

      size = 0;
      // Unset code adds 0 bytes; a code of 5 adds 2, and a negative code adds 11.
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      // Two records of 8 and 140 bytes add (1+1+8) + (1+2+140) = 153 bytes.
      foreach (global::com.elvitix.mo.message.RaiseRecordInfo _ in this.RecordsList) {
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
      foreach (global::com.elvitix.mo.message.RaiseRecordInfo _ in this.RecordsList) {
        // Each record is framed by tag 2 and its own byte length.
        output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) _.SerializedSize());
        _.WriteTo(output);
      }
    }
 
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed packet) {
      // The packet must be an SCGetRaiseRecords; parsed records are appended after any already
      // present.
      SCGetRaiseRecords ret = (SCGetRaiseRecords) packet;
      global::com.elvitix.mo.message.RaiseRecordInfo subBuilder;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return ret;
          }
          // Tag 8: field 1 as a varint; a later value overwrites.
          case 8: {
            ret.RetCode = input.ReadInt32();
            break;
          }
          // Tag 18: field 2, length-delimited; each occurrence appends one record.
          case 18: {
            subBuilder = new global::com.elvitix.mo.message.RaiseRecordInfo();
            input.ReadMessage(subBuilder);
            ret.AddRecords(subBuilder);
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    public override bool IsInitialized() {
      // A missing result code fails the check before any record is examined.
      if (!HasRetCode) return false;
      foreach (global::com.elvitix.mo.message.RaiseRecordInfo element in RecordsList) {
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
