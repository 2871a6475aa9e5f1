/*
 * Wraps a single optional int32, field 1, for the protocol buffer wire format. Its setter raises
 * the presence flag and clears the cached size, and SerializedSize, WriteTo and MergeFrom all key
 * off that flag.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
namespace com.elvitix.mo.message{
  [global::System.Serializable]
  public class CSDrawCard : PacketDistributed{
    #region Tags
    public const int DrawIndexFieldTag = 1;
    #endregion
    
    #region Constructors
    public CSDrawCard(){}
    private bool hasDrawIndex;
    private int drawIndex_ = 0;
    public bool HasDrawIndex{
      get{ return hasDrawIndex; }
    }
   public int curTimes { get { return DrawIndex; } set { DrawIndex = value; } }
   public int DrawIndex {
      get { return drawIndex_; }
      set { SetDrawIndex(value); }
    }
    
    /// <summary>
    /// Raising the flag here is the only way field 1 gets written, even when the value is 0.
    /// </summary>
    public void SetDrawIndex(int value) {
      hasDrawIndex = true;
      memoizedSerializedSize = -1;
      drawIndex_ = value;
    }
    #endregion
    
    #region Lite runtime methods
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// An unset field gives size 0. DrawIndex 1 gives 2 bytes: one for tag 8 and one for the
    /// varint.
    /// </summary>
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasDrawIndex) {
          size += CodedOutputStream.ComputeInt32Size(1, DrawIndex);
        }
        memoizedSerializedSize = size;
        return size;
    }
    
    public override void WriteTo(CodedOutputStream output) {
      int size = SerializedSize();
      if (HasDrawIndex) {
        output.WriteInt32(1, DrawIndex);
      }
    }
    
    public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed builderResult){
      global::com.elvitix.mo.message.CSDrawCard output = (global::com.elvitix.mo.message.CSDrawCard) builderResult;
      
      while (true) {
            uint tag = input.ReadTag();
        // Tag 8 is field 1 as a varint. Tag 0 ends the loop and returns the same instance passed
        // in, and other tags are skipped.
        switch (tag) {
          case 0: {
            return output;
          }
            case 8: {
              output.DrawIndex = input.ReadInt32();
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
