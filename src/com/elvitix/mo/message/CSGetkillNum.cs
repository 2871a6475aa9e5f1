/*
 * A message with one required int32, Type, sent as field 1. Its setter marks presence and clears
 * the cached size. SerializedSize and WriteTo include the field only once it is set, and MergeFrom
 * restores it from tag 8.
 */
namespace com.elvitix.mo.message
{
  using pb = global::Google.ProtocolBuffers;
  using pbc = global::Google.ProtocolBuffers.Collections;
  using pbd = global::Google.ProtocolBuffers.Descriptors;
  using scg = global::System.Collections.Generic;
  
  [global::System.Serializable]
  public class CSGetkillNum : PacketDistributed {    
    #region Constants
    public const int kTypeFieldTag = 1;
    #endregion
    
    #region Fields
    /// <summary>
    /// Tells an unset Type apart from one set to 0, which both read as 0 through the getter.
    /// </summary>
    private bool hasType;
    private int type_;
    #endregion
    
    #region Constructors
    public CSGetkillNum() {}
    #endregion
    
    #region Properties
    
    public bool HasType {
      get { return hasType; }
    }
    public int Type {
      get { return type_; }
      set { SetType(value); }
    }
    public void SetType(int value) {
      hasType = true;
      // Makes the next SerializedSize recount with the new value.
      memoizedSerializedSize = -1;
      type_ = value;
    }
    
    #endregion
    
    #region Methods
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasType) {
        // Tag byte plus varint: Type 2 costs 2 bytes, and any negative Type costs 11, since int32
        // negatives are sign-extended to ten varint bytes.
        size += pb::CodedOutputStream.ComputeInt32Size(1, Type);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasType) {
        output.WriteInt32(1, Type);
      }
    }
    
    public override bool IsInitialized() {
      // Type is required, so the message stays incomplete until it is set.
      if (!HasType) return false;
      return true;
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSGetkillNum thisobject = (CSGetkillNum)extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return thisobject;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          // Tag 8 is field 1 as a varint. If Type appears more than once, the last occurrence
          // wins.
          case 8: {
            thisobject.Type = input.ReadInt32();
            break;
          }
        }
      }
    }
    #endregion
    
  }
}
