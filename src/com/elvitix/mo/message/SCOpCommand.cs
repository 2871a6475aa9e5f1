/*
 * Wraps a single OpCommand as field 1 and converts it to and from the protocol buffer wire format.
 * The OpCommand starts as an empty instance and is always sized and written. HasOp only decides
 * whether IsInitialized checks it. Setting the command through any alias flags presence and clears
 * the cached length.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;


namespace com.elvitix.mo.message {
  [Serializable]
  public class SCOpCommand : PacketDistributed {
    #region Fields
    public const int op_ = 1;
    bool hasOp;
    /// <summary>
    /// This starts as an empty instance rather than null, which is why SerializedSize and WriteTo
    /// can use it without a check.
    /// </summary>
    OpCommand op_1 = new OpCommand();
    int _serialized = -1;
    #endregion
    #region Constructors
    public SCOpCommand() {
    }
    #endregion
    #region Properties
    /// <summary>
    /// This alias and mOp and oprt below forward to HasOp and Op, so they share the same storage
    /// and the same cache reset.
    /// </summary>
    public bool have_oprt { get { return HasOp; } }
    public bool HasOp {
      get {
        return hasOp;
      }
    }
    public OpCommand mOp { get { return Op; } set { Op = value; } }
    public OpCommand oprt { get { return Op; } set { Op = value; } }
    public OpCommand Op {
      get {
        return op_1;
      }
      set {
        SetCommand(value);
      }
    }
    public void SetCommand(OpCommand 
        
        value) {
      hasOp = true;
      _serialized = -1;
      op_1 = value;
    }
    #endregion
    #region String methods
    
    #endregion
    #region Protocol buffer distributed methods
    public override int SerializedSize() {
      int size = _serialized;
      if (size != -1) return size;
      
      size = 0;
      {
        int h = Op.SerializedSize();
        // The size is 1 tag byte, the varint length and the body, so a 130-byte command takes 1 +
        // 2 + 130 = 133.
        size += CodedOutputStream.ComputeTagSize(1) + 
            CodedOutputStream.ComputeRawVarint32Size((uint) h) + h;
      }
      {
        _serialized = size;
      }
      return size;
    }
    public override void WriteTo(
        CodedOutputStream 
        
        output) {
      // Sizing first fills the cached lengths, so the length prefix below is read from the cache.
      int size = SerializedSize();
      {
        {
          output.WriteTag(1, WireFormat.WireType.LengthDelimited);
          output.WriteRawVarint32((uint) Op.SerializedSize());
          Op.WriteTo(output);
        }
      }
    }
    public override PacketDistributed MergeFrom(
        CodedInputStream 
        
        input,
        PacketDistributed _result) {
      SCOpCommand _ret = (SCOpCommand)_result;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {

          case 0: {
            return _ret;
          }
          // Tag 10 is field 1 as length-delimited (1 << 3 | 2); a later occurrence replaces the
          // earlier command.
          case 10: {
            OpCommand _1 = new OpCommand();
            input.ReadMessage(_1);
            _ret.Op = _1;
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      // An unset command is the empty default and is not validated.
      if (HasOp) {
        if (!Op.IsInitialized())
            return false;
      }
      return true;
    }
    
	#endregion
  }
}
