/*
 * Carries an optional int result code (field 1) and a repeated list of MemberInfo entries (field
 * 2), and reads and writes them in protocol buffer wire format. Setting the code or adding an
 * entry stores -1 in the size cache. SerializedSize rebuilds the cache on demand, and WriteTo
 * fills it before writing field 1 and then each entry in list order. MergeFrom decodes into a
 * caller-supplied packet through the same setters, so decoded data also invalidates the cache.
 * IsInitialized checks only the listed entries, not whether a code was set.
 */
using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class SCGetApplications :
      PacketDistributed {
    #region Constructors
    #endregion
    #region Fields
    public const int RetCodeFieldNumber = 1;
    /// <summary>
    /// Decides whether field 1 is emitted at all, so a code explicitly set to 0 is still written
    /// while an unset one is omitted.
    /// </summary>
    private bool hasRetCode;
    private int retCode_;
 
    public const int ApplicationsFieldNumber = 2;
    private Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.MemberInfo> Applications_ = new Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.MemberInfo>();
 
    #endregion
    #region Properties
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    /// <summary>
    /// Read-write alias of RetCode; assigning through it also marks the code present.
    /// </summary>
    public int err_code { get { return RetCode; } set { RetCode = value; } }
    public int RetCode {
      get { return retCode_; }
      set {
        SetRetCode(value);
      }
    }
    /// <summary>
    /// The flag is set and the cache is reset on every call, even when the value is unchanged.
    /// </summary>
    public void SetRetCode(int value) {
      hasRetCode = true;
      SerializedSizeCache = -1;
      retCode_ = value;
    }
 
    /// <summary>
    /// Alias of ApplicationsList.
    /// </summary>
    public scg::IList<global::com.elvitix.mo.message.MemberInfo> member_board { get { return ApplicationsList; } }
    public scg::IList<global::com.elvitix.mo.message.MemberInfo> ApplicationsList {
      get {
        return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(Applications_);
      }
    }
    public int ApplicationsCount {
      get { return Applications_.Count; }
    }
    /// <summary>
    /// The index must lie in 0 to ApplicationsCount - 1.
    /// </summary>
    public global::com.elvitix.mo.message.MemberInfo GetApplications(int index) {
      return Applications_ [index];
    }
    #endregion
    public void AddApplications(global::com.elvitix.mo.message.MemberInfo node) {
      Applications_.Add( node );
      SerializedSizeCache = -1;
    }
 
    #region Methods
    /// <summary>
    /// -1 marks the size as not computed. SetRetCode and AddApplications clear it.
    /// </summary>
    int SerializedSizeCache = -1;
    public override int SerializedSize() {
      int size = SerializedSizeCache;
			if (size != -1) {
        return size;
      }

      size = 0;
      // An unset code adds nothing. A code of 5 adds one tag byte and one varint byte, 2 in all,
      // while a negative code takes the tag plus 10 varint bytes.
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      // Each applicant record costs its tag, a varint length and its body.
      foreach (global::com.elvitix.mo.message.MemberInfo _ in this.ApplicationsList) {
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
      foreach (global::com.elvitix.mo.message.MemberInfo _ in this.ApplicationsList) {
        output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) _.SerializedSize());
        _.WriteTo(output);
      }
    }
 
    /// <summary>
    /// Decodes into the given packet, which must be an SCGetApplications or the cast throws
    /// InvalidCastException. New entries are appended after any already present.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed packet) {
      SCGetApplications ret = (SCGetApplications) packet;
      global::com.elvitix.mo.message.MemberInfo subBuilder;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return ret;
          }
          // Tag 8 is field 1 as a varint (1 << 3 | 0); a repeated occurrence overwrites the
          // earlier code.
          case 8: {
            ret.RetCode = input.ReadInt32();
            break;
          }
          // Tag 18 is field 2, length-delimited (2 << 3 | 2); each occurrence appends one
          // MemberInfo.
          case 18: {
            subBuilder = new global::com.elvitix.mo.message.MemberInfo();
            input.ReadMessage(subBuilder);
            ret.AddApplications(subBuilder);
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    public override bool IsInitialized() {
      // Succeeds even when no result code was set; only the nested entries are checked.
      foreach (global::com.elvitix.mo.message.MemberInfo element in ApplicationsList) {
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
