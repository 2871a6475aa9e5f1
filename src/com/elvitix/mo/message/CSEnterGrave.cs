/*
 * Wraps one int as field 1 of a protocol buffer message. Setting it through GraveID or the graveID
 * alias marks it present and clears the cached size. SerializedSize and WriteTo include it only
 * when it is present, and MergeFrom reads it from tag 8 into the given instance. IsInitialized
 * rejects an instance whose field was never set.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class CSEnterGrave : PacketDistributed {
    
    public const int GraveIDFieldNumber = 1;
    private bool hasGraveID;
    private int graveID_;
    private int memoizedSerializedSize = -1;
    
    public CSEnterGrave() {
      }
    
    public bool HasGraveID {
      get { return hasGraveID; }
    }
    /// <summary>
    /// The lower-case graveID forwards to GraveID, so it sets the same field and presence flag.
    /// </summary>
    public int graveID { get { return GraveID; } set { GraveID = value; } }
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
    /// Example: GraveID 200 needs a 2-byte varint plus the 1-byte tag, 3 bytes in total.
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
      CSEnterGrave result = (CSEnterGrave) msg;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          // Tag 8 is field 1, varint. Repeats overwrite, and other tags are skipped.
          case 8: {
            result.GraveID = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// The field is required: an empty message, or one decoded without tag 8, fails this check.
    /// </summary>
    public override bool IsInitialized() {
      if (!HasGraveID) return false;
      return true;
    }
  }
  #endregion
}
