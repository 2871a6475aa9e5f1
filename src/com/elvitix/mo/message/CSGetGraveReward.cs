/*
 * Wraps one required int as field 1 of a protocol buffer message. GraveID and its alias grave both
 * set it, mark it present and clear the cached size. SerializedSize and WriteTo include it only
 * when it is present. MergeFrom reads it from tag 8, and IsInitialized fails until it has been
 * set.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class CSGetGraveReward : PacketDistributed {
    
    public const int GraveIDFieldNumber = 1;
    private bool hasGraveID;
    private int graveID_;
    private int memoizedSerializedSize = -1;
    
    public CSGetGraveReward() {
      }
    
    public bool HasGraveID {
      get { return hasGraveID; }
    }
    /// <summary>
    /// grave forwards to GraveID, so it marks the same field present.
    /// </summary>
    public int grave { get { return GraveID; } set { GraveID = value; } }
    public int GraveID {
      get { return graveID_; }
      set { SetGraveID(value); }
    }
    public void SetGraveID(int value) {
      hasGraveID = true;
      memoizedSerializedSize = -1;
      graveID_ = value;
    }
    
    /// <summary>
    /// Example: GraveID 1 costs 1 tag byte + 1 varint byte = 2. A negative id costs 1 + 10 = 11.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasGraveID) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, GraveID);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasGraveID) {
        output.WriteInt32(1, GraveID);
      }
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed msg) {
      CSGetGraveReward result = (CSGetGraveReward) msg;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          // Tag 8 is field 1, varint. Later occurrences overwrite earlier ones.
          case 8: {
            result.GraveID = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// Reads the backing flag directly, which gives the same result as HasGraveID.
    /// </summary>
    public override bool IsInitialized() {
      if (!hasGraveID) return false;
      return true;
    }
  }
  #endregion
}
