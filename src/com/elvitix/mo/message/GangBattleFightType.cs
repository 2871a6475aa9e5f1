/*
 * A message of five required fields: int32 fields 1 to 4 (Id, Type, Value1, Value2) and string
 * field 5 (Value3), each with a presence flag. Alias properties forward to these, so writing an
 * alias runs the same Set method, marks the field present and clears the cached size.
 * SerializedSize and WriteTo visit present fields in field-number order, and MergeFrom maps tags
 * 8, 16, 24, 32 and 42 back onto them.
 */
namespace com.elvitix.mo.message
{
  using pb = global::Google.ProtocolBuffers;
  using pbc = global::Google.ProtocolBuffers.Collections;
  using pbd = global::Google.ProtocolBuffers.Descriptors;
  using scg = global::System.Collections.Generic;
  
  [global::System.Serializable]
  public class GangBattleFightType : PacketDistributed {    
    #region Constants
    public const int kIdFieldTag = 1;
    public const int kTypeFieldTag = 2;
    public const int kValue1FieldTag = 3;
    public const int kValue2FieldTag = 4;
    public const int kValue3FieldTag = 5;
    #endregion
    
    #region Fields
    private bool hasId;
    private int id_;
    private bool hasType;
    private int type_;
    private bool hasValue1;
    private int value1_;
    private bool hasValue2;
    private int value2_;
    private bool hasValue3;
    private string value3_ = string.Empty;
    #endregion
    
    #region Constructors
    public GangBattleFightType() {}
    #endregion
    
    #region Properties
    
    public bool HasId {
      get { return hasId; }
    }
    // A boost entry: its id is the action type sent, Value2 its price and Value3 the strength it adds.
    public int type { get { return Id; } }
    /// <summary>
    /// num and value have getters only, so fields 4 and 5 cannot be assigned through these two
    /// names.
    /// </summary>
    public int num { get { return Value2; } }
    public string value { get { return Value3; } }
    public int Id {
      get { return id_; }
      // In this setter and every other one here, value is the setter argument, which hides the
      // value property declared above.
      set { SetId(value); }
    }
    public void SetId(int value) {
      hasId = true;
      // Every Set method clears the cache in the same way, so any of the five fields changing
      // forces a recount.
      memoizedSerializedSize = -1;
      id_ = value;
    }
    
    public bool HasType {
      get { return hasType; }
    }
    /// <summary>
    /// broadcast_id and show_type are two names for field 2. Assigning either one changes what the
    /// other reads and what Type reads.
    /// </summary>
    public int broadcast_id { get { return Type; } set { Type = value; } }
    public int show_type { get { return Type; } set { Type = value; } }
    public int Type {
      get { return type_; }
      set { SetType(value); }
    }
    public void SetType(int value) {
      hasType = true;
      memoizedSerializedSize = -1;
      type_ = value;
    }
    
    public bool HasValue1 {
      get { return hasValue1; }
    }
    /// <summary>
    /// Read-write alias for Value1. Assigning it runs SetValue1, so field 3 becomes present.
    /// </summary>
    public int iConfigValue { get { return Value1; } set { Value1 = value; } }
    // A row's second value: a battle day's weekday beside its start (Value1), a rate's part beside its whole.
    public int iValue { get { return Value2; } set { Value2 = value; } }
    public int Value1 {
      get { return value1_; }
      set { SetValue1(value); }
    }
    public void SetValue1(int value) {
      hasValue1 = true;
      memoizedSerializedSize = -1;
      value1_ = value;
    }
    
    public bool HasValue2 {
      get { return hasValue2; }
    }
    public int Value2 {
      get { return value2_; }
      set { SetValue2(value); }
    }
    public void SetValue2(int value) {
      hasValue2 = true;
      memoizedSerializedSize = -1;
      value2_ = value;
    }
    
    public bool HasValue3 {
      get { return hasValue3; }
    }
    /// <summary>
    /// desc, value and Value3 all read the same string, but only desc and Value3 can assign it.
    /// </summary>
    public string desc { get { return Value3; } set { Value3 = value; } }
    public string Value3 {
      get { return value3_; }
      set { SetValue3(value); }
    }
    public void SetValue3(string value) {
      hasValue3 = true;
      memoizedSerializedSize = -1;
      value3_ = value;
    }
    
    #endregion
    
    #region Methods
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasId) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, Id);
      }
      if (HasType) {
        // Each present int32 adds a tag byte plus its varint: Type 3 adds 2 bytes and Value1 1000
        // adds 3.
        size += pb::CodedOutputStream.ComputeInt32Size(2, Type);
      }
      if (HasValue1) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, Value1);
      }
      if (HasValue2) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, Value2);
      }
      if (HasValue3) {
        // A tag byte, a varint length, then the UTF-8 bytes: "ab" takes 1 + 1 + 2 = 4.
        size += pb::CodedOutputStream.ComputeStringSize(5, Value3);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasId) {
        output.WriteInt32(1, Id);
      }
      if (HasType) {
        output.WriteInt32(2, Type);
      }
      if (HasValue1) {
        output.WriteInt32(3, Value1);
      }
      if (HasValue2) {
        output.WriteInt32(4, Value2);
      }
      if (HasValue3) {
        output.WriteString(5, Value3);
      }
    }
    
    /// <summary>
    /// All five flags must be set. An int set to 0 still passes, because presence comes from the
    /// flag and not from the stored value.
    /// </summary>
    public override bool IsInitialized() {
      if (!HasId) return false;
      if (!HasType) return false;
      if (!HasValue1) return false;
      if (!HasValue2) return false;
      if (!HasValue3) return false;
      return true;
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      GangBattleFightType thisobject = (GangBattleFightType)extensionRegistry;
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
          case 8: {
            thisobject.Id = input.ReadInt32();
            break;
          }
          case 16: {
            thisobject.Type = input.ReadInt32();
            break;
          }
          case 24: {
            thisobject.Value1 = input.ReadInt32();
            break;
          }
          case 32: {
            thisobject.Value2 = input.ReadInt32();
            break;
          }
          // Tag 42 is field 5 with wire type 2 (5 << 3 | 2), the length-prefixed string. Tags 8 to
          // 32 step by 8 for the varint fields 1 to 4.
          case 42: {
            thisobject.Value3 = input.ReadString();
            break;
          }
        }
      }
    }
    #endregion
    
  }
}
