/*
 * Encodes up to four fields: an optional int RetCode as field 1, an optional string RunisUID as
 * field 2, a nested RunisInfo message as field 3, and a flag notShow as field 4 stored as an int.
 * Fields 1, 2 and 4 are written only when their presence flags are set. Field 3 starts as an empty
 * RunisInfo and is written on every call. Every setter, including notShow's, clears
 * memoizedSerializedSize, and MergeFrom also clears it once on entry because its field 4 branch
 * writes the backing fields directly. The aliases err_code, type and info share the backing fields
 * of the main properties.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.FieldAccess;
using System;
using pb = Google.ProtocolBuffers;
namespace com.elvitix.mo.message {
  [System.Serializable]
  public class SCUpdRunisInfo : PacketDistributed {
    public const int RetCodeFieldNumber = 1;
    private bool hasRetCode;
    private int retCode_ = 0;
    public bool HasRetCode {
      get { return hasRetCode; }
    }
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

    public const int RunisUIDFieldNumber = 2;
    private bool hasRunisUID;
    /// <summary>
    /// HasRunisUID, not the value, decides whether field 2 is written.
    /// </summary>
    private string runisUID_ = string.Empty;
    public bool HasRunisUID {
      get { return hasRunisUID; }
    }
    public string type { get { return RunisUID; } set { RunisUID = value; } }
    public string RunisUID {
      get { return runisUID_; }
      set { SetRunisUID(value); }
    }
    public void SetRunisUID(string value) {
      hasRunisUID = true;
      memoizedSerializedSize = -1;
      runisUID_ = value;
    }

    public const int RunisInfoFieldNumber = 3;
    private bool hasRunisInfo;
    private RunisInfo runisInfo_ = new RunisInfo();
    public bool HasRunisInfo {
      get { return hasRunisInfo; }
    }
    public RunisInfo info { get { return RunisInfo; } set { RunisInfo = value; } }
    public RunisInfo RunisInfo {
      get { return runisInfo_; }
      set { SetRunisInfo(value); }
    }
    public void SetRunisInfo(RunisInfo value) {
      hasRunisInfo = true;
      memoizedSerializedSize = -1;
      runisInfo_ = value;
    }
    
    /// <summary>
    /// Memoized after the first call. Later setters reset the cached size.
    /// </summary>
    private int memoizedSerializedSize = -1;
    private bool hasNotShow_;
    /// <summary>
    /// Holds 0 or 1 when set through notShow, but MergeFrom stores whatever int arrives.
    /// </summary>
    private int notShow_;
    /// <summary>Field 4, which the client reads and no other field of this message holds.</summary>
    public bool notShow { get { return notShow_ != 0; } set { hasNotShow_ = true; notShow_ = (value ? 1 : 0); memoizedSerializedSize = -1; } }
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      if (HasRetCode) {
        // Example: RetCode 7 costs 2 bytes, and RetCode -1 costs 1 + 10 = 11, since negative ints
        // are sign-extended to ten varint bytes.
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      if (HasRunisUID) {
        // Tag, length and UTF-8 bytes: "abc" costs 1 + 1 + 3 = 5.
        size += pb::CodedOutputStream.ComputeStringSize(2, RunisUID);
      }
      // Counted even when HasRunisInfo is false, matching WriteTo below.
      int sizeRunisInfo = RunisInfo.SerializedSize();
      size += pb::CodedOutputStream.ComputeTagSize(3) +
          pb::CodedOutputStream.ComputeRawVarint32Size((uint) sizeRunisInfo) +
          sizeRunisInfo;
      // Setting notShow to false still sets hasNotShow_, so a 0 is written and costs 2 bytes.
      if (hasNotShow_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, notShow_);
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      if (HasRunisUID) {
        output.WriteString(2, RunisUID);
      }
      output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) RunisInfo.SerializedSize());
      RunisInfo.WriteTo(output);
      // Written last, after the nested field 3, so the fields go out in number order.
      if (hasNotShow_) output.WriteInt32(4, notShow_);
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCUpdRunisInfo resultDistributed = (SCUpdRunisInfo)extensionRegistry;
      // Needed because the tag 32 branch sets hasNotShow_ and notShow_ directly and would
      // otherwise leave a stale cached size.
      resultDistributed.memoizedSerializedSize = -1;
      
      while (true) {
        uint tag = input.ReadTag();
        RunisInfo subBuilder;
        switch (tag) {
          case 0:
            return resultDistributed;
          case 8: {
            resultDistributed.RetCode = input.ReadInt32();
            break;
          }
          case 18: {
            resultDistributed.RunisUID = input.ReadString();
            break;
          }
          case 26: {
            subBuilder = new RunisInfo();
            input.ReadMessage(subBuilder);
            resultDistributed.RunisInfo = subBuilder;
            break;
          }
          // Tag 32 is field 4 as a varint, and any nonzero value reads back as notShow true.
          case 32: { resultDistributed.hasNotShow_ = true; resultDistributed.notShow_ = input.ReadInt32(); break; }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      
      // The default RunisInfo is not checked when none was assigned.
      if (HasRunisInfo) {
        if (!RunisInfo.IsInitialized()) { return false; }
      }
      return true;
    }
  }
}
