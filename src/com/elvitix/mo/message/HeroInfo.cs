/*
 * Holds one hero's record as a protocol-buffer message with nine optional fields and converts it
 * to and from the wire format. The fields are id, experience, level, skill levels, skill points,
 * star, an equipment string, star map and Citta. A block of alias properties at the top exposes
 * these fields under other names, several of them read-only. Three plain public ints sit alongside
 * and are never encoded. Setters mark a field present and clear the cached size. SerializedSize
 * caches the encoded length, WriteTo emits present fields in field-number order, and MergeFrom
 * fills an existing instance through the setters.
 */
namespace com.elvitix.mo.message
  {

    [global::System.Serializable]
    public class HeroInfo : PacketDistributed {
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
      public const int kHeroIdFieldNumber = 1;
      public const int kExpFieldNumber = 2;
      public const int kHeroLevelFieldNumber = 3;
      public const int kSkillLevelsFieldNumber = 4;
      public const int kSkillPointFieldNumber = 5;
      public const int kStarFieldNumber = 6;
      public const int kEquipsFieldNumber = 7;
      public const int kStarMapFieldNumber = 8;
      public const int kCittaFieldNumber = 9;
      #endregion

      //base procedure
      public HeroInfo() {
      }

      #region Properties
      // The names callers read these fields under.
      public int heroId { get { return HeroId; } set { HeroId = value; } }
      /// <summary>
      /// heroId, HeroID, actorId, id, HeroBinID, mID, Id and version all read and write HeroId.
      /// Assigning any of them goes through SetHeroId and marks field 1 present.
      /// </summary>
      public int HeroID { get { return HeroId; } set { HeroId = value; } }
      public int actorId { get { return HeroId; } set { HeroId = value; } }
      public int id { get { return HeroId; } set { HeroId = value; } }
      public int HeroBinID { get { return HeroId; } set { HeroId = value; } }
      public int mID { get { return HeroId; } set { HeroId = value; } }
      public int Id { get { return HeroId; } set { HeroId = value; } }
      public int version { get { return HeroId; } set { HeroId = value; } }
      /// <summary>
      /// These five, plus stareLv further down, read and write Star, field 6. Writing any of them
      /// marks that field present.
      /// </summary>
      public int star { get { return Star; } set { Star = value; } }
      public int Quality { get { return Star; } set { Star = value; } }
      public int mQuality { get { return Star; } set { Star = value; } }
      public int templateId { get { return Star; } set { Star = value; } }
      public int proto { get { return Star; } set { Star = value; } }
      /// <summary>
      /// These five names all read and write HeroLevel, field 3.
      /// </summary>
      public int level { get { return HeroLevel; } set { HeroLevel = value; } }
      public int Level { get { return HeroLevel; } set { HeroLevel = value; } }
      public int mLevel { get { return HeroLevel; } set { HeroLevel = value; } }
      public int baseLV { get { return HeroLevel; } set { HeroLevel = value; } }
      public int weaponProto { get { return HeroLevel; } set { HeroLevel = value; } }
      public int exp { get { return Exp; } set { Exp = value; } }
      /// <summary>
      /// These four names all read and write Equips, field 7, as does Momentum below.
      /// </summary>
      public string equipStr { get { return Equips; } set { Equips = value; } }
      public string Equipment { get { return Equips; } set { Equips = value; } }
      public string mEquipStrs { get { return Equips; } set { Equips = value; } }
      public string equipments { get { return Equips; } set { Equips = value; } }
      /// <summary>
      /// These four report HasEquips. It turns true at the first set, even with an empty string,
      /// and nothing in this class turns it back to false.
      /// </summary>
      public bool isUpdateEquip { get { return HasEquips; } }
      public bool HasEquipment { get { return HasEquips; } }
      public bool mIsEquip { get { return HasEquips; } }
      public bool isReal { get { return HasEquips; } }
      /// <summary>
      /// cittaCode and starLevel write through to Citta and StarMap. Their has-properties report
      /// the matching presence flags.
      /// </summary>
      public int cittaCode { get { return Citta; } set { Citta = value; } }
      public bool hasCittaCode { get { return HasCitta; } }
      public int starLevel { get { return StarMap; } set { StarMap = value; } }
      public bool hasStarLevel { get { return HasStarMap; } }
      // The worn equipment, kept by the hero list until the bag has come.
      public string Momentum { get { return Equips; } set { Equips = value; } }
      // the hero's quality (its star) and level, as ActorData.UpdateInfo reads them
      public bool hasMprogress { get { return HasStar; } }
      /// <summary>
      /// mprogress, prolev and cpt have no setter, so they can only be read. Changes must go
      /// through Star, HeroLevel and SkillPoint.
      /// </summary>
      public int mprogress { get { return Star; } }
      public bool hasProlev { get { return HasHeroLevel; } }
      public int prolev { get { return HeroLevel; } }
      // the hero's spare skill points
      public bool hasCpt { get { return HasSkillPoint; } }
      public int cpt { get { return SkillPoint; } }
      // Values this message does not carry; they keep their defaults.
      public int fashionId;
      public int blood;
      public int lifeValue;
      public int stareLv { get { return Star; } set { Star = value; } }
      /// <summary>
      /// talentLevel has no setter and reads "" until SkillLevels has been set.
      /// </summary>
      public string talentLevel { get { return SkillLevels; } }

      // HeroId
      private bool hasHeroId;
      private int heroId_;
      public bool HasHeroId {
        get{ return hasHeroId; }
      }
      public int HeroId {
        get {
          return heroId_;
        }
        set {
          SetHeroId(value);
        }
      }
      
      public void SetHeroId(int value) {
        hasHeroId = true;
        memoizedSerializedSize = -1;
        heroId_ = value;
      }
      
      // Exp
      public bool hasExp;
      private int exp_;
      public bool HasExp {
        get{ return hasExp; }
      }
      public int Exp {
        get {
          return exp_;
        }
        set {
          SetExp(value);
        }
      }
      
      public void SetExp(int value) {
        hasExp = true;
        memoizedSerializedSize = -1;
        exp_ = value;
      }
      
      // HeroLevel
      private bool hasHeroLevel;
      private int heroLevel_;
      public bool HasHeroLevel {
        get{ return hasHeroLevel; }
      }
      public int HeroLevel {
        get {
          return heroLevel_;
        }
        set {
          SetHeroLevel(value);
        }
      }
      
      public void SetHeroLevel(int value) {
        hasHeroLevel = true;
        memoizedSerializedSize = -1;
        heroLevel_ = value;
      }
      
      // SkillLevels
      private bool hasSkillLevels;
  	  /// <summary>
  	  /// Starts as string.Empty, so SkillLevels and talentLevel read "" until set. The string is
  	  /// encoded under field 4 only when hasSkillLevels is true.
  	  /// </summary>
  	  private string skillLevels_ = string.Empty;
      public bool HasSkillLevels {
        get{ return hasSkillLevels; }
      }
      public string SkillLevels {
        get {
          return skillLevels_;
        }
        set {
          SetSkillLevels(value);
        }
      }
      
      public void SetSkillLevels(string value) {
        hasSkillLevels = true;
        memoizedSerializedSize = -1;
        skillLevels_ = value;
      }
      
      // SkillPoint
      private bool hasSkillPoint;
      private int skillPoint_;
      public bool HasSkillPoint {
        get{ return hasSkillPoint; }
      }
      public int SkillPoint {
        get {
          return skillPoint_;
        }
        set {
          SetSkillPoint(value);
        }
      }
      
      public void SetSkillPoint(int value) {
        hasSkillPoint = true;
        memoizedSerializedSize = -1;
        skillPoint_ = value;
      }
      
      // Star
      private bool hasStar;
      private int star_;
      public bool HasStar {
        get{ return hasStar; }
      }
      public int Star {
        get {
          return star_;
        }
        set {
          SetStar(value);
        }
      }
      
      public void SetStar(int value) {
        hasStar = true;
        memoizedSerializedSize = -1;
        star_ = value;
      }
      
      // Equips
      private bool hasEquips;
  	  private string equips_ = string.Empty;
      public bool HasEquips {
        get{ return hasEquips; }
      }
      public string Equips {
        get {
          return equips_;
        }
        set {
          SetEquips(value);
        }
      }
      
      public void SetEquips(string value) {
        hasEquips = true;
        memoizedSerializedSize = -1;
        equips_ = value;
      }
      
      // StarMap
      private bool hasStarMap;
      private int starMap_;
      public bool HasStarMap {
        get{ return hasStarMap; }
      }
      public int StarMap {
        get {
          return starMap_;
        }
        set {
          SetStarMap(value);
        }
      }
      
      public void SetStarMap(int value) {
        hasStarMap = true;
        memoizedSerializedSize = -1;
        starMap_ = value;
      }
      
      // Citta
      private bool hasCitta;
      private int citta_;
      public bool HasCitta {
        get{ return hasCitta; }
      }
      public int Citta {
        get {
          return citta_;
        }
        set {
          SetCitta(value);
        }
      }
      
      public void SetCitta(int value) {
        hasCitta = true;
        memoizedSerializedSize = -1;
        citta_ = value;
      }
      #endregion

      public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) {
          return size;
        }

        // Example: with HeroId = 10001, HeroLevel = 30 and Star = 5 set, HeroId needs a 2-byte
        // varint plus a tag, 3 bytes. HeroLevel and Star take 2 bytes each, giving 7 bytes in all.
        size = 0;
        if (HasHeroId) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, HeroId);
        }
        if (HasExp) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, Exp);
        }
        if (HasHeroLevel) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, HeroLevel);
        }
        if (HasSkillLevels) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(4, SkillLevels);
        }
        if (HasSkillPoint) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(5, SkillPoint);
        }
        if (HasStar) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(6, Star);
        }
        if (HasEquips) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(7, Equips);
        }
        if (HasStarMap) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(8, StarMap);
        }
        if (HasCitta) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(9, Citta);
        }
        memoizedSerializedSize = size;
        return size;
      }
      public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
        // Emits the same present fields SerializedSize counts, in ascending field number.
        int size = SerializedSize();
        if (HasHeroId) {
          output.WriteInt32(1, HeroId);
        }
        if (HasExp) {
          output.WriteInt32(2, Exp);
        }
        if (HasHeroLevel) {
          output.WriteInt32(3, HeroLevel);
        }
        if (HasSkillLevels) {
          output.WriteString(4, SkillLevels);
        }
        if (HasSkillPoint) {
          output.WriteInt32(5, SkillPoint);
        }
        if (HasStar) {
          output.WriteInt32(6, Star);
        }
        if (HasEquips) {
          output.WriteString(7, Equips);
        }
        if (HasStarMap) {
          output.WriteInt32(8, StarMap);
        }
        if (HasCitta) {
          output.WriteInt32(9, Citta);
        }
      }

      /// <summary>
      /// t is filled in place and returned; fields absent from the input keep their earlier values.
      /// There is no explicit cache reset, because every case assigns through a setter that clears
      /// it.
      /// </summary>
      public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed t) {
        HeroInfo result = (HeroInfo)t;
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return result;
            }
            case 8: {
              result.HeroId = input.ReadInt32();
              break;
            }
            case 16: {
              result.Exp = input.ReadInt32();
              break;
            }
            case 24: {
              result.HeroLevel = input.ReadInt32();
              break;
            }
            // Tag 34 is field 4 (4<<3 = 32) plus wire type 2 for a string.
            case 34: {
              result.SkillLevels = input.ReadString();
              break;
            }
            case 40: {
              result.SkillPoint = input.ReadInt32();
              break;
            }
            case 48: {
              result.Star = input.ReadInt32();
              break;
            }
            // Tag 58 is field 7 (7<<3 = 56) plus wire type 2.
            case 58: {
              result.Equips = input.ReadString();
              break;
            }
            case 64: {
              result.StarMap = input.ReadInt32();
              break;
            }
            case 72: {
              result.Citta = input.ReadInt32();
              break;
            }
            // Tags not listed are skipped, so unknown fields are dropped.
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
