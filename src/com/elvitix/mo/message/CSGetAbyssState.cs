/*
 * Encodes a message with no fields. Its size is always 0, WriteTo emits nothing, and MergeFrom
 * skips every tag until ReadTag returns 0. It then returns the object passed in, cast to
 * CSGetAbyssState.
 */
namespace com.elvitix.mo.message {

  [global::System.Serializable]
  public class CSGetAbyssState : PacketDistributed {
    #region Cache of results of calculations of sub 'Struct' (sub-'Message' in Proto) messages
      private int memoizedSerializedSize = -1;
    #endregion
    #region Constructors
    public CSGetAbyssState() { }
    #endregion

    #region Serialize

    public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            size = 0;
            // With no fields the total stays 0, and since 0 is not -1 later calls return straight
            // from the cache.
            memoizedSerializedSize = size;
            return size;
    }

    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
        int size = SerializedSize();
    }

    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
        CSGetAbyssState parsedMessage = (CSGetAbyssState)extensionRegistry;
        while (true) {
            uint tag = input.ReadTag();
            uint fieldNumber = tag;
            switch (fieldNumber) {
                case 0:
                    return parsedMessage;
                default: { input.SkipField(tag); break; }
            }
        }
    }
    /// <summary>
    /// There are no fields or nested messages, so this is always true.
    /// </summary>
    public override bool IsInitialized() {
        return true;
    }
    #endregion
  }
}
