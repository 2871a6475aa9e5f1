/*
 * Carries a repeated list of RaiseRecordInfo messages as field 1, each encoded length-delimited
 * with its own tag. RecordsList and its alias records are read-only views, so AddRecords, which
 * also clears the cached size, is the only way to add. SerializedSize sums the tag, length prefix
 * and nested size of each element, and WriteTo writes the entries in list order. MergeFrom appends
 * every decoded entry to the instance it receives and returns it. IsInitialized passes only when
 * every element passes, and an empty list passes.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.FieldAccess;
using System;
using System.Collections.Generic;
using pb = Google.ProtocolBuffers;
using pbc = Google.ProtocolBuffers.Collections;
namespace com.elvitix.mo.message {
  [System.Serializable]
  public class SCUpdRaiseRecord : PacketDistributed {
    public const int RecordsFieldNumber = 1;
    private PopsicleList<RaiseRecordInfo> records_ = new PopsicleList<RaiseRecordInfo>();
    /// <summary>
    /// Alias of RecordsList, and the view rejects writes.
    /// </summary>
    public IList<RaiseRecordInfo> records { get { return RecordsList; } }
    public IList<RaiseRecordInfo> RecordsList {
      get { return pbc::Lists.AsReadOnly(records_); }
    }
    public int RecordsCount {
      get { return records_.Count; }
    }
    /// <summary>
    /// No bounds check happens here beyond the list's own.
    /// </summary>
    public RaiseRecordInfo GetRecords(int index) {
      return records_[index];
    }
    public void AddRecords(RaiseRecordInfo value) {
      records_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      // Example: records of nested size 10 and 20 give (1 + 1 + 10) + (1 + 1 + 20) = 34 bytes.
      foreach (RaiseRecordInfo element in RecordsList) {
        int size_element = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(1) +
            pb::CodedOutputStream.ComputeRawVarint32Size((uint) size_element) +
            size_element;
      }
      // Stored once computed. Adding a record resets it.
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      foreach (RaiseRecordInfo element in RecordsList) {
        output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
        // The length prefix lets a reader find where each record ends before the next tag 1.
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      // The second argument is the target. Its existing records stay, and decoded ones follow
      // them.
      SCUpdRaiseRecord resultDistributed = (SCUpdRaiseRecord)extensionRegistry;
      
      while (true) {
        uint tag = input.ReadTag();
        RaiseRecordInfo subBuilder;
        switch (tag) {
          case 0:
            return resultDistributed;
          case 10: {
            // Each tag 10 decodes into a fresh record.
            subBuilder = new RaiseRecordInfo();
            input.ReadMessage(subBuilder);
            resultDistributed.AddRecords(subBuilder);
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      foreach (RaiseRecordInfo element in RecordsList) {
        if (!element.IsInitialized()) { return false; }
      }
      return true;
    }
  }
}
