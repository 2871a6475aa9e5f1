/*
 * Holds a lineup message with an int lineup type, a list of heroes, a list of equipment and one
 * artifact, and converts it to and from the protocol buffer wire format. Setters and Add methods
 * mark a field present and reset memoizedSerializedSize to -1, and SerializedSize refills that
 * cache. WriteTo uses each nested message's SerializedSize as its length prefix before writing its
 * bytes. MergeFrom reads tags until the stream reports 0, routes each known field into the
 * instance passed in, and skips the rest.
 */
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  
  #region Messages
  [global::System.Serializable]
  public partial class HeroLineup : PacketDistributed {
    public HeroLineup() {}

    public const int LINEUPTYPE_FIELD_NUMBER = 1;
    /// <summary>
    /// The separate presence flag means a lineup type of 0 that was set explicitly is still
    /// written, while one never set is left off the wire.
    /// </summary>
    private bool hasLineupType;
    private int lineupType_ = 0;
    public bool HasLineupType {
      get { return hasLineupType; }
    }
    public int LineupType {
      get { return lineupType_; }
      set { SetType(value); }
    }
    /// <summary>
    /// lineupType_ is assigned only here, so the cached size is cleared whenever the value changes,
    /// whether through LineupType or through MergeFrom.
    /// </summary>
    public void SetType(int value) {
      hasLineupType = true;
      memoizedSerializedSize = -1;
      lineupType_ = value;
    }

    public const int HERO_FIELD_NUMBER = 2;
    /// <summary>
    /// Backing list for field 2. The public views wrap it read-only, so appends must go through
    /// AddHeros to keep the cached size in step.
    /// </summary>
    private pbc::PopsicleList<global::com.elvitix.mo.message.HeroInfo> hero_ = new pbc::PopsicleList<global::com.elvitix.mo.message.HeroInfo>();
    /// <summary>
    /// These four aliases and HeroList all return the same read-only view of hero_.
    /// </summary>
    public scg::IList<global::com.elvitix.mo.message.HeroInfo> heroList { get { return HeroList; } }
    public scg::IList<global::com.elvitix.mo.message.HeroInfo> heroLst { get { return HeroList; } }
    public scg::IList<global::com.elvitix.mo.message.HeroInfo> mHeroes { get { return HeroList; } }
    public scg::IList<global::com.elvitix.mo.message.HeroInfo> FightHeroInfolist { get { return HeroList; } }
    public scg::IList<global::com.elvitix.mo.message.HeroInfo> HeroList {
      get { return pbc::Lists.AsReadOnly(hero_); }
    }
    public int heroCount { get { return HeroCount; } }
    public int mHeroes_Size { get { return HeroCount; } }
    public int HeroListCount { get { return HeroCount; } }
    public int HeroCount {
      get { return hero_.Count; }
    }
    public global::com.elvitix.mo.message.HeroInfo GetHeros(int index) {
      return hero_[index];
    }
    /// <summary>
    /// Appends with no duplicate check, so the same HeroInfo added twice is serialized twice.
    /// </summary>
    public void AddHeros(global::com.elvitix.mo.message.HeroInfo value) {
      hero_.Add(value);
      memoizedSerializedSize = -1;
    }

    public const int EQUIP_FIELD_NUMBER = 3;
    /// <summary>
    /// Backing list for field 3, handled the same way as hero_: it is read through EquipList or its
    /// aliases and appended through AddEquips.
    /// </summary>
    private pbc::PopsicleList<global::com.elvitix.mo.message.EquipmentInfo> equip_ = new pbc::PopsicleList<global::com.elvitix.mo.message.EquipmentInfo>();
    public scg::IList<global::com.elvitix.mo.message.EquipmentInfo> equipLst { get { return EquipList; } }
    public scg::IList<global::com.elvitix.mo.message.EquipmentInfo> mEquipment { get { return EquipList; } }
    public scg::IList<global::com.elvitix.mo.message.EquipmentInfo> equipmentsList { get { return EquipList; } }
    public scg::IList<global::com.elvitix.mo.message.EquipmentInfo> EquipList {
      get { return pbc::Lists.AsReadOnly(equip_); }
    }
    public int EquipCount {
      get { return equip_.Count; }
    }
    public global::com.elvitix.mo.message.EquipmentInfo GetEquips(int index) {
      return equip_[index];
    }
    public void AddEquips(global::com.elvitix.mo.message.EquipmentInfo value) {
      equip_.Add(value);
      memoizedSerializedSize = -1;
    }

    public const int ARTIFACT_FIELD_NUMBER = 4;
    private bool hasArtifact;
    /// <summary>
    /// Starts as an empty ArtifactInfo rather than null, so Artifact can be read and sized before
    /// anything is assigned; hasArtifact stays false until a set.
    /// </summary>
    private global::com.elvitix.mo.message.ArtifactInfo artifact_ = new global::com.elvitix.mo.message.ArtifactInfo();
    public bool HasArtifact {
      get { return hasArtifact; }
    }
    public global::com.elvitix.mo.message.ArtifactInfo mArtifact { get { return Artifact; } set { Artifact = value; } }
    public global::com.elvitix.mo.message.ArtifactInfo artifact { get { return Artifact; } set { Artifact = value; } }
    public global::com.elvitix.mo.message.ArtifactInfo Artifact {
      get { return artifact_; }
      set { SetArtifactInfo(value); }
    }
    public void SetArtifactInfo(global::com.elvitix.mo.message.ArtifactInfo value) {
      hasArtifact = true;
      memoizedSerializedSize = -1;
      artifact_ = value;
    }
    /// <summary>
    /// -1 means no cached size; SerializedSize returns any other value as it is. Only this object's
    /// own setters and Add methods clear the cache, so edits made later inside a nested message do
    /// not reach it.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      // Each nested entry costs its tag, a varint of its length and its body. A 20-byte hero adds
      // 1 + 1 + 20 = 22 bytes, and a 200-byte hero adds 1 + 2 + 200 = 203, because 200 needs two
      // varint bytes.
      size = 0;
      // The tag takes one byte and the value a varint; a negative lineup type takes ten value
      // bytes.
      if (HasLineupType) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, LineupType);
      }
      foreach (global::com.elvitix.mo.message.HeroInfo element in HeroList) {
        int heroSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) heroSize) + heroSize;
      }
      foreach (global::com.elvitix.mo.message.EquipmentInfo element in EquipList) {
        int equipSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) equipSize) + equipSize;
      }
      int artifactSize = Artifact.SerializedSize();
      size += pb::CodedOutputStream.ComputeTagSize(4) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) artifactSize) + artifactSize;
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasLineupType) {
        output.WriteInt32(1, LineupType);
      }
      foreach (global::com.elvitix.mo.message.HeroInfo element in HeroList) {
        output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      foreach (global::com.elvitix.mo.message.EquipmentInfo element in EquipList) {
        output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      output.WriteTag(4, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) Artifact.SerializedSize());
      Artifact.WriteTo(output);
    }

    /// <summary>
    /// Merges into the passed instance, not this one, and returns it; _distributed must be a
    /// HeroLineup or the cast throws. The lineup type and the artifact are overwritten, while
    /// heroes and equipment are appended, so a reused instance keeps its earlier list entries.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed _distributed) {
      global::com.elvitix.mo.message.HeroLineup _distributedHeroLineup = (global::com.elvitix.mo.message.HeroLineup) _distributed;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          // ReadTag returns 0 once the input is exhausted, which ends the merge.
          case 0: {
            return _distributedHeroLineup;
          }
          // A tag is the field number times eight plus the wire type: 8 is field 1 as a varint,
          // and 18, 26 and 34 are fields 2, 3 and 4 as length-delimited. A known field that
          // arrives with another wire type falls to default and is skipped.
          case 8: {
            _distributedHeroLineup.LineupType = input.ReadInt32();
            break;
          }
          case 18: {
            global::com.elvitix.mo.message.HeroInfo _distributed_messageHero = new global::com.elvitix.mo.message.HeroInfo();
            input.ReadMessage(_distributed_messageHero);
            _distributedHeroLineup.AddHeros(_distributed_messageHero);			break;
          }
          case 26: {
            global::com.elvitix.mo.message.EquipmentInfo _distributed_messageEquip = new global::com.elvitix.mo.message.EquipmentInfo();
            input.ReadMessage(_distributed_messageEquip);
            _distributedHeroLineup.AddEquips(_distributed_messageEquip);			break;
          }
          case 34: {
            global::com.elvitix.mo.message.ArtifactInfo _distributed_messageArtifact = new global::com.elvitix.mo.message.ArtifactInfo();
            input.ReadMessage(_distributed_messageArtifact);
            _distributedHeroLineup.Artifact = _distributed_messageArtifact;			break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// Returns true unless a hero, an equipment entry or a set artifact reports itself
    /// uninitialized; empty lists pass.
    /// </summary>
    public override bool IsInitialized() {
      foreach (global::com.elvitix.mo.message.HeroInfo element in HeroList) {
        if (!element.IsInitialized()) return false;
      }
      foreach (global::com.elvitix.mo.message.EquipmentInfo element in EquipList) {
        if (!element.IsInitialized()) return false;
      }
      if (HasArtifact) {
        if (!Artifact.IsInitialized()) return false;
      }
      return true;
    }
  }
  #endregion
}
