/*
 * Describes one gang entry with an ID, a name, a fight value, a hit value and an avatar value,
 * encoded as protocol buffer fields 1 to 5. The alternate-named properties (gangid, gangName,
 * totalStrength, headpic_) forward to the main ones, so writing through them also marks presence
 * and clears the cached size. SerializedSize and WriteTo visit the same present fields in field
 * order, MergeFrom fills a target from tagged input, and IsInitialized requires all five fields.
 */
namespace com.elvitix.mo.message {
  
  [global::System.Serializable]
  public class GangBattleMatchNumberInfo : PacketDistributed {
    #region Properties
    /// <summary>
    /// These constants are the wire field numbers; each tag in MergeFrom is its field number
    /// shifted left three bits, plus the wire type.
    /// </summary>
    public const int IdFieldNumber = 1;
    public const int NAME = 2;
    public const int FIGHT = 3;
    public const int HIT = 4;
    public const int AvatarFieldNumber = 5;
    
    private bool hasId;
    private int id_;
    public bool hasID {
      get { return hasId; }
    }
    /// <summary>
    /// Alias for ID: get and set pass straight through, so both names share one presence flag and
    /// one cache reset.
    /// </summary>
    public int gangid { get { return ID; } set { ID = value; } }
    public int ID {
      get { return id_; }
      set { SetId(value); }
    }
    public void SetId(int value) {
      hasId = true;
      serializedSize = -1;
      id_ = value;
    }
    
    private bool hasName;
    /// <summary>
    /// Starts as an empty string, so name reads as non-null before any set, while hasname stays
    /// false and the field is left out of the output.
    /// </summary>
    private string name_ = string.Empty;
    public bool hasname {
      get { return hasName; }
    }
    public string gangName { get { return name; } set { name = value; } }
    public string name {
      get { return name_; }
      set { SetName(value); }
    }
    /// <summary>
    /// Setting an empty string still marks the field present, so it is written as a tag plus a zero
    /// length, 2 bytes in all.
    /// </summary>
    public void SetName(string value) {
      hasName = true;
      serializedSize = -1;
      name_ = value;
    }
    
    private bool hasFight;
    private int fight_;
    public bool hasfight {
      get { return hasFight; }
    }
    public int totalStrength { get { return fight; } set { fight = value; } }
    public int fight {
      get { return fight_; }
      set { SetFight(value); }
    }
    public void SetFight(int value) {
      hasFight = true;
      serializedSize = -1;
      fight_ = value;
    }
    
    private bool hasHit;
    private int hit_;
    public bool hashit {
      get { return hasHit; }
    }
    public int hit {
      get { return hit_; }
      set { SetHit(value); }
    }
    public void SetHit(int value) {
      hasHit = true;
      serializedSize = -1;
      hit_ = value;
    }
    
    private bool hasAvatar;
    private int avatar_;
    public bool hasAVATAR {
      get { return hasAvatar; }
    }
    public int headpic_ { get { return AVATAR; } set { AVATAR = value; } }
    public int AVATAR {
      get { return avatar_; }
      set { SetAvatar(value); }
    }
    public void SetAvatar(int value) {
      hasAvatar = true;
      serializedSize = -1;
      avatar_ = value;
    }
    
    private int serializedSize = -1;
    public override int SerializedSize() {
      int size = serializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (hasID) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, ID);
      }
      if (hasname) {
        // A string counts as tag plus a varint length plus its UTF-8 bytes; the name "Wolf" gives
        // 1 + 1 + 4 = 6 bytes.
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(2, name);
      }
      if (hasfight) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, fight);
      }
      if (hashit) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, hit);
      }
      if (hasAVATAR) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(5, AVATAR);
      }
      serializedSize = size;
      return size;
    }
    public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (hasID) {
        output.WriteInt32(1, ID);
      }
      if (hasname) {
        output.WriteString(2, name);
      }
      if (hasfight) {
        output.WriteInt32(3, fight);
      }
      if (hashit) {
        output.WriteInt32(4, hit);
      }
      if (hasAVATAR) {
        output.WriteInt32(5, AVATAR);
      }
    }
    
    public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed target) {
      GangBattleMatchNumberInfo message = (GangBattleMatchNumberInfo)target;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return message;
          }
          case 8: {
            message.ID = input.ReadInt32();
            break;
          }
          // Tag 18 is field 2 with the length-delimited wire type (2 << 3 | 2), the form strings
          // use; the other tags here are varint fields 1, 3, 4 and 5.
          case 18: {
            message.name = input.ReadString();
            break;
          }
          case 24: {
            message.fight = input.ReadInt32();
            break;
          }
          case 32: {
            message.hit = input.ReadInt32();
            break;
          }
          case 40: {
            message.AVATAR = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    /// <summary>
    /// Every one of the five fields must have been set or read; a message missing only the avatar
    /// reports false.
    /// </summary>
    public override bool IsInitialized() {
      if (!hasId) return false;
      if (!hasName) return false;
      if (!hasFight) return false;
      if (!hasHit) return false;
      if (!hasAvatar) return false;
      return true;
    }
    #endregion
    
  }
}
