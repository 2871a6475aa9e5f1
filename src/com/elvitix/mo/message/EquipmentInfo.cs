/*
 * Describes one piece of equipment as a protocol-buffer message with eight optional fields, three
 * of them strings, and converts it to and from the wire format. Each field has a presence flag set
 * by its setter. Many alias properties forward reads and writes to the eight canonical ones, so
 * writing through any of them marks the field present and clears the cached size. SerializedSize
 * caches the encoded length, WriteTo emits present fields in field-number order, and MergeFrom
 * fills an existing instance through the setters. DrawRewardItem nests an instance as its field 4.
 */
namespace com.elvitix.mo.message
  {

    [global::System.Serializable]
    public class EquipmentInfo : PacketDistributed {
      #region Nested Types
      #endregion

      #region Events
      #endregion

      #region Events Trigger Methods
      #endregion

      #region Constructors
      
      #endregion

      #region Singleton
      #endregion

      #region Fields
      private int memoizedSerializedSize = -1;
      #endregion

      #region Field Names
      /// <summary>
      /// Fields 1, 3 and 7 are length-delimited strings (wire type 2); the rest are int32 varints.
      /// This is why MergeFrom matches 10, 26 and 58 for those three.
      /// </summary>
      public const int kIdFieldNumber = 1;
      public const int kEquipIDFieldNumber = 2;
      public const int kAffixJsonFieldNumber = 3;
      public const int kLevelFieldNumber = 4;
      public const int kHeroIDFieldNumber = 5;
      public const int kEnchantLVFieldNumber = 6;
      public const int kGemFieldNumber = 7;
      public const int kTypeFieldNumber = 8;
      #endregion

      //base procedure
      /// <summary>One message is one piece of equipment.</summary>
      public int count { get { return 1; } }
      public EquipmentInfo() {
      }

      #region Properties
      // Id
      private bool hasId;
      /// <summary>
      /// Starts as string.Empty, so Id and its seven aliases read "" until set. The value is not
      /// encoded until hasId is true.
      /// </summary>
      private string id_ = string.Empty;
      public bool HasId {
        get{ return hasId; }
      }
      /// <summary>
      /// All seven names forward to Id and through it to SetId.
      /// </summary>
      public string oID { get { return Id; } set { Id = value; } }
      public string mUDID { get { return Id; } set { Id = value; } }
      public string UID { get { return Id; } set { Id = value; } }
      public string uniqueId { get { return Id; } set { Id = value; } }
      public string uid { get { return Id; } set { Id = value; } }
      public string _id_str { get { return Id; } set { Id = value; } }
      public string idForClient { get { return Id; } set { Id = value; } }
      public string Id {
        get {
          return id_;
        }
        set {
          SetId(value);
        }
      }
      
      public void SetId(string value) {
        hasId = true;
        memoizedSerializedSize = -1;
        id_ = value;
      }

      // EquipID
      private bool hasEquipID;
      private int equipID_;
      public bool HasEquipID {
        get{ return hasEquipID; }
      }
      /// <summary>
      /// All nine names forward to EquipID. C# is case-sensitive, so EquipId, equipId and EquipID
      /// are three distinct members over the same value. Name here is an int, not a string.
      /// </summary>
      public int templateID { get { return EquipID; } set { EquipID = value; } }
      public int itemId { get { return EquipID; } set { EquipID = value; } }
      public int dataID { get { return EquipID; } set { EquipID = value; } }
      public int EquipId { get { return EquipID; } set { EquipID = value; } }
      public int equipId { get { return EquipID; } set { EquipID = value; } }
      public int dbID { get { return EquipID; } set { EquipID = value; } }
      public int mID { get { return EquipID; } set { EquipID = value; } }
      public int Name { get { return EquipID; } set { EquipID = value; } }
      public int sid { get { return EquipID; } set { EquipID = value; } }
      public int EquipID {
        get {
          return equipID_;
        }
        set {
          SetEquipID(value);
        }
      }
      
      public void SetEquipID(int value) {
        hasEquipID = true;
        memoizedSerializedSize = -1;
        equipID_ = value;
      }
        
      // AffixJson
      private bool hasAffixJson;
  	  /// <summary>
  	  /// The class stores this string as given and never parses it. It is encoded as a UTF-8 string
  	  /// under field 3.
  	  /// </summary>
  	  private string affixJson_ = string.Empty;
      public bool HasAffixJson {
        get{ return hasAffixJson; }
      }
      public string itemJsonStr { get { return AffixJson; } set { AffixJson = value; } }
      public string mXilian { get { return AffixJson; } set { AffixJson = value; } }
      public string Xilian { get { return AffixJson; } set { AffixJson = value; } }
      public string AffixJson {
        get {
          return affixJson_;
        }
        set {
          SetAffixJson(value);
        }
      }
      
      public void SetAffixJson(string value) {
        hasAffixJson = true;
        memoizedSerializedSize = -1;
        affixJson_ = value;
      }
            
      // Level
      private bool hasLevel;
      private int level_;
      public bool HasLevel {
        get{ return hasLevel; }
      }
      public int refineLevel { get { return Level; } set { Level = value; } }
      public int mLevel { get { return Level; } set { Level = value; } }
      public int Level {
        get {
          return level_;
        }
        set {
          SetLevel(value);
        }
      }
      
      public void SetLevel(int value) {
        hasLevel = true;
        memoizedSerializedSize = -1;
        level_ = value;
      }
      
      // HeroID
      private bool hasHeroID;
      private int heroID_;
      public bool HasHeroID {
        get{ return hasHeroID; }
      }
      /// <summary>
      /// All four names forward to HeroID and set the same presence flag.
      /// </summary>
      public int actorIndex { get { return HeroID; } set { HeroID = value; } }
      public int producingPosition { get { return HeroID; } set { HeroID = value; } }
      public int personId { get { return HeroID; } set { HeroID = value; } }
      public int postion { get { return HeroID; } set { HeroID = value; } }
      public int HeroID {
        get {
          return heroID_;
        }
        set {
          SetHeroID(value);
        }
      }
      
      public void SetHeroID(int value) {
        hasHeroID = true;
        memoizedSerializedSize = -1;
        heroID_ = value;
      }
      
      // EnchantLV
      private bool hasEnchantLV;
      private int enchantLV_;
      public bool HasEnchantLV {
        get{ return hasEnchantLV; }
      }
      public int forgelv { get { return EnchantLV; } set { EnchantLV = value; } }
      public int EnchantLV {
        get {
          return enchantLV_;
        }
        set {
          SetEnchantLV(value);
        }
      }
      
      public void SetEnchantLV(int value) {
        hasEnchantLV = true;
        memoizedSerializedSize = -1;
        enchantLV_ = value;
      }
      
      // Gem
      private bool hasGem;
  	  private string gem_ = string.Empty;
      public bool HasGem {
        get{ return hasGem; }
      }
      public string gems { get { return Gem; } set { Gem = value; } }
      public string mGem { get { return Gem; } set { Gem = value; } }
      public string Gem {
        get {
          return gem_;
        }
        set {
          SetGem(value);
        }
      }
      
      public void SetGem(string value) {
        hasGem = true;
        memoizedSerializedSize = -1;
        gem_ = value;
      }

      // Type: the piece's corps (its job), which names what breaking it up gives
      private bool hasType;
      private int type_;
      public bool HasType {
        get{ return hasType; }
      }
      /// <summary>
      /// Field 8 has no SetX method; this setter does the flag and cache work inline. MergeFrom's
      /// case 64 assigns through it, so a read value also marks the field present.
      /// </summary>
      public int type {
        get {
          return type_;
        }
        set {
          hasType = true;
          memoizedSerializedSize = -1;
          type_ = value;
        }
      }
      #endregion

      /// <summary>
      /// Three of the eight fields are strings; ComputeStringSize counts their UTF-8 bytes plus the
      /// tag and length.
      /// </summary>
      public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) {
          return size;
        }

        // Example: with Id = "abc", EquipID = 1001 and Level = 5 set, Id costs 1 tag + 1 length +
        // 3 bytes = 5. EquipID, being at least 128 but below 16384, needs a 2-byte varint plus a
        // tag, 3 bytes. Level costs 1 + 1 = 2. The total is 10.
        size = 0;
        if (HasId) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(1, Id);
        }
        if (HasEquipID) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, EquipID);
        }
        if (HasAffixJson) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(3, AffixJson);
        }
        if (HasLevel) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, Level);
        }
        if (HasHeroID) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(5, HeroID);
        }
        if (HasEnchantLV) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(6, EnchantLV);
        }
        if (HasGem) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(7, Gem);
        }
        if (HasType) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(8, type);
        }
        memoizedSerializedSize = size;
        return size;
      }
      /// <summary>
      /// Writes the same present fields SerializedSize counts, in ascending field number.
      /// </summary>
      public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
        int size = SerializedSize();
        if (HasId) {
          output.WriteString(1, Id);
        }
        if (HasEquipID) {
          output.WriteInt32(2, EquipID);
        }
        if (HasAffixJson) {
          output.WriteString(3, AffixJson);
        }
        if (HasLevel) {
          output.WriteInt32(4, Level);
        }
        if (HasHeroID) {
          output.WriteInt32(5, HeroID);
        }
        if (HasEnchantLV) {
          output.WriteInt32(6, EnchantLV);
        }
        if (HasGem) {
          output.WriteString(7, Gem);
        }
        if (HasType) {
          output.WriteInt32(8, type);
        }
      }

      /// <summary>
      /// There is no cache reset here, because every case assigns through a setter that clears the
      /// cached size itself. Fields absent from the input keep their previous values in t.
      /// </summary>
      public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed t) {
        EquipmentInfo result = (EquipmentInfo)t;
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return result;
            }
            // Tag 10 is field 1 (1<<3 = 8) plus wire type 2 for a string.
            case 10: {
              result.Id = input.ReadString();
              break;
            }
            case 16: {
              result.EquipID = input.ReadInt32();
              break;
            }
            case 26: {
              result.AffixJson = input.ReadString();
              break;
            }
            case 32: {
              result.Level = input.ReadInt32();
              break;
            }
            case 40: {
              result.HeroID = input.ReadInt32();
              break;
            }
            case 48: {
              result.EnchantLV = input.ReadInt32();
              break;
            }
            // Tag 58 is field 7 (7<<3 = 56) plus wire type 2.
            case 58: {
              result.Gem = input.ReadString();
              break;
            }
            case 64: {
              result.type = input.ReadInt32();
              break;
            }
            // Any tag not listed has its payload skipped, so data from unknown fields is dropped
            // rather than kept.
            default: { input.SkipField(tag); break; }
          }
        }
      }
      
      /// <summary>
      /// No field of this message is required, so any instance passes.
      /// </summary>
      public override bool IsInitialized() {
        return true;
      }
    }
  }
