/*
 * Encodes one optional int32 in field 1. SetFloor flags the field and resets the cached size,
 * SerializedSize and WriteTo include the field only when it is flagged, and MergeFrom assigns it
 * from tag 8 on the object it is handed.
 */
namespace com.elvitix.mo.message {

  [global::System.Serializable]
  public class CSGetLadderReward : PacketDistributed {
    #region Cache of results of calculations of sub 'Struct' (sub-'Message' in Proto) messages
      private int memoizedSerializedSize = -1;
    #endregion
    #region Constructors
    public CSGetLadderReward() { }
    #endregion
    #region Constants
    public const int FLOOR_FIELD_NUMBER = 1;
    #endregion
    #region Fields
    private bool hasFloor;
    private int floor_ = 0;
    #endregion
    #region Properties
    public bool HasFloor {
      get { return hasFloor; }
    }
    public int Floor {
      get { return floor_; }
      set { SetFloor(value); }
    }
    /// <summary>
    /// Assigning any value, 0 included, makes the field present, and present fields are always
    /// written.
    /// </summary>
    public void SetFloor(int desiredAnimation) {
      hasFloor = true;
      memoizedSerializedSize = -1;
      floor_ = desiredAnimation;
    }
    #endregion

    #region Serialize

    public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            size = 0;
            // Field 1 costs a tag byte plus the varint: Floor = 300 gives 1 + 2 = 3 bytes, and
            // Floor = -1 gives 1 + 10 = 11.
            if (HasFloor) {
              size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, Floor);
            }
            memoizedSerializedSize = size;
            return size;
    }

    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
        int size = SerializedSize();
            if (HasFloor) {
              output.WriteInt32(1, Floor);
            }
    }

    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
        // Fills and returns the object passed in, which must be a CSGetLadderReward; this instance
        // is unchanged.
        CSGetLadderReward parsedMessage = (CSGetLadderReward)extensionRegistry;
        while (true) {
            uint tag = input.ReadTag();
            uint fieldNumber = tag;
            switch (fieldNumber) {
                case 0:
                    return parsedMessage;
                case 8: {
                    // A repeated tag 8 overwrites the value read earlier.
                    parsedMessage.Floor = input.ReadInt32();
                    break;
                }
                default: { input.SkipField(tag); break; }
            }
        }
    }
    public override bool IsInitialized() {
        return true;
    }
    #endregion
  }
}
