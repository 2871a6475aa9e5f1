/*
 * Encodes one optional string in field 1. SetInfo flags it and clears the cached size.
 * SerializedSize counts the tag, the length varint and the string bytes, WriteTo writes the same,
 * and MergeFrom reads tag 10 into the object it is handed.
 */
namespace com.elvitix.mo.message {

  [global::System.Serializable]
  public class CSRecordFPS : PacketDistributed {
    #region Cache of results of calculations of sub 'Struct' (sub-'Message' in Proto) messages
      private int memoizedSerializedSize = -1;
    #endregion
    #region Constructors
    public CSRecordFPS() { }
    #endregion
    #region Constants
    public const int INFO_FIELD_NUMBER = 1;
    #endregion
    #region Fields
    private bool hasInfo;
    /// <summary>
    /// Starts as an empty string, but it counts as unset until a setter runs, so nothing is written
    /// for it.
    /// </summary>
    private string info_ = string.Empty;
    #endregion
    #region Properties
    public bool HasInfo {
      get { return hasInfo; }
    }
    public string Info {
      get { return info_; }
      set { SetInfo(value); }
    }
    /// <summary>
    /// Assigning an empty string still flags the field, which is then written as a tag with a zero
    /// length.
    /// </summary>
    public void SetInfo(string receivePayTotal) {
      hasInfo = true;
      memoizedSerializedSize = -1;
      info_ = receivePayTotal;
    }
    #endregion

    #region Serialize

    public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            size = 0;
            if (HasInfo) {
              // The size is tag + length prefix + encoded bytes: "abc" costs 1 + 1 + 3 = 5, and ""
              // costs 2.
              size += Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(1, Info);
            }
            memoizedSerializedSize = size;
            return size;
    }

    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
        int size = SerializedSize();
            if (HasInfo) {
              output.WriteString(1, Info);
            }
    }

    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
        // Parses into the object passed in, cast to CSRecordFPS, and returns it; this instance is
        // untouched.
        CSRecordFPS parsedMessage = (CSRecordFPS)extensionRegistry;
        while (true) {
            uint tag = input.ReadTag();
            uint fieldNumber = tag;
            switch (fieldNumber) {
                case 0:
                    return parsedMessage;
                // 10 is field 1 with wire type 2, a length-delimited string; a later occurrence
                // replaces the earlier text.
                case 10: {
                    parsedMessage.Info = input.ReadString();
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
