/*
 * Builds a reply that holds a return code, one HeroAtt message and two repeated lists of AttStruct
 * and SDataStruct entries, and converts it to and from the protobuf wire format. Setters mark a
 * field present, and both setters and Add methods clear the cached size. SerializedSize computes
 * the byte total once and keeps it. WriteTo emits fields 1 to 4 in that order after filling the
 * cache. MergeFrom fills an existing instance tag by tag until the input ends, and the lower-case
 * properties forward to the capitalised ones.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.Collections;
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
namespace com.elvitix.mo.message {
  
  [global::System.Serializable]
  public class SCUpgradeHeroSkill : PacketDistributed {
    #region Static variables and constructor

    /// <summary>Field number for Protobuf wire format.</summary>
    public const int RetCodeFieldNumber = 1;
    /// <summary>Field number for Protobuf wire format.</summary>
    public const int HeroAttFieldNumber = 2;
    /// <summary>Field number for Protobuf wire format.</summary>
    public const int PlayerAttArrayFieldNumber = 3;
    /// <summary>Field number for Protobuf wire format.</summary>
    public const int SDatasFieldNumber = 4;

    #endregion

    #region Constructors and field initializers

    public SCUpgradeHeroSkill() { }

    #endregion

    #region Properties and methods

    #region getset fields

    /// <summary>
    /// Only SetRetCode sets this flag. It decides whether field 1 is sized and written, so a
    /// RetCode of 0 that was assigned explicitly is still sent, while an untouched 0 is left out.
    /// </summary>
    private bool hasRetCode;
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    private int retCode_ = 0;
    /// <summary>
    /// result is another name for RetCode. Assigning through it goes through SetRetCode, so it also
    /// marks field 1 present.
    /// </summary>
    public int result { get { return RetCode; } set { RetCode = value; } }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode (value); }
    }
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }

    /// <summary>
    /// Only IsInitialized reads this flag. SerializedSize and WriteTo emit field 2 whether it is
    /// set or not.
    /// </summary>
    public bool hasHeroAtt;
    public bool HasHeroAtt {
      get { return hasHeroAtt; }
    }
    /// <summary>
    /// Starts as an empty HeroAtt instance, so field 2 is sized and written even when nothing was
    /// assigned.
    /// </summary>
    private global::com.elvitix.mo.message.HeroAtt heroAtt_ = new global::com.elvitix.mo.message.HeroAtt { };
    public global::com.elvitix.mo.message.HeroAtt heroAtt { get { return HeroAtt; } set { HeroAtt = value; } }
    public global::com.elvitix.mo.message.HeroAtt HeroAtt {
      get { return heroAtt_; }
      set { SetHeroAtt (value); }
    }
    public void SetHeroAtt(global::com.elvitix.mo.message.HeroAtt value) {
      hasHeroAtt = true;
      memoizedSerializedSize = -1;
      heroAtt_ = value;
    }

    /// <summary>
    /// Callers read the list through PlayerAttArrayList, which is a read-only wrapper. Entries are
    /// added only through AddPlayerAttArray, which also clears the cached size.
    /// </summary>
    private PopsicleList<global::com.elvitix.mo.message.AttStruct> playerAttArray_ = new PopsicleList<global::com.elvitix.mo.message.AttStruct> ();
    public IList<global::com.elvitix.mo.message.AttStruct> PlayerAttArrayList {
      get { return pbc::Lists.AsReadOnly(playerAttArray_); }
    }
    public int playerAttArrayCount { get { return PlayerAttArrayCount; } }
    public int PlayerAttArrayCount {
      get { return playerAttArray_.Count; }
    }
    /// <summary>
    /// Indexes the list directly, so an index outside 0 to count-1 throws as list indexing does.
    /// </summary>
    public global::com.elvitix.mo.message.AttStruct GetPlayerAttArray(int index) {
      return playerAttArray_[index];
    }
    public void AddPlayerAttArray(global::com.elvitix.mo.message.AttStruct value) {
      playerAttArray_.Add(value);
      memoizedSerializedSize = -1;
    }

    private PopsicleList<global::com.elvitix.mo.message.SDataStruct> sDatas_ = new PopsicleList<global::com.elvitix.mo.message.SDataStruct> ();
    /// <summary>
    /// taskDatas and taskDatasCount are further names for SDatasList and SDatasCount, and they read
    /// the same field-4 list.
    /// </summary>
    public IList<global::com.elvitix.mo.message.SDataStruct> taskDatas { get { return SDatasList; } }
    public IList<global::com.elvitix.mo.message.SDataStruct> SDatasList {
      get { return pbc::Lists.AsReadOnly(sDatas_); }
    }
    public int taskDatasCount { get { return SDatasCount; } }
    public int SDatasCount {
      get { return sDatas_.Count; }
    }
    public global::com.elvitix.mo.message.SDataStruct GetSDatas(int index) {
      return sDatas_[index];
    }
    public void AddSDatas(global::com.elvitix.mo.message.SDataStruct value) {
      sDatas_.Add(value);
      memoizedSerializedSize = -1;
    }
    #endregion

    #region Overrided Serialize, Deserialize methods, except fo Parsing
    /// <summary>
    /// A value of -1 means the size has not been computed yet. Once a size is cached, it is
    /// returned until a field is set or an item added, which resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Incidate the full size of the object, can be used as payloadlen only.
    /// </summary>
    public override int SerializedSize() {
      // A cached value is returned as is. Only this object's setters and Add methods reset it, so
      // an edit made later inside HeroAtt or inside a list entry does not change the cached total.
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasRetCode) {
        // An int32 field costs a tag plus a varint. A RetCode of 150 takes 1 + 2 = 3 bytes. A
        // negative code is sign-extended to a 10-byte varint, 11 bytes in total.
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      // A length-delimited field is a tag byte, then a varint length, then the payload. A 200-byte
      // HeroAtt adds 1 + 2 + 200 = 203.
      size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) HeroAtt.SerializedSize()) + HeroAtt.SerializedSize();
      // Each entry repeats tag 3 with its own length prefix, and an empty list adds nothing.
      foreach(global::com.elvitix.mo.message.AttStruct element in PlayerAttArrayList) {
        int msgSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      foreach(global::com.elvitix.mo.message.SDataStruct element in SDatasList) {
        int msgSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(4) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      memoizedSerializedSize = size;

      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      // Computes and caches this message's total before any bytes are written.
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      // The length written here must equal what HeroAtt.WriteTo then emits, because a reader uses
      // it to find where the submessage ends.
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) HeroAtt.SerializedSize());
      HeroAtt.WriteTo(output);
      foreach(global::com.elvitix.mo.message.AttStruct element in PlayerAttArrayList) {
        output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      foreach(global::com.elvitix.mo.message.SDataStruct element in SDatasList) {
        output.WriteTag(4, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry)  {
      // Fills the instance passed as the second argument rather than a new one. That argument must
      // be a SCUpgradeHeroSkill or the cast throws.
      SCUpgradeHeroSkill ret = (SCUpgradeHeroSkill)(object)extensionRegistry;
      while (true) {
        // A tag is field number * 8 + wire type: 8 is field 1 as a varint, and 18, 26 and 34 are
        // fields 2 to 4 as length-delimited. ReadTag yields 0 at the end of input.
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return ret;
          }
          default: {
            // Unknown field numbers, and known numbers arriving with an unexpected wire type, give
            // tags not listed here and are skipped rather than failing.
            input.SkipField(tag);
            break;
          }
          case 8: {
            // If field 1 appears twice, the later value overwrites the earlier one.
            ret.RetCode = input.ReadInt32();
            break;
          }
          case 18: {
            global::com.elvitix.mo.message.HeroAtt subMessage = new global::com.elvitix.mo.message.HeroAtt();
            input.ReadMessage(subMessage);
            // A new HeroAtt replaces any previous one instead of being merged into it.
            ret.HeroAtt = subMessage;
            break;
          }
          case 26: {
            global::com.elvitix.mo.message.AttStruct subMessage = new global::com.elvitix.mo.message.AttStruct();
            input.ReadMessage(subMessage);
            // Each occurrence appends an entry, so the list keeps the order of the stream.
            ret.AddPlayerAttArray(subMessage);
            break;
          }
          case 34: {
            global::com.elvitix.mo.message.SDataStruct subMessage = new global::com.elvitix.mo.message.SDataStruct();
            input.ReadMessage(subMessage);
            ret.AddSDatas(subMessage);
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      // HeroAtt is checked only once it has been assigned; the default empty instance is not
      // inspected.
      if (HasHeroAtt) {
        if (!HeroAtt.IsInitialized()) return false;
      }
      foreach(global::com.elvitix.mo.message.AttStruct element in PlayerAttArrayList) {
        if (!element.IsInitialized()) return false;
      }
      foreach(global::com.elvitix.mo.message.SDataStruct element in SDatasList) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
    #endregion

    #endregion
  }
  
}
