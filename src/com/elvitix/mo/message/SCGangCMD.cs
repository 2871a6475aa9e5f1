/*
 * Encodes and decodes a reply holding an int32 RetCode (field 1) and a repeated list of
 * GangCMDResult messages (field 2) in the protocol buffer wire format. SetRetCode and AddCmdRets
 * clear the cached size, and SerializedSize sums the tagged, length-prefixed parts. WriteTo emits
 * the parts in the same order. MergeFrom appends decoded results to a supplied instance, and
 * IsInitialized requires RetCode and checks each result.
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
  public class SCGangCMD : PacketDistributed {
    #region Constructors
    public SCGangCMD() { }
    #endregion
    #region Properties
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    /// <summary>
    /// Alias that reads and writes RetCode through SetRetCode, so it also sets presence.
    /// </summary>
    public int err_code { get { return RetCode; } set { RetCode = value; } }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }

    /// <summary>
    /// Read-only alias for CmdRets, which itself returns a read-only wrapper; append through
    /// AddCmdRets.
    /// </summary>
    public scg::IList<com.elvitix.mo.message.GangCMDResult> cmd_rslt_list { get { return CmdRets; } }
    public scg::IList<com.elvitix.mo.message.GangCMDResult> CmdRets {
      get { return pbc::Lists.AsReadOnly(cmdRets_); }
    }
    public int CmdRetsCount {
      get { return cmdRets_.Count; }
    }
    public com.elvitix.mo.message.GangCMDResult GetCmdRets(int index) {
      return cmdRets_[index];
    }
    public void AddCmdRets(com.elvitix.mo.message.GangCMDResult value) {
      cmdRets_.Add(value);
      memoizedSerializedSize = -1;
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
      foreach (com.elvitix.mo.message.GangCMDResult element in CmdRets) {
        // Each result costs tag 2, a varint length and its body. With RetCode = 1 and two 5-byte
        // results the total is 2 + 2 × (1 + 1 + 5) = 16 bytes.
        int serialized_element_size = element.SerializedSize();
        serialized_size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) serialized_element_size) + serialized_element_size;
      }
      memoizedSerializedSize = serialized_size;
      return serialized_size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int dummy = SerializedSize();
      if (hasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      foreach (com.elvitix.mo.message.GangCMDResult element in CmdRets) {
        // Per-element framing matches the sum in SerializedSize, and results appear in the output
        // in the order they were added.
        output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint)element.SerializedSize());
        element.WriteTo(output);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
      com.elvitix.mo.message.SCGangCMD result = (com.elvitix.mo.message.SCGangCMD) builder;
      while (true) {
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
            // A new GangCMDResult is created for each occurrence of tag 18 (field 2,
            // length-delimited) and appended in the order received.
            global::com.elvitix.mo.message.GangCMDResult subBuilder = new global::com.elvitix.mo.message.GangCMDResult();
            input.ReadMessage(subBuilder);
            result.AddCmdRets(subBuilder);
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      // A missing RetCode fails before any result is examined; an empty result list passes.
      if (!hasRetCode) return false;
      foreach (com.elvitix.mo.message.GangCMDResult element in CmdRets) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
    #endregion
    #region Fields
    public const int RETCODE_FIELD_NUMBER = 1;
    private bool hasRetCode;
    private int retCode_;
    public const int CMDRETS_FIELD_NUMBER = 2;
    private pbc::PopsicleList<com.elvitix.mo.message.GangCMDResult> cmdRets_ = new pbc::PopsicleList<com.elvitix.mo.message.GangCMDResult>();
    private int memoizedSerializedSize = -1;
    #endregion

  }
  
}
