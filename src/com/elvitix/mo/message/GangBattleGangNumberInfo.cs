/*
 * A message of two strings and two int32 values: Name (field 1), GangFight (2), Title (3) and
 * Contribution (4). Each setter raises a presence flag and clears the cached size. SerializedSize
 * and WriteTo cover only flagged fields, in field order, and MergeFrom reads them back from tags
 * 10, 16, 26 and 32. IsInitialized requires Name, GangFight and Title, while Contribution may be
 * left out.
 */
namespace com.elvitix.mo.message
{
  using pb = global::Google.ProtocolBuffers;
  using pbc = global::Google.ProtocolBuffers.Collections;
  using pbd = global::Google.ProtocolBuffers.Descriptors;
  using scg = global::System.Collections.Generic;
  
  [global::System.Serializable]
  public class GangBattleGangNumberInfo : PacketDistributed {    
    #region Constants
    public const int kNameFieldTag = 1;
    public const int kGangFightFieldTag = 2;
    public const int kTitleFieldTag = 3;
    public const int kContributionFieldTag = 4;
    #endregion
    
    #region Fields
    private bool hasName;
    private string name_ = string.Empty;
    /// <summary>
    /// Presence flag for field 2, raised only by SetFight, which the GangFight setter calls.
    /// </summary>
    private bool hasGangFight;
    private int gangFight_;
    private bool hasTitle;
    private string title_ = string.Empty;
    /// <summary>
    /// This flag only decides whether field 4 is encoded; IsInitialized never reads it.
    /// </summary>
    private bool hasContribution;
    private int contribution_;
    #endregion
    
    #region Constructors
    public GangBattleGangNumberInfo() {}
    #endregion
    
    #region Properties
    
    public bool HasName {
      get { return hasName; }
    }
    public string Name {
      get { return name_; }
      set { SetName(value); }
    }
    public void SetName(string value) {
      hasName = true;
      // As in the other Set methods, clearing the cache makes a longer or shorter name change the
      // next measured size.
      memoizedSerializedSize = -1;
      name_ = value;
    }
    
    public bool HasGangFight {
      get { return hasGangFight; }
    }
    public int GangFight {
      get { return gangFight_; }
      set { SetFight(value); }
    }
    public void SetFight(int value) {
      hasGangFight = true;
      memoizedSerializedSize = -1;
      gangFight_ = value;
    }
    
    public bool HasTitle {
      get { return hasTitle; }
    }
    public string Title {
      get { return title_; }
      set { SetTitle(value); }
    }
    public void SetTitle(string value) {
      hasTitle = true;
      memoizedSerializedSize = -1;
      title_ = value;
    }
    
    public bool HasContribution {
      get { return hasContribution; }
    }
    public int Contribution {
      get { return contribution_; }
      set { SetContribution(value); }
    }
    public void SetContribution(int value) {
      hasContribution = true;
      memoizedSerializedSize = -1;
      contribution_ = value;
    }
    
    #endregion
    
    #region Methods
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasName) {
        // A string costs a tag byte, a varint length and its UTF-8 bytes, so a 3-byte name takes
        // 5.
        size += pb::CodedOutputStream.ComputeStringSize(1, Name);
      }
      if (HasGangFight) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, GangFight);
      }
      if (HasTitle) {
        size += pb::CodedOutputStream.ComputeStringSize(3, Title);
      }
      if (HasContribution) {
        // Int32 fields cost a tag byte plus the varint: a contribution of 200 needs 2 varint
        // bytes, 3 bytes in all.
        size += pb::CodedOutputStream.ComputeInt32Size(4, Contribution);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasName) {
        output.WriteString(1, Name);
      }
      if (HasGangFight) {
        output.WriteInt32(2, GangFight);
      }
      if (HasTitle) {
        output.WriteString(3, Title);
      }
      if (HasContribution) {
        output.WriteInt32(4, Contribution);
      }
    }
    
    /// <summary>
    /// Checks fields 1 to 3 only, so a message without Contribution still counts as complete and
    /// reads 0 for it after decoding.
    /// </summary>
    public override bool IsInitialized() {
      if (!HasName) return false;
      if (!HasGangFight) return false;
      if (!HasTitle) return false;
      return true;
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      GangBattleGangNumberInfo thisobject = (GangBattleGangNumberInfo)extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return thisobject;
          }
          // Any tag not listed is skipped and not stored, so re-encoding this object drops that
          // field.
          default: {
            input.SkipField(tag);
            break;
          }
          // Tags 10 and 26 are the length-delimited strings of fields 1 and 3 (wire type 2). Tags
          // 16 and 32 are the varints of fields 2 and 4.
          case 10: {
            thisobject.Name = input.ReadString();
            break;
          }
          case 16: {
            thisobject.GangFight = input.ReadInt32();
            break;
          }
          case 26: {
            thisobject.Title = input.ReadString();
            break;
          }
          case 32: {
            thisobject.Contribution = input.ReadInt32();
            break;
          }
        }
      }
    }
    #endregion
    
  }
}
