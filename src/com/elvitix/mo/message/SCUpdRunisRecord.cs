/*
 * Encodes an optional string RunisUID as field 1 and a nested RunisRecord as field 2. The string
 * is written only when its setter has run. The nested record starts as an empty RunisRecord and is
 * counted and written on every call. The setters, reached directly or through the aliases type and
 * record, mark presence and clear the cached size. MergeFrom reads both fields into the instance
 * it receives: a repeated field 1 overwrites the string, and each field 2 replaces the record with
 * a freshly decoded one.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.FieldAccess;
using System;
using pb = Google.ProtocolBuffers;
namespace com.elvitix.mo.message {
  [System.Serializable]
  public class SCUpdRunisRecord : PacketDistributed {
    public const int RunisUIDFieldNumber = 1;
    private bool hasRunisUID;
    /// <summary>
    /// HasRunisUID, not the value, decides whether field 1 is written.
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

    public const int RecordFieldNumber = 2;
    private bool hasRecord;
    /// <summary>
    /// Non-null from the start, which lets SerializedSize and WriteTo use it without checking
    /// HasRecord.
    /// </summary>
    private RunisRecord record_ = new RunisRecord();
    public bool HasRecord {
      get { return hasRecord; }
    }
    public RunisRecord record { get { return Record; } set { Record = value; } }
    public RunisRecord Record {
      get { return record_; }
      set { SetRecord(value); }
    }
    public void SetRecord(RunisRecord value) {
      hasRecord = true;
      memoizedSerializedSize = -1;
      record_ = value;
    }
    
    /// <summary>
    /// -1 until the first call, or after a setter. The stored result is otherwise returned
    /// unchanged.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      if (HasRunisUID) {
        // Example: a UID of 8 ASCII characters costs 1 + 1 + 8 = 10 bytes.
        size += pb::CodedOutputStream.ComputeStringSize(1, RunisUID);
      }
      // Adds the tag, length prefix and nested size. A nested size of 4 gives 6, so with the UID
      // above the total is 16.
      int sizeRecord = Record.SerializedSize();
      size += pb::CodedOutputStream.ComputeTagSize(2) +
          pb::CodedOutputStream.ComputeRawVarint32Size((uint) sizeRecord) +
          sizeRecord;
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRunisUID) {
        output.WriteString(1, RunisUID);
      }
      // Field 2 always goes out after field 1, with the same length its SerializedSize reported.
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) Record.SerializedSize());
      Record.WriteTo(output);
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCUpdRunisRecord resultDistributed = (SCUpdRunisRecord)extensionRegistry;
      
      while (true) {
        uint tag = input.ReadTag();
        RunisRecord subBuilder;
        switch (tag) {
          case 0:
            return resultDistributed;
          // Tag 10 here is field 1 as a length-delimited string, read as UTF-8.
          case 10: {
            resultDistributed.RunisUID = input.ReadString();
            break;
          }
          // Tag 18 is field 2, length-delimited, and a new RunisRecord takes the decoded bytes.
          case 18: {
            subBuilder = new RunisRecord();
            input.ReadMessage(subBuilder);
            resultDistributed.Record = subBuilder;
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      
      // An unassigned default record is not checked.
      if (HasRecord) {
        if (!Record.IsInitialized()) { return false; }
      }
      return true;
    }
  }
}
