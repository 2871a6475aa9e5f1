/*
 * Wraps one required int as field 1 of a protocol buffer message. Setting it through SkillID or
 * the skillId alias marks it present and clears the cached size. SerializedSize and WriteTo
 * include it only when it is present, and MergeFrom reads it from tag 8 into the given instance.
 * IsInitialized reports false until the field is set.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class CSLevelupSkill : PacketDistributed {
    
    public const int SkillIDFieldNumber = 1;
    private bool hasSkillID;
    private int skillID_;
    private int memoizedSerializedSize = -1;
    
    public CSLevelupSkill() {
      }
    
    public bool HasSkillID {
      get { return hasSkillID; }
    }
    /// <summary>
    /// skillId forwards to SkillID, so both names share one field and one presence flag.
    /// </summary>
    public int skillId { get { return SkillID; } set { SkillID = value; } }
    public int SkillID {
      get { return skillID_; }
      set { SetSkillID(value); }
    }
    public void SetSkillID(int value) {
      hasSkillID = true;
      memoizedSerializedSize = -1;
      skillID_ = value;
    }
    
    /// <summary>
    /// Example: SkillID 127 costs 1 tag byte + 1 varint byte = 2, and SkillID 128 costs 3, because
    /// varints carry 7 bits per byte.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasSkillID) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, SkillID);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasSkillID) {
        output.WriteInt32(1, SkillID);
      }
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed msg) {
      CSLevelupSkill result = (CSLevelupSkill) msg;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          // Tag 8 is field 1, varint. If it appears more than once, the last value is kept.
          case 8: {
            result.SkillID = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// The field is required, so a message decoded without tag 8, or never set, is rejected here.
    /// </summary>
    public override bool IsInitialized() {
      if (!HasSkillID) return false;
      return true;
    }
  }
  #endregion
}
