/*
 * Wraps one optional 64-bit integer as field 1 of a protocol buffer message. BeginTime and its
 * alias apply_time both set it and mark it present. SerializedSize and WriteTo include it only
 * when it is present, and MergeFrom reads it from tag 8. IsInitialized always returns true, so an
 * empty message is valid.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class CSGetApplications : PacketDistributed {
    
    public const int BeginTimeFieldNumber = 1;
    private bool hasBeginTime;
    private long beginTime_;
    private int memoizedSerializedSize = -1;
    
    public CSGetApplications() {
      }
    
    public bool HasBeginTime {
      get { return hasBeginTime; }
    }
    public long apply_time { get { return BeginTime; } set { BeginTime = value; } }
    public long BeginTime {
      get { return beginTime_; }
      set { SetBeginTime(value); }
    }
    public void SetBeginTime(long value) {
      hasBeginTime = true;
      memoizedSerializedSize = -1;
      beginTime_ = value;
    }
    
    /// <summary>
    /// Example: BeginTime 1000 needs a 2-byte varint plus the 1-byte tag, 3 bytes. A negative value
    /// takes 10 varint bytes, 11 in total.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasBeginTime) {
        size += pb::CodedOutputStream.ComputeInt64Size(1, BeginTime);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasBeginTime) {
        output.WriteInt64(1, BeginTime);
      }
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed msg) {
      CSGetApplications result = (CSGetApplications) msg;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          // Tag 8 is field 1, varint. ReadInt64 keeps the full 64-bit range, and a later
          // occurrence overwrites an earlier one.
          case 8: {
            result.BeginTime = input.ReadInt64();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    public override bool IsInitialized() {
      return true;
    }
  }
  #endregion
}
