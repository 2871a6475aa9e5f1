/*
 * Encodes one optional int32 in field 1. The setter flags the field and resets the cached size,
 * SerializedSize counts it only when flagged, and WriteTo writes it under the same test. MergeFrom
 * reads tag 8 into the object it is handed and skips every other tag until the input ends.
 */
namespace com.elvitix.mo.message {

  [global::System.Serializable]
  public class CSGetCopyInfo : PacketDistributed {
    #region Cache of results of calculations of sub 'Struct' (sub-'Message' in Proto) messages
      private int memoizedSerializedSize = -1;
    #endregion
    #region Constructors
    public CSGetCopyInfo() { }
    #endregion
    #region Constants
    public const int CHARPTEDID_FIELD_NUMBER = 1;
    #endregion
    #region Fields
    private bool hasCharptedid;
    private int charptedid_ = 0;
    #endregion
    #region Properties
    public bool HasCharptedid {
      get { return hasCharptedid; }
    }
    public int Charptedid {
      get { return charptedid_; }
      set { SetCharptedID(value); }
    }
    /// <summary>
    /// Sets the flag even for 0, so after any assignment the field is always written.
    /// </summary>
    public void SetCharptedID(int value) {
      hasCharptedid = true;
      memoizedSerializedSize = -1;
      charptedid_ = value;
    }
    #endregion

    #region Serialize

    public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            size = 0;
            // Adds a one-byte tag plus the varint, for example 1 + 1 = 2 bytes for 42. An unset
            // field adds nothing, so an empty message has size 0.
            if (HasCharptedid) {
              size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, Charptedid);
            }
            memoizedSerializedSize = size;
            return size;
    }

    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
        int size = SerializedSize();
            if (HasCharptedid) {
              output.WriteInt32(1, Charptedid);
            }
    }

    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
        // The argument must be a CSGetCopyInfo; it is filled and returned, while this instance is
        // untouched.
        CSGetCopyInfo parsedMessage = (CSGetCopyInfo)extensionRegistry;
        while (true) {
            uint tag = input.ReadTag();
            uint fieldNumber = tag;
            switch (fieldNumber) {
                case 0:
                    return parsedMessage;
                // Tag 8 is field 1 as a varint; when it repeats, the last value wins.
                case 8: {
                    parsedMessage.Charptedid = input.ReadInt32();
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
