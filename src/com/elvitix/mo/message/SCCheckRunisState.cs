/*
 * Holds a message with a string RunisUID (field 1) and a repeated list of RunisRecord messages
 * (field 2), and converts it to and from the protocol buffer wire format. Setters and AddRecords
 * mark the field as present and clear the cached size. SerializedSize recomputes that size on
 * demand, and WriteTo emits the fields in field-number order. MergeFrom reads tags into a supplied
 * instance until the input ends. IsInitialized checks only the nested records; RunisUID is not
 * required.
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
  public class SCCheckRunisState : PacketDistributed {
    #region Constructors
    public SCCheckRunisState() { }
    #endregion
    #region Properties
    /// <summary>
    /// True once RunisUID has been assigned by any path, MergeFrom included; an assigned empty
    /// string still counts as set and is written.
    /// </summary>
    public bool HasRunisUID {
      get { return hasRunisUID; }
    }
    /// <summary>
    /// Alias that reads and writes RunisUID through the same setter, so it also sets the presence
    /// flag.
    /// </summary>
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

    public scg::IList<com.elvitix.mo.message.RunisRecord> record { get { return Records; } }
    public scg::IList<com.elvitix.mo.message.RunisRecord> Records {
      // Returns a read-only wrapper, so callers must append through AddRecords, which is also what
      // resets the cached size.
      get { return pbc::Lists.AsReadOnly(records_); }
    }
    public int record_count { get { return RecordsCount; } }
    public int RecordsCount {
      get { return records_.Count; }
    }
    public com.elvitix.mo.message.RunisRecord GetRecords(int index) {
      // Indexes the backing list directly; valid indexes run from 0 to RecordsCount - 1.
      return records_[index];
    }
    public void AddRecords(com.elvitix.mo.message.RunisRecord value) {
      records_.Add(value);
      memoizedSerializedSize = -1;
    }
    #endregion
    #region Methods
    /// <summary>
    /// The size is cached on first call; setting a field or adding a record resets it.
    /// </summary>
    public override int SerializedSize() {
      int serialized_size = memoizedSerializedSize;
      if (serialized_size != -1) return serialized_size;

      serialized_size = 0;
      if (hasRunisUID) {
        serialized_size += pb::CodedOutputStream.ComputeStringSize(1, RunisUID);
      }
      // Each record costs its own tag, a varint length and its body. A 20-byte record adds 1 + 1 +
      // 20 = 22 bytes, and a 200-byte one adds 1 + 2 + 200 = 203, because 200 needs two varint
      // bytes.
      foreach (com.elvitix.mo.message.RunisRecord element in Records) {
        int serialized_element_size = element.SerializedSize();
        serialized_size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) serialized_element_size) + serialized_element_size;
      }
      // Only this class's own setters reset the cache, so finish changing nested records before
      // the first call; later changes inside a record are not reflected in this total.
      memoizedSerializedSize = serialized_size;
      return serialized_size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int dummy = SerializedSize();
      if (hasRunisUID) {
        output.WriteString(1, RunisUID);
      }
      foreach (com.elvitix.mo.message.RunisRecord element in Records) {
        // Each record is framed as tag 2, its length, then its bytes, matching the sum in
        // SerializedSize.
        output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint)element.SerializedSize());
        element.WriteTo(output);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
      com.elvitix.mo.message.SCCheckRunisState result = (com.elvitix.mo.message.SCCheckRunisState) builder;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          // ReadTag yields 0 when the input is exhausted, which ends the loop and returns the
          // filled instance.
          case 0: {
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          // A tag is the field number shifted left three bits OR'd with the wire type, so 10 is
          // field 1 length-delimited and 18 is field 2 length-delimited.
          case 10: {
            result.RunisUID = input.ReadString();
            break;
          }
          case 18: {
            // A fresh RunisRecord is filled and appended, so merging into an instance that already
            // has records adds to them rather than replacing them.
            global::com.elvitix.mo.message.RunisRecord subBuilder = new global::com.elvitix.mo.message.RunisRecord();
            input.ReadMessage(subBuilder);
            result.AddRecords(subBuilder);
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      foreach (com.elvitix.mo.message.RunisRecord element in Records) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
    #endregion
    #region Fields
    public const int RUNISUID_FIELD_NUMBER = 1;
    private bool hasRunisUID;
    private string runisUID_ = "";
    public const int RECORDS_FIELD_NUMBER = 2;
    private pbc::PopsicleList<com.elvitix.mo.message.RunisRecord> records_ = new pbc::PopsicleList<com.elvitix.mo.message.RunisRecord>();
    private int memoizedSerializedSize = -1;
    #endregion

  }
  
}
