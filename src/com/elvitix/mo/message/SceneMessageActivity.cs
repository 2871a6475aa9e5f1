/*
 * Defines ActiveInfo, a record holding a name, a type and a contribution as optional fields 1 to
 * 3, and CSActiveFete, an empty request packet. Each ActiveInfo setter marks its field present and
 * resets the size cache that WriteTo reads first. This holds whether the setter is called
 * directly, through a lower-case alias or by MergeFrom.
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
  public class ActiveInfo : PacketDistributed {
    public const int NameFieldNumber = 1;
    public const int TypeFieldNumber = 2;
    private bool hasName;
    /// <summary>
    /// Defaults to the empty string but is written only when HasName is set, so an empty name that
    /// was set explicitly still costs two bytes: the tag and a zero length.
    /// </summary>
    private string name_ = "";
    public bool HasName {
      get { return hasName; }
    }
    public string name { get { return Name; } set { Name = value; } }
    public string Name {
      get { return name_; }
      set { SetName(value); }
    }
    public void SetName(string value) {
      hasName = true;
      memoizedSerializedSize = -1;
      name_ = value;
    }
    public const int ContributionFieldNumber = 3;
    private bool hasType;
    private int type_;
    public bool HasType {
      get { return hasType; }
    }
    public int type { get { return Type; } set { Type = value; } }
    public int Type {
      get { return type_; }
      set { SetType(value); }
    }
    public void SetType(int value) {
      hasType = true;
      memoizedSerializedSize = -1;
      type_ = value;
    }
    private bool hasContribution;
    private int contribution_;
    public bool HasContribution {
      get { return hasContribution; }
    }
    public int contribution { get { return Contribution; } set { Contribution = value; } }
    /// <summary>
    /// Inside this setter, value is the C# setter parameter and not the property, so the assignment
    /// stores the new number into Contribution.
    /// </summary>
    public int value { get { return Contribution; } set { Contribution = value; } }
    public int Contribution {
      get { return contribution_; }
      set { SetContribution(value); }
    }
    public void SetContribution(int value) {
      hasContribution = true;
      memoizedSerializedSize = -1;
      contribution_ = value;
    }
    private int memoizedSerializedSize = -1;
    
    /// <summary>
    /// Adds each present field's tag and encoded value; Name "ab", Type 3 and Contribution 200 give
    /// (1+1+2) + (1+1) + (1+2) = 9 bytes.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasName) {
        size += pb::CodedOutputStream.ComputeStringSize(1, Name);
      }
      if (HasType) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, Type);
      }
      if (HasContribution) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, Contribution);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasName) {
        output.WriteString(1, Name);
      }
      if (HasType) {
        output.WriteInt32(2, Type);
      }
      if (HasContribution) {
        output.WriteInt32(3, Contribution);
      }
    }
    
    /// <summary>
    /// Tags 10, 16 and 24 are fields 1 to 3 (field number times 8 plus wire type). A field repeated
    /// on the wire overwrites the earlier value. Placing default before the other cases has no
    /// effect in a C# switch.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed other) {
      ActiveInfo result = (ActiveInfo) other;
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
          case 10: {
            result.Name = input.ReadString();
            break;
          }
          case 16: {
            result.Type = input.ReadInt32();
            break;
          }
          case 24: {
            result.Contribution = input.ReadInt32();
            break;
          }
        }
      }
    }
    /// <summary>
    /// No field is required, so an ActiveInfo counts as valid even when it is empty.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }
  
  [global::System.SerializableAttribute()]
  public class CSActiveFete : PacketDistributed {
    private int memoizedSerializedSize = -1;
    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
    }
    
    /// <summary>
    /// CSActiveFete has no fields, so every tag is skipped and its encoded size stays 0.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed other) {
      CSActiveFete result = (CSActiveFete) other;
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
