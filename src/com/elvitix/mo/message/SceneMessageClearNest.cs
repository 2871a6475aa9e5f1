/*
 * Two request packets with the same shape, each carrying only an optional NestIndex as field 1.
 * Setting the index marks it present and clears the cached size. SerializedSize and WriteTo
 * include the field only when it is present, and MergeFrom fills a passed-in instance from the
 * wire.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  #region Messages
  [global::System.SerializableAttribute()]
  public class CSGetClearNestInfo : PacketDistributed {
    public const int NestIndexFieldNumber = 1;
    private bool hasNestIndex;
    private int nestIndex_;
    private int memoizedSerializedSize = -1;
    public bool HasNestIndex {
      get { return hasNestIndex; }
    }
    public int NestIndex {
      get { return nestIndex_; }
      set { SetNestIndex(value); }
    }
    /// <summary>
    /// Even setting 0 marks the field present, so the field is then written as two bytes.
    /// </summary>
    public void SetNestIndex(int value) {
      hasNestIndex = true;
      memoizedSerializedSize = -1;
      nestIndex_ = value;
    }
    
    /// <summary>
    /// Counts tag plus varint: NestIndex 5 gives 1 + 1 = 2 bytes, while a negative index such as -1
    /// is sign-extended to a 10-byte varint and gives 11.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasNestIndex) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, NestIndex);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasNestIndex) {
        output.WriteInt32(1, NestIndex);
      }
    }
    
    /// <summary>
    /// Tag 8 is field 1 as a varint. Other tags are skipped and dropped, and tag 0 ends the loop,
    /// returning the same object that was passed in.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed other) {
      CSGetClearNestInfo result = (CSGetClearNestInfo) other;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            result.NestIndex = input.ReadInt32();
            break;
          }
        }
      }
    }
    /// <summary>
    /// The index is optional, so a request without it still reports itself as initialized.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }
  
  [global::System.SerializableAttribute()]
  public class CSGetNestReward : PacketDistributed {
    public const int NestIndexFieldNumber = 1;
    private bool hasNestIndex;
    private int nestIndex_;
    private int memoizedSerializedSize = -1;
    public bool HasNestIndex {
      get { return hasNestIndex; }
    }
    public int NestIndex {
      get { return nestIndex_; }
      set { SetNestIndex(value); }
    }
    public void SetNestIndex(int value) {
      hasNestIndex = true;
      memoizedSerializedSize = -1;
      nestIndex_ = value;
    }
    
    /// <summary>
    /// Same calculation as in CSGetClearNestInfo; an unset index yields 0 bytes, so an empty
    /// request has a zero-length body.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasNestIndex) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, NestIndex);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasNestIndex) {
        output.WriteInt32(1, NestIndex);
      }
    }
    
    /// <summary>
    /// The cast throws unless other is a CSGetNestReward. If field 1 appears more than once, the
    /// last value is kept.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed other) {
      CSGetNestReward result = (CSGetNestReward) other;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            result.NestIndex = input.ReadInt32();
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      return true;
    }
  }
  
  #endregion
}
#endregion Designer generated code
