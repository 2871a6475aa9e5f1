/*
 * Carries a single return code in field 1 and encodes and decodes it in the protocol buffer wire
 * format. SetRetCode flags presence and clears the cached size. SerializedSize and WriteTo emit
 * the field only when it is flagged. MergeFrom reads until the input ends, and the message counts
 * as initialized only once the code has been set.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;


namespace com.elvitix.mo.message {
  [Serializable]
  public class SCGodsWardChgCheck : PacketDistributed {
    #region Fields
    public const int retcode_ = 1;
    /// <summary>
    /// While this flag is false, the message encodes to 0 bytes.
    /// </summary>
    bool hasRetcode;
    int retcode_1;
    /// <summary>
    /// Cached encoded length, where -1 means not computed yet. It is reset when RetCode changes.
    /// </summary>
    int _serialized = -1;
    #endregion
    #region Constructors
    public SCGodsWardChgCheck() {
    }
    #endregion
    #region Properties
    public bool HasRetCode {
      get {
        return hasRetcode;
      }
    }
    public int retCode { get { return RetCode; } set { RetCode = value; } }
    public int RetCode {
      get {
        return retcode_1;
      }
      set {
        SetRetCode(value);
      }
    }
    public void SetRetCode(
        int 
        
        value) {
      hasRetcode = true;
      _serialized = -1;
      retcode_1 = value;
    }
    #endregion
    #region String methods
    #region Native interface
    #endregion
    #endregion
    #region Protocol buffer distributed methods
    public override int SerializedSize() {
      int size = _serialized;
      if (size != -1) return size;
      
      size = 0;
      if (HasRetCode) {
        // A code of 1 gives 2 bytes, tag 8 plus one varint byte; a negative code gives 11.
        size += CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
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
        if (HasRetCode) {
          output.WriteInt32(1, RetCode);
        }
      }
    }
    public override PacketDistributed MergeFrom(
        CodedInputStream 
        
        input,
        PacketDistributed _result) {
      SCGodsWardChgCheck _ret = (SCGodsWardChgCheck)_result;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {

          case 0: {
            return _ret;
          }
          case 8: {
            // A later occurrence of tag 8 overwrites the earlier value and sets the presence flag.
            _ret.RetCode = input.ReadInt32();
            break;
          }
          // Any other tag is skipped instead of rejected.
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      // This fails when no tag 8 was read or set, even if other tags were skipped.
      if (!hasRetcode) return false;
      return true;
    }
    
	#endregion
  }
}
