/*
 * Carries one optional int32, field 1, exposed as Reset and the alias type, and encodes it with
 * the protocol buffer lite runtime. The value is sent only after a setter has run, so a fresh
 * instance serializes to zero bytes.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
namespace com.elvitix.mo.message{
  [global::System.Serializable]
  public class CSInDrawCard : PacketDistributed{
    #region Tags
    public const int ResetFieldTag = 1;
    #endregion
    
    #region Constructors
    public CSInDrawCard(){}
    private bool hasReset;
    private int reset_ = 0;
    public bool HasReset{
      get{ return hasReset; }
    }
   public int type { get { return Reset; } set { Reset = value; } }
   public int Reset {
      get { return reset_; }
      set { SetReset(value); }
    }
    
    /// <summary>
    /// Clearing the memoized size keeps SerializedSize from returning a count taken before this
    /// change.
    /// </summary>
    public void SetReset(int value) {
      hasReset = true;
      memoizedSerializedSize = -1;
      reset_ = value;
    }
    #endregion
    
    #region Lite runtime methods
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasReset) {
          size += CodedOutputStream.ComputeInt32Size(1, Reset);
        }
        memoizedSerializedSize = size;
        return size;
    }
    
    public override void WriteTo(CodedOutputStream output) {
      int size = SerializedSize();
      if (HasReset) {
        output.WriteInt32(1, Reset);
      }
    }
    
    public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed builderResult){
      global::com.elvitix.mo.message.CSInDrawCard output = (global::com.elvitix.mo.message.CSInDrawCard) builderResult;
      
      while (true) {
            uint tag = input.ReadTag();
        // Tag 8 (field 1, varint) goes through the Reset setter, which also raises the presence
        // flag. Later occurrences overwrite earlier ones, and unknown tags are skipped until tag 0
        // ends the input.
        switch (tag) {
          case 0: {
            return output;
          }
            case 8: {
              output.Reset = input.ReadInt32();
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
