/*
 * Defines an empty protocol buffer message with no fields. It always sizes to 0 bytes and writes
 * nothing, and when read it skips every tag until the input ends. Its only state is the cached
 * length, which stays 0 once computed.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;


namespace com.elvitix.mo.message {
  [Serializable]
  public class SCPingRet : PacketDistributed {
    #region Fields
    int _serialized = -1;
    #endregion
    #region Constructors
    public SCPingRet() {
    }
    #endregion
    #region Properties
    #endregion
    #region String methods
    #region Native interface
    #endregion
    #endregion
    #region Protocol buffer distributed methods
    public override int SerializedSize() {
      int size = _serialized;
      if (size != -1) return size;
      
      // With no fields the size is always 0, and storing it lets later calls return early.
      size = 0;
      {
        _serialized = size;
      }
      return size;
    }
    public override void WriteTo(
        CodedOutputStream 
        
        output) {
      int size = SerializedSize();
      {
      }
    }
    public override PacketDistributed MergeFrom(
        CodedInputStream 
        
        input,
        PacketDistributed _result) {
      SCPingRet _ret = (SCPingRet)_result;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {

          case 0: {
            return _ret;
          }
          // Every tag the sender includes is skipped, so extra data does not make the read fail.
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      // There are no required or nested fields, so this is always true.
      return true;
    }
    
	#endregion
  }
}
