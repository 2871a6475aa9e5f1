/*
 * Carries an optional int result code (field 1) and a repeated list of MemberInfo entries (field
 * 2) in protocol buffer wire format. Only SetRetCode and AddMembers change state, and each resets
 * the cached size to -1. SerializedSize sums the code, when present, and every tagged,
 * length-prefixed member, then caches the total. WriteTo fills that cache first, then writes the
 * code and the members in list order. MergeFrom decodes through the same setters into a supplied
 * packet. IsInitialized checks members only, not the result code.
 */
using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class SCGetGangMembers :
      PacketDistributed {
    #region Constructors
    #endregion
    #region Fields
    public const int RetCodeFieldNumber = 1;
    /// <summary>
    /// Controls whether field 1 is counted and written; a code set to 0 is still emitted.
    /// </summary>
    private bool hasRetCode;
    private int retCode_;
 
    public const int MembersFieldNumber = 2;
    private Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.MemberInfo> Members_ = new Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.MemberInfo>();
 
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
    /// Flag and cache reset happen on every call, so even an unchanged value forces a recount.
    /// </summary>
    public void SetRetCode(int value) {
      hasRetCode = true;
      SerializedSizeCache = -1;
      retCode_ = value;
    }
 
    /// <summary>
    /// Alias of MembersList.
    /// </summary>
    public scg::IList<global::com.elvitix.mo.message.MemberInfo> gang_members { get { return MembersList; } }
    public scg::IList<global::com.elvitix.mo.message.MemberInfo> MembersList {
      get {
        // The read-only view means members can only be added through AddMembers, which keeps the
        // cache in step.
        return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(Members_);
      }
    }
    public int MembersCount {
      get { return Members_.Count; }
    }
    /// <summary>
    /// The index must lie in 0 to MembersCount - 1.
    /// </summary>
    public global::com.elvitix.mo.message.MemberInfo GetMembers(int index) {
      return Members_ [index];
    }
    #endregion
    public void AddMembers(global::com.elvitix.mo.message.MemberInfo node) {
      Members_.Add( node );
      SerializedSizeCache = -1;
    }
 
    #region Methods
    /// <summary>
    /// -1 means not computed. AddMembers resets it.
    /// </summary>
    int SerializedSizeCache = -1;
    public override int SerializedSize() {
      int size = SerializedSizeCache;
			if (size != -1) {
        return size;
      }

      size = 0;
      // Absent code adds 0 bytes; a code of 5 adds 2 (tag plus one varint byte).
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      // Three members of 10, 20 and 200 bytes add (1+1+10) + (1+1+20) + (1+2+200) = 236 bytes,
      // since 200 needs a two-byte length varint.
      foreach (global::com.elvitix.mo.message.MemberInfo _ in this.MembersList) {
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
      foreach (global::com.elvitix.mo.message.MemberInfo _ in this.MembersList) {
        // Each member is framed with its tag and its own byte length so readers can split the
        // records apart.
        output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) _.SerializedSize());
        _.WriteTo(output);
      }
    }
 
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed packet) {
      // The packet must be an SCGetGangMembers; members are appended to those it already holds.
      SCGetGangMembers ret = (SCGetGangMembers) packet;
      global::com.elvitix.mo.message.MemberInfo subBuilder;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return ret;
          }
          // Tag 8 is the result code. Unknown tags are skipped by default.
          case 8: {
            ret.RetCode = input.ReadInt32();
            break;
          }
          // Tag 18 is field 2, length-delimited; each occurrence adds one member.
          case 18: {
            subBuilder = new global::com.elvitix.mo.message.MemberInfo();
            input.ReadMessage(subBuilder);
            ret.AddMembers(subBuilder);
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    public override bool IsInitialized() {
      // Returns true for an empty list, and does so even when no result code was set.
      foreach (global::com.elvitix.mo.message.MemberInfo element in MembersList) {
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
