/*
 * Encodes a message with no fields. SerializedSize caches 0, WriteTo writes no bytes, and
 * MergeFrom discards every tag until ReadTag returns 0. It then returns its argument cast to
 * CSGetLadderInfo.
 */
namespace com.elvitix.mo.message {

  [global::System.Serializable]
  public class CSGetLadderInfo : PacketDistributed {
    #region Cache of results of calculations of sub 'Struct' (sub-'Message' in Proto) messages
      private int memoizedSerializedSize = -1;
    #endregion
    #region Constructors
    public CSGetLadderInfo() { }
    #endregion

    #region Serialize

    public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            size = 0;
            // The cached value is 0, not -1, so every later call returns early.
            memoizedSerializedSize = size;
            return size;
    }

    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
        int size = SerializedSize();
    }

    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
        CSGetLadderInfo parsedMessage = (CSGetLadderInfo)extensionRegistry;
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
    /// With nothing to validate, this is always true.
    /// </summary>
    public override bool IsInitialized() {
        return true;
    }
    #endregion
  }
}
