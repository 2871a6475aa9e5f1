/*
 * Carries a repeated int32 list, field 1, and encodes it for the protocol buffer wire format with
 * one tag per element rather than a packed block. Elements enter only through AddDrawAttIDArray,
 * which also drops the cached size. DrawAttIDArrayList hands out a read-only view.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
namespace com.elvitix.mo.message{
  [global::System.Serializable]
  public class CSSyncDrawAtt : PacketDistributed{
    #region Tags
    public const int DrawAttIDArrayFieldTag = 1;
    #endregion
    
    #region Constructors
    public CSSyncDrawAtt(){}
    private PopsicleList<int> drawAttIDArray_ = new PopsicleList<int>();
    public IList<int> DrawAttIDArrayList{
      get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(drawAttIDArray_); }
    }
    public int DrawAttIDArrayCount {
      get { return drawAttIDArray_.Count; }
    }
    public int GetDrawAttIDArray(int index) {
      return drawAttIDArray_[index];
    }
    
    public void AddDrawAttIDArray(int value) {
      drawAttIDArray_.Add(value);
      memoizedSerializedSize = -1;
    }
    #endregion
    
    #region Lite runtime methods
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        {
          int dataSize = 0;
          foreach (int element in DrawAttIDArrayList) {
            dataSize += CodedOutputStream.ComputeInt32SizeNoTag(element);
          }
          size += dataSize;
          // Every element carries its own one-byte tag for field 1, so the tag cost equals the
          // element count. For [3, 300] that is 3 data bytes plus 2 tag bytes, 5 in all; an empty
          // list gives 0.
          size += 1 * drawAttIDArray_.Count;
        }
        memoizedSerializedSize = size;
        return size;
    }
    
    public override void WriteTo(CodedOutputStream output) {
      int size = SerializedSize();
      if (drawAttIDArray_.Count > 0) {
        foreach (int element in DrawAttIDArrayList) {
          output.WriteInt32(1, element);
        }
      }
    }
    
    public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed builderResult){
      global::com.elvitix.mo.message.CSSyncDrawAtt output = (global::com.elvitix.mo.message.CSSyncDrawAtt) builderResult;
      
      while (true) {
            uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return output;
          }
            // Each tag 8 appends one value. Merging into an instance that already holds elements
            // keeps them and adds the new ones after.
            case 8: {
              output.AddDrawAttIDArray(input.ReadInt32());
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
