/*
 * Holds two optional int fields, numbered 1 and 2, and converts them to and from the protocol
 * buffer wire format. Setting either one, directly or through its alias, marks it present and
 * clears the cached size. SerializedSize and WriteTo then include the present fields in
 * field-number order. MergeFrom fills the given instance from tags 8 and 16 and skips anything
 * else. Neither field is required, so IsInitialized accepts an empty message.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class CSLeaveGrave : PacketDistributed {
    
    public const int GraveIDFieldNumber = 1;
    public const int ResultFieldNumber = 2;
    private bool hasGraveID;
    private int graveID_;
    private bool hasResult;
    private int result_;
    /// <summary>
    /// Cached after the first computation; each setter resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    
    public CSLeaveGrave() {
      }
    
    public bool HasGraveID {
      get { return hasGraveID; }
    }
    /// <summary>
    /// iBossId is an alias for GraveID and sets the same field 1 and its presence flag.
    /// </summary>
    public int iBossId { get { return GraveID; } set { GraveID = value; } }
    public int GraveID {
      get { return graveID_; }
      set { SetGraveID(value); }
    }
    public void SetGraveID(int value) {
      hasGraveID = true;
      memoizedSerializedSize = -1;
      graveID_ = value;
    }
    
    public bool HasResult {
      get { return hasResult; }
    }
    /// <summary>
    /// iResult forwards to Result, field 2.
    /// </summary>
    public int iResult { get { return Result; } set { Result = value; } }
    public int Result {
      get { return result_; }
      set { SetResult(value); }
    }
    public void SetResult(int value) {
      hasResult = true;
      memoizedSerializedSize = -1;
      result_ = value;
    }
    
    /// <summary>
    /// Example: with GraveID 3 and Result 0 both set, the size is (1+1) + (1+1) = 4 bytes. The zero
    /// still counts because presence, not value, decides inclusion.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasGraveID) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, GraveID);
      }
      if (HasResult) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, Result);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasGraveID) {
        output.WriteInt32(1, GraveID);
      }
      if (HasResult) {
        output.WriteInt32(2, Result);
      }
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed msg) {
      // The cast throws unless msg is a CSLeaveGrave. Fields are assigned to msg, not to this
      // instance.
      CSLeaveGrave result = (CSLeaveGrave) msg;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          // Tag 8 is field 1 with varint wire type. A repeated occurrence overwrites the earlier
          // value.
          case 8: {
            result.GraveID = input.ReadInt32();
            break;
          }
          // Tag 16 is field 2 with varint wire type. It is read the same way as field 1.
          case 16: {
            result.Result = input.ReadInt32();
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
