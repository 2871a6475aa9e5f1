/*
 * Encodes one optional int32 in field 1, which can be reached under three property names. Any
 * assignment flags the field and resets the cached size. SerializedSize and WriteTo include the
 * field only when it is flagged, and MergeFrom sets it from tag 8 on the object it is handed.
 */
namespace com.elvitix.mo.message {

  [global::System.Serializable]
  public class CSProCopyReset : PacketDistributed {
    #region Cache of results of calculations of sub 'Struct' (sub-'Message' in Proto) messages
      private int memoizedSerializedSize = -1;
    #endregion
    #region Constructors
    public CSProCopyReset() { }
    #endregion
    #region Constants
    public const int COPYID_FIELD_NUMBER = 1;
    #endregion
    #region Fields
    private bool hasCopyid;
    private int copyid_ = 0;
    #endregion
    #region Properties
    public bool HasCopyid {
      get { return hasCopyid; }
    }
    /// <summary>
    /// Both aliases read Copyid and write through it, so SetCopyID still sets the flag and clears
    /// the cache.
    /// </summary>
    public int copy_group_id { get { return Copyid; } set { Copyid = value; } }
    public int id { get { return Copyid; } set { Copyid = value; } }
    public int Copyid {
      get { return copyid_; }
      set { SetCopyID(value); }
    }
    /// <summary>
    /// Even 0 is marked present, so it is sent as 2 bytes.
    /// </summary>
    public void SetCopyID(int minDragHeight) {
      hasCopyid = true;
      memoizedSerializedSize = -1;
      copyid_ = minDragHeight;
    }
    #endregion

    #region Serialize

    public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            size = 0;
            // A one-byte tag plus the varint: Copyid = 70000 needs 1 + 3 = 4 bytes.
            if (HasCopyid) {
              size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, Copyid);
            }
            memoizedSerializedSize = size;
            return size;
    }

    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
        int size = SerializedSize();
            if (HasCopyid) {
              output.WriteInt32(1, Copyid);
            }
    }

    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
        // The argument must be a CSProCopyReset; it is filled and returned, while this instance is
        // left as it was.
        CSProCopyReset parsedMessage = (CSProCopyReset)extensionRegistry;
        while (true) {
            uint tag = input.ReadTag();
            uint fieldNumber = tag;
            switch (fieldNumber) {
                case 0:
                    return parsedMessage;
                case 8: {
                    parsedMessage.Copyid = input.ReadInt32();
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
