/*
 * Wraps one optional 64-bit integer as field 1 of a protocol buffer message. Setting it through
 * BeginTime or the lastTick alias marks it present and resets the cached size. SerializedSize and
 * WriteTo emit it only when present, and MergeFrom reads it from tag 8. No field is required, so
 * IsInitialized always returns true.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class CSGetGangNews : PacketDistributed {
    
    public const int BeginTimeFieldNumber = 1;
    private bool hasBeginTime;
    private long beginTime_;
    private int memoizedSerializedSize = -1;
    
    public CSGetGangNews() {
      }
    
    public bool HasBeginTime {
      get { return hasBeginTime; }
    }
    /// <summary>
    /// lastTick forwards to BeginTime and shares its field and presence flag.
    /// </summary>
    public long lastTick { get { return BeginTime; } set { BeginTime = value; } }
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
    /// Example: BeginTime 0, once set, still costs 1 tag byte + 1 varint byte = 2 bytes, because
    /// presence rather than value decides inclusion.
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
      CSGetGangNews result = (CSGetGangNews) msg;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          // Tag 8 is field 1 with varint wire type. A repeated occurrence keeps the last value.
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
