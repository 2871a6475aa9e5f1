/*
 * Holds up to three optional int32 values (fields 1 to 3) and converts them to and from the
 * protocol buffer wire format for the PacketDistributed transport. Each value has a private
 * has-flag that its setter raises. SerializedSize counts only flagged fields, and WriteTo emits
 * only those, in field-number order. Every setter also clears the cached size, so the next
 * SerializedSize call recomputes it. MergeFrom fills a caller-supplied instance through the same
 * setters until the stream ends.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
namespace com.elvitix.mo.message{
  [global::System.Serializable]
  public class CSDraw : PacketDistributed{
    #region Tags
    public const int DrawTypeFieldTag = 1;
    public const int CountFieldTag = 2;
    public const int ImmolationFieldTag = 3;
    #endregion
    
    #region Constructors
    public CSDraw(){}
    private bool hasDrawType;
    private int drawType_ = 0;
    public bool HasDrawType{
      get{ return hasDrawType; }
    }
   public int DrawType {
      get { return drawType_; }
      set { SetDrawType(value); }
    }
    
    /// <summary>
    /// Calling this method, directly or through DrawType, is what makes field 1 appear on the wire.
    /// Assigning 0 still sets the flag, so a zero is sent rather than left out.
    /// </summary>
    public void SetDrawType(int value) {
      hasDrawType = true;
      memoizedSerializedSize = -1;
      drawType_ = value;
    }
    private bool hasCount;
    private int count_ = 0;
    public bool HasCount{
      get{ return hasCount; }
    }
   public int DrawCount { get { return Count; } set { Count = value; } }
   public int Count {
      get { return count_; }
      set { SetCount(value); }
    }
    
    public void SetCount(int value) {
      hasCount = true;
      memoizedSerializedSize = -1;
      count_ = value;
    }
    private bool hasImmolation;
    private int immolation_ = 0;
    /// <summary>
    /// Read-only alias of the presence flag for field 3, not of its value.
    /// </summary>
    public bool DrawWithImmoKey { get { return HasImmolation; } }
    public bool HasImmolation{
      get{ return hasImmolation; }
    }
   public int ImmorCount { get { return Immolation; } set { Immolation = value; } }
   public int Immolation {
      get { return immolation_; }
      set { SetImmolation(value); }
    }
    
    public void SetImmolation(int value) {
      hasImmolation = true;
      memoizedSerializedSize = -1;
      immolation_ = value;
    }
    #endregion
    
    #region Lite runtime methods
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Returns the cached byte count when it is not -1; otherwise it adds tag plus varint for each
    /// present field. For example, DrawType 5 and Count 300 give 2 + 3 = 5 bytes. A negative value
    /// costs 11 bytes because int32 negatives are encoded as ten-byte varints.
    /// </summary>
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasDrawType) {
          size += CodedOutputStream.ComputeInt32Size(1, DrawType);
        }
        if (HasCount) {
          size += CodedOutputStream.ComputeInt32Size(2, Count);
        }
        if (HasImmolation) {
          size += CodedOutputStream.ComputeInt32Size(3, Immolation);
        }
        memoizedSerializedSize = size;
        return size;
    }
    
    public override void WriteTo(CodedOutputStream output) {
      int size = SerializedSize();
      if (HasDrawType) {
        output.WriteInt32(1, DrawType);
      }
      if (HasCount) {
        output.WriteInt32(2, Count);
      }
      if (HasImmolation) {
        output.WriteInt32(3, Immolation);
      }
    }
    
    public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed builderResult){
      global::com.elvitix.mo.message.CSDraw output = (global::com.elvitix.mo.message.CSDraw) builderResult;
      
      while (true) {
            uint tag = input.ReadTag();
        // Tags 8, 16 and 24 are fields 1, 2 and 3 with the varint wire type. A 0 tag marks the end
        // of input, and any other tag is skipped so the remaining fields still parse. A repeated
        // field number overwrites the earlier value.
        switch (tag) {
          case 0: {
            return output;
          }
            case 8: {
              output.DrawType = input.ReadInt32();
              break;
            }
            case 16: {
              output.Count = input.ReadInt32();
              break;
            }
            case 24: {
              output.Immolation = input.ReadInt32();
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
