/*
 * Encodes and decodes a set of packet classes in the protocol-buffer wire format. Each class
 * derives from PacketDistributed and holds a few optional int32 or string fields, a repeated list
 * of nested messages, a repeated int32 list, or nothing at all. Each instance caches its encoded
 * size in a field that starts at -1. SerializedSize fills that cache by summing the encoded size
 * of each present field, and each setter or Add method resets it to -1. WriteTo asks for the size
 * first and then emits the present fields in field-number order. MergeFrom reads tags until the
 * stream yields 0, routes known tags through the same setters and Add methods, and skips the rest.
 */
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;

namespace com.elvitix.mo.message {
    #region Messages

    /// <summary>
    /// Holds an optional int32 result at field 1 and a repeated list of AttStruct messages at field
    /// 2. Both share the attGold_ size cache.
    /// </summary>
    [global::System.Serializable]
    public class SCSyncAttDrawRet: PacketDistributed {
      /// <summary>
      /// Field numbers become wire tags as (number &lt;&lt; 3) | wire type. Field 1 read as a
      /// varint is therefore tag 8 in MergeFrom, and field 2 read as a length-delimited message is
      /// tag 18.
      /// </summary>
      public const int RetFieldNumber = 1;
      /// <summary>
      /// Presence is tracked apart from the value because 0 is a legal result. SerializedSize and
      /// WriteTo include the field only when this flag is set, not when the value is non-zero.
      /// </summary>
      private bool hasRet;
      private int ret_;
      public bool HasRet {
        get { return hasRet; }
      }
      /// <summary>
      /// Read-only alias of Ret. When the field was never set it returns the default 0, so check
      /// HasRet to tell "absent" from "zero".
      /// </summary>
      public int code { get { return Ret; } }
      public int Ret {
        get { return ret_; }
        set { SetRetCode(value); }
      }
      /// <summary>
      /// Marks the field present and drops the cached size. Without the reset, a size computed
      /// before this call would be returned and would disagree with the bytes WriteTo then emits.
      /// </summary>
      public void SetRetCode(int value) {
        hasRet = true;
        attGold_ = -1;
        ret_ = value;
      }

      public const int DrawAttArrayFieldNumber = 2;
      /// <summary>
      /// The list is only exposed through a read-only view, so new elements must come in through
      /// AddDrawAttArray, which also clears the size cache.
      /// </summary>
      private pbc::PopsicleList<AttStruct> drawAttArray_ = new pbc::PopsicleList<AttStruct>();
      public scg::IList<AttStruct> DrawAttArrayList {
        get { return pbc::Lists.AsReadOnly(drawAttArray_); }
      }
      /// <summary>
      /// Alias of DrawAttArrayCount; 0 for an empty list.
      /// </summary>
      public int countNum { get { return DrawAttArrayCount; } }
      public int DrawAttArrayCount {
        get { return drawAttArray_.Count; }
      }
      /// <summary>
      /// Indexes straight into the list, so an index outside 0..count-1 throws instead of returning
      /// a default.
      /// </summary>
      public AttStruct GetDrawAttArray(int index) {
        return drawAttArray_[index];
      }
      /// <summary>
      /// Appending clears this message's cached size. Changing the contents of an element after it
      /// was added goes through that element's own setters and does not clear this cache.
      /// </summary>
      public void AddDrawAttArray(AttStruct value) {
        drawAttArray_.Add(value);
        attGold_ = -1;
      }
      
      /// <summary>
      /// Cached result of SerializedSize, with -1 meaning "recompute". A computed size is never
      /// negative, so -1 cannot collide with a real value.
      /// </summary>
      private int attGold_ = -1;
      /// <summary>
      /// Worked example: Ret = 1 plus one AttStruct whose own size is 5 gives 2 for the result (tag
      /// + one-byte varint) and 1 + 1 + 5 = 7 for the element, so 9 is returned and cached.
      /// </summary>
      public override int SerializedSize() {
          int size = attGold_;
          if (size != -1) return size;
          
          size = 0;
          if (HasRet) {
            // An int32 costs a one-byte tag plus its varint. Negative numbers are sign-extended to
            // 10 bytes, so Ret = -1 adds 11.
            size += pb::CodedOutputStream.ComputeInt32Size(1, Ret);
          }
          foreach (AttStruct element in DrawAttArrayList) {
            int messageSize = element.SerializedSize();
            // Each element costs a one-byte tag, a varint holding its length and its body. The
            // length varint grows to 2 bytes once a body reaches 128 bytes.
            size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
          }
          attGold_ = size;
          return size;
      }

      public override void WriteTo(pb::CodedOutputStream output) {
        // Filling the cache here means a later SerializedSize call by the caller is a lookup.
        // Nested lengths are still asked of each element inside the loop.
        int size = SerializedSize();
        if (HasRet) {
          output.WriteInt32(1, Ret);
        }
        foreach (AttStruct element in DrawAttArrayList) {
          // The length written here must equal what element.WriteTo then emits. A mismatch would
          // make a reader misframe every field that follows.
          output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
          output.WriteRawVarint32((uint) element.SerializedSize());
          element.WriteTo(output);
        }

      }

      /// <summary>
      /// The builder argument is cast to this type, so passing another packet class throws
      /// InvalidCastException. Fields are merged into that builder, which is returned, not into
      /// this instance unless they are the same object.
      /// </summary>
      public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
        SCSyncAttDrawRet thisBuilder = (SCSyncAttDrawRet)builder;
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            // ReadTag yields 0 at the end of the input, which is the only way the loop exits
            // normally.
            case 0: {
              return thisBuilder;
            }
            case 8: {
              // A second occurrence of tag 8 simply overwrites the first, so the last value read
              // wins.
              thisBuilder.Ret = input.ReadInt32();
              break;
            }
            case 18: {
              AttStruct subBuilder = new AttStruct();
              input.ReadMessage(subBuilder);
              // Each occurrence appends to the list, so elements the builder already held are kept
              // and the new ones follow them.
              thisBuilder.AddDrawAttArray(subBuilder);
              break;
            }
            // Unrecognised tags are consumed and discarded. They are not stored, so re-serialising
            // the message will not reproduce them.
            default: { input.SkipField(tag); break; }
          }
        }
      }

      /// <summary>
      /// The result field is not required. The message counts as initialized when every nested
      /// AttStruct does, which is trivially true for an empty list.
      /// </summary>
      public override bool IsInitialized() {
        foreach (AttStruct element in DrawAttArrayList) {
          if (!element.IsInitialized()) return false;
        }
        return true;
      }
 
 
    }
    }

    namespace com.elvitix.mo.message {
    /// <summary>
    /// Carries one optional int32 at field 1. With the field unset it encodes to zero bytes.
    /// </summary>
    [global::System.Serializable]
    public class CSAddHero: PacketDistributed {
      public const int HeroIDFieldNumber = 1;
      private bool hasHeroID;
      private int heroID_;
      public bool HasHeroID {
        get { return hasHeroID; }
      }
      public int HeroID {
        get { return heroID_; }
        set { SetHeroID(value); }
      }
      public void SetHeroID(int value) {
        hasHeroID = true;
        gold_ = -1;
        heroID_ = value;
      }
      
      /// <summary>
      /// Size cache for this message, reset by SetHeroID.
      /// </summary>
      private int gold_ = -1;
      /// <summary>
      /// HeroID = 1 gives 1 tag byte + 1 varint byte = 2. An unset HeroID gives 0 and caches 0.
      /// </summary>
      public override int SerializedSize() {
          int size = gold_;
          if (size != -1) return size;
          
          size = 0;
          if (HasHeroID) {
            size += pb::CodedOutputStream.ComputeInt32Size(1, HeroID);
          }
          gold_ = size;
          return size;
      }

      public override void WriteTo(pb::CodedOutputStream output) {
        int size = SerializedSize();
        if (HasHeroID) {
          output.WriteInt32(1, HeroID);
        }

      }

      /// <summary>
      /// Tag 8 is field 1 as a varint. Any other tag is skipped, and the loop ends when ReadTag
      /// returns 0.
      /// </summary>
      public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
        CSAddHero thisBuilder = (CSAddHero)builder;
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return thisBuilder;
            }
            case 8: {
              thisBuilder.HeroID = input.ReadInt32();
              break;
            }
            default: { input.SkipField(tag); break; }
          }
        }
      }

      /// <summary>
      /// No field is required, so this always reports true.
      /// </summary>
      public override bool IsInitialized() {
        return true;
      }
 
 
    }
    }

    namespace com.elvitix.mo.message {
    /// <summary>
    /// Carries three optional int32 values at fields 1 to 3. They share the bytesSent_ size cache,
    /// which each of the three setters resets.
    /// </summary>
    [global::System.Serializable]
    public class CSAddItem: PacketDistributed {
      public const int ItemIDRangeLFieldNumber = 1;
      private bool hasItemIDRangeL;
      private int itemIDRangeL_;
      public bool HasItemIDRangeL {
        get { return hasItemIDRangeL; }
      }
      public int ItemIDRangeL {
        get { return itemIDRangeL_; }
        set { SetItemIDRangeL(value); }
      }
      public void SetItemIDRangeL(int value) {
        hasItemIDRangeL = true;
        // Any one of the three setters invalidates the whole cached size, because the total covers
        // all three fields.
        bytesSent_ = -1;
        itemIDRangeL_ = value;
      }

      public const int ItemIDRangeRFieldNumber = 2;
      private bool hasItemIDRangeR;
      private int itemIDRangeR_;
      public bool HasItemIDRangeR {
        get { return hasItemIDRangeR; }
      }
      public int ItemIDRangeR {
        get { return itemIDRangeR_; }
        set { SetItemIDRangeR(value); }
      }
      public void SetItemIDRangeR(int value) {
        hasItemIDRangeR = true;
        bytesSent_ = -1;
        itemIDRangeR_ = value;
      }

      public const int ItemNumFieldNumber = 3;
      private bool hasItemNum;
      private int itemNum_;
      public bool HasItemNum {
        get { return hasItemNum; }
      }
      public int ItemNum {
        get { return itemNum_; }
        set { SetItemNum(value); }
      }
      public void SetItemNum(int value) {
        hasItemNum = true;
        bytesSent_ = -1;
        itemNum_ = value;
      }
      
      /// <summary>
      /// Cached encoded size, with -1 meaning "recompute".
      /// </summary>
      private int bytesSent_ = -1;
      public override int SerializedSize() {
          int size = bytesSent_;
          if (size != -1) return size;
          
          // Example: ItemIDRangeL = 1, ItemIDRangeR = 300 and ItemNum = 2 give 2 + (1 + 2) + 2 =
          // 7, since 300 needs a two-byte varint.
          size = 0;
          if (HasItemIDRangeL) {
            size += pb::CodedOutputStream.ComputeInt32Size(1, ItemIDRangeL);
          }
          if (HasItemIDRangeR) {
            size += pb::CodedOutputStream.ComputeInt32Size(2, ItemIDRangeR);
          }
          if (HasItemNum) {
            size += pb::CodedOutputStream.ComputeInt32Size(3, ItemNum);
          }
          bytesSent_ = size;
          return size;
      }

      /// <summary>
      /// Fields are written in ascending field order, and an absent field contributes no bytes.
      /// </summary>
      public override void WriteTo(pb::CodedOutputStream output) {
        int size = SerializedSize();
        if (HasItemIDRangeL) {
          output.WriteInt32(1, ItemIDRangeL);
        }
        if (HasItemIDRangeR) {
          output.WriteInt32(2, ItemIDRangeR);
        }
        if (HasItemNum) {
          output.WriteInt32(3, ItemNum);
        }
      }

      /// <summary>
      /// Tags 8, 16 and 24 are fields 1, 2 and 3 read as varints. Repeating any of them keeps the
      /// last value read.
      /// </summary>
      public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
        CSAddItem thisBuilder = (CSAddItem)builder;
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return thisBuilder;
            }
            case 8: {
              thisBuilder.ItemIDRangeL = input.ReadInt32();
              break;
            }
            case 16: {
              thisBuilder.ItemIDRangeR = input.ReadInt32();
              break;
            }
            case 24: {
              thisBuilder.ItemNum = input.ReadInt32();
              break;
            }
            default: { input.SkipField(tag); break; }
          }
        }
      }

      /// <summary>
      /// None of the three fields is checked, so a message with nothing set still counts as
      /// initialized.
      /// </summary>
      public override bool IsInitialized() {
        return true;
      }
 
 
    }
    }

    namespace com.elvitix.mo.message {
    /// <summary>
    /// Pairs an optional int32 at field 1 with an optional string at field 2. Both setters reset
    /// the position size cache.
    /// </summary>
    [global::System.Serializable]
    public class CSCMD: PacketDistributed {
      public const int CmdIDFieldNumber = 1;
      private bool hasCmdID;
      private int cmdID_;
      public bool HasCmdID {
        get { return hasCmdID; }
      }
      public int CmdID {
        get { return cmdID_; }
        set { SetCmdID(value); }
      }
      public void SetCmdID(int value) {
        hasCmdID = true;
        position = -1;
        cmdID_ = value;
      }

      public const int ParamFieldNumber = 2;
      private bool hasParam;
      /// <summary>
      /// The empty-string default is never written, because HasParam stays false until SetParam is
      /// called. Setting an empty string explicitly does mark it present and does emit it.
      /// </summary>
      private string param_ = string.Empty;
      public bool HasParam {
        get { return hasParam; }
      }
      public string Param {
        get { return param_; }
        set { SetParam(value); }
      }
      public void SetParam(string value) {
        hasParam = true;
        position = -1;
        param_ = value;
      }
      
      /// <summary>
      /// Despite its name, this field caches the encoded size, with -1 meaning "recompute".
      /// </summary>
      private int position = -1;
      public override int SerializedSize() {
          int size = position;
          if (size != -1) return size;
          
          size = 0;
          if (HasCmdID) {
            size += pb::CodedOutputStream.ComputeInt32Size(1, CmdID);
          }
          if (HasParam) {
            // A string costs a tag byte, a varint length and its UTF-8 bytes. Param "abc" adds 1 +
            // 1 + 3 = 5, and with CmdID = 7 the total is 7.
            size += pb::CodedOutputStream.ComputeStringSize(2, Param);
          }
          position = size;
          return size;
      }

      public override void WriteTo(pb::CodedOutputStream output) {
        int size = SerializedSize();
        if (HasCmdID) {
          output.WriteInt32(1, CmdID);
        }
        if (HasParam) {
          output.WriteString(2, Param);
        }
      }

      public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
        CSCMD thisBuilder = (CSCMD)builder;
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return thisBuilder;
            }
            case 8: {
              thisBuilder.CmdID = input.ReadInt32();
              break;
            }
            // Tag 18 is field 2 with wire type 2, the length-delimited form used for strings.
            case 18: {
              thisBuilder.Param = input.ReadString();
              break;
            }
            default: { input.SkipField(tag); break; }
          }
        }
      }

      /// <summary>
      /// No field is required.
      /// </summary>
      public override bool IsInitialized() {
        return true;
      }
 
 
    }
    }

    namespace com.elvitix.mo.message {
    /// <summary>
    /// Holds a repeated list of AttStruct messages at field 1, framed the same way as the list in
    /// SCSyncAttDrawRet but under a different field number.
    /// </summary>
    [global::System.Serializable]
    public class CSChangeAtt: PacketDistributed {
      public const int PlayerAttArrayFieldNumber = 1;
      private pbc::PopsicleList<AttStruct> playerAttArray_ = new pbc::PopsicleList<AttStruct>();
      public scg::IList<AttStruct> PlayerAttArrayList {
        get { return pbc::Lists.AsReadOnly(playerAttArray_); }
      }
      public int PlayerAttArrayCount {
        get { return playerAttArray_.Count; }
      }
      public AttStruct GetPlayerAttArray(int index) {
        return playerAttArray_[index];
      }
      public void AddPlayerAttArray(AttStruct value) {
        playerAttArray_.Add(value);
        // Clears the cached size so that SerializedSize counts the new element.
        attSent = -1;
      }
      
      /// <summary>
      /// Size cache for this message; 0 for an empty list.
      /// </summary>
      private int attSent = -1;
      public override int SerializedSize() {
          int size = attSent;
          if (size != -1) return size;
          
          size = 0;
          foreach (AttStruct element in PlayerAttArrayList) {
            int messageSize = element.SerializedSize();
            // Field 1 uses a one-byte tag. Two elements of 3 and 4 bytes give (1 + 1 + 3) + (1 + 1
            // + 4) = 11.
            size += pb::CodedOutputStream.ComputeTagSize(1) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
          }
          attSent = size;
          return size;
      }

      public override void WriteTo(pb::CodedOutputStream output) {
        int size = SerializedSize();
        foreach (AttStruct element in PlayerAttArrayList) {
          output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
          output.WriteRawVarint32((uint) element.SerializedSize());
          element.WriteTo(output);
        }
      }

      public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
        CSChangeAtt thisBuilder = (CSChangeAtt)builder;
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return thisBuilder;
            }
            // Tag 10 is field 1 with wire type 2. ReadMessage reads the length and fills a fresh
            // AttStruct, which is then appended.
            case 10: {
              AttStruct subBuilder = new AttStruct();
              input.ReadMessage(subBuilder);
              thisBuilder.AddPlayerAttArray(subBuilder);
              break;
            }
            default: { input.SkipField(tag); break; }
          }
        }
      }

      /// <summary>
      /// An empty list is initialized; otherwise the first uninitialized element makes this false.
      /// </summary>
      public override bool IsInitialized() {
        foreach (AttStruct element in PlayerAttArrayList) {
          if (!element.IsInitialized()) return false;
        }
        return true;
      }
 
 
    }

    /// <summary>
    /// Holds a repeated list of HeroAtt messages at field 1. Framing, caching and validation mirror
    /// CSChangeAtt but use the element type HeroAtt.
    /// </summary>
    [global::System.Serializable]
    public class CSChangeHero: PacketDistributed {
      public const int HeroAttArrayFieldNumber = 1;
      private pbc::PopsicleList<HeroAtt> heroAttArray_ = new pbc::PopsicleList<HeroAtt>();
      public scg::IList<HeroAtt> HeroAttArrayList {
        get { return pbc::Lists.AsReadOnly(heroAttArray_); }
      }
      public int HeroAttArrayCount {
        get { return heroAttArray_.Count; }
      }
      public HeroAtt GetHeroAttArray(int index) {
        return heroAttArray_[index];
      }
      public void AddHeroAttArray(HeroAtt value) {
        heroAttArray_.Add(value);
        heroSent_ = -1;
      }
      
      /// <summary>
      /// Size cache, reset only by AddHeroAttArray.
      /// </summary>
      private int heroSent_ = -1;
      public override int SerializedSize() {
          int size = heroSent_;
          if (size != -1) return size;
          
          size = 0;
          foreach (HeroAtt element in HeroAttArrayList) {
            int messageSize = element.SerializedSize();
            // Each HeroAtt adds a tag byte, its length varint and its body, as with the AttStruct
            // lists above.
            size += pb::CodedOutputStream.ComputeTagSize(1) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
          }
          heroSent_ = size;
          return size;
      }

      public override void WriteTo(pb::CodedOutputStream output) {
        int size = SerializedSize();
        foreach (HeroAtt element in HeroAttArrayList) {
          output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
          output.WriteRawVarint32((uint) element.SerializedSize());
          element.WriteTo(output);
        }
      }

      public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
        CSChangeHero thisBuilder = (CSChangeHero)builder;
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return thisBuilder;
            }
            // Each tag-10 occurrence decodes one HeroAtt and appends it, preserving the order seen
            // on the wire.
            case 10: {
              HeroAtt subBuilder = new HeroAtt();
              input.ReadMessage(subBuilder);
              thisBuilder.AddHeroAttArray(subBuilder);
              break;
            }
            default: { input.SkipField(tag); break; }
          }
        }
      }

      /// <summary>
      /// Delegates to each HeroAtt's own check.
      /// </summary>
      public override bool IsInitialized() {
        foreach (HeroAtt element in HeroAttArrayList) {
          if (!element.IsInitialized()) return false;
        }
        return true;
      }
 
 
    }
    }

    namespace com.elvitix.mo.message {
    /// <summary>
    /// Holds a repeated AttStruct list at field 1 under the name Atts. The encoding is the same as
    /// CSChangeAtt.
    /// </summary>
    [global::System.Serializable]
    public class CSChgGangAtt: PacketDistributed {
      public const int AttsFieldNumber = 1;
      private pbc::PopsicleList<AttStruct> atts_ = new pbc::PopsicleList<AttStruct>();
      public scg::IList<AttStruct> AttsList {
        get { return pbc::Lists.AsReadOnly(atts_); }
      }
      public int AttsCount {
        get { return atts_.Count; }
      }
      public AttStruct GetAtts(int index) {
        return atts_[index];
      }
      public void AddAtts(AttStruct value) {
        atts_.Add(value);
        memoizedSerializedSize = -1;
      }
      
      /// <summary>
      /// Cached encoded size, cleared by AddAtts.
      /// </summary>
      private int memoizedSerializedSize = -1;
      public override int SerializedSize() {
          int size = memoizedSerializedSize;
          if (size != -1) return size;
          
          size = 0;
          foreach (AttStruct element in AttsList) {
            int messageSize = element.SerializedSize();
            size += pb::CodedOutputStream.ComputeTagSize(1) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
          }
          memoizedSerializedSize = size;
          return size;
      }

      public override void WriteTo(pb::CodedOutputStream output) {
        int size = SerializedSize();
        foreach (AttStruct element in AttsList) {
          output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
          output.WriteRawVarint32((uint) element.SerializedSize());
          element.WriteTo(output);
        }
      }

      /// <summary>
      /// Tag 10 appends one AttStruct per occurrence. Other tags, including field 1 sent with any
      /// other wire type, go to SkipField.
      /// </summary>
      public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
        CSChgGangAtt thisBuilder = (CSChgGangAtt)builder;
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return thisBuilder;
            }
            case 10: {
              AttStruct subBuilder = new AttStruct();
              input.ReadMessage(subBuilder);
              thisBuilder.AddAtts(subBuilder);
              break;
            }
            default: { input.SkipField(tag); break; }
          }
        }
      }

      public override bool IsInitialized() {
        foreach (AttStruct element in AttsList) {
          if (!element.IsInitialized()) return false;
        }
        return true;
      }
 
 
    }
    }

    namespace com.elvitix.mo.message {
    /// <summary>
    /// Has no fields: its encoded form is empty, and decoding only skips whatever tags arrive.
    /// </summary>
    [global::System.Serializable]
    public class CSCompleteDispatch: PacketDistributed {
      
      /// <summary>
      /// Size cache that settles at 0 after the first SerializedSize call, since nothing ever
      /// resets it.
      /// </summary>
      private int minute_ = -1;
      public override int SerializedSize() {
          int size = minute_;
          if (size != -1) return size;
          
          size = 0;
          minute_ = size;
          return size;
      }

      /// <summary>
      /// Only fills the size cache; no bytes reach the output.
      /// </summary>
      public override void WriteTo(pb::CodedOutputStream output) {
        int size = SerializedSize();
      }

      /// <summary>
      /// Every tag goes to SkipField, so any content in the input is consumed and dropped until end
      /// of input.
      /// </summary>
      public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
        CSCompleteDispatch thisBuilder = (CSCompleteDispatch)builder;
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return thisBuilder;
            }
            default: { input.SkipField(tag); break; }
          }
        }
      }

      public override bool IsInitialized() {
        return true;
      }
 
 
    }
    }

    namespace com.elvitix.mo.message {
    /// <summary>
    /// Holds a repeated int32 list at field 1. Each value is written with its own tag rather than
    /// in packed form.
    /// </summary>
    [global::System.Serializable]
    public class CSDelArtifact: PacketDistributed {
      public const int IdFieldNumber = 1;
      private pbc::PopsicleList<int> id_ = new pbc::PopsicleList<int>();
      public scg::IList<int> IdList {
        get { return pbc::Lists.AsReadOnly(id_); }
      }
      public int IdCount {
        get { return id_.Count; }
      }
      public int GetId(int index) {
        return id_[index];
      }
      public void AddId(int value) {
        id_.Add(value);
        // Clears the cached size so that SerializedSize counts the new value.
        recv = -1;
      }
      
      /// <summary>
      /// Cached encoded size; 0 for an empty list.
      /// </summary>
      private int recv = -1;
      public override int SerializedSize() {
          int size = recv;
          if (size != -1) return size;
          
          size = 0;
          {
            // The varint bytes of all values are summed first, without tags.
            int dataSize = 0;
            foreach (int element in IdList) {
              dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
            }
            size += dataSize;
            // One tag byte is added per element, because tag 8 fits in a single byte. Ids 5 and
            // 300 give (1 + 2) + 2 = 5.
            size += 1 * id_.Count;
          }
          recv = size;
          return size;
      }

      public override void WriteTo(pb::CodedOutputStream output) {
        int size = SerializedSize();
        // An empty list writes nothing. The loop alone would do the same, so this check only skips
        // the enumeration.
        if (id_.Count > 0) {
          foreach (int element in IdList) {
            // Each element gets its own tag-8 header, matching the one-byte-per-element term
            // counted in SerializedSize.
            output.WriteInt32(1, element);
          }
        }
      }

      public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
        CSDelArtifact thisBuilder = (CSDelArtifact)builder;
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return thisBuilder;
            }
            // Each tag 8 appends one value. A packed encoding of field 1 would arrive as tag 10,
            // which is not matched here and is skipped by the default branch.
            case 8: {
              thisBuilder.AddId(input.ReadInt32());
              break;
            }
            default: { input.SkipField(tag); break; }
          }
        }
      }

      /// <summary>
      /// No requirement on the list.
      /// </summary>
      public override bool IsInitialized() {
        return true;
      }
 
 
    }
    }

    namespace com.elvitix.mo.message {
    /// <summary>
    /// Has no fields: SerializedSize returns 0, WriteTo emits nothing and MergeFrom skips
    /// everything until end of input.
    /// </summary>
    [global::System.Serializable]
    public class CSDoDailyReward: PacketDistributed {
      
      /// <summary>
      /// Size cache, fixed at 0 once computed.
      /// </summary>
      private int hero_ = -1;
      public override int SerializedSize() {
          int size = hero_;
          if (size != -1) return size;
          
          size = 0;
          hero_ = size;
          return size;
      }

      public override void WriteTo(pb::CodedOutputStream output) {
        int size = SerializedSize();
      }

      public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
        CSDoDailyReward thisBuilder = (CSDoDailyReward)builder;
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return thisBuilder;
            }
            default: { input.SkipField(tag); break; }
          }
        }
      }

      public override bool IsInitialized() {
        return true;
      }
 
 
    }
    }

    namespace com.elvitix.mo.message {
    /// <summary>
    /// Carries three optional strings at fields 1 to 3. IsInitialized requires two of them to be
    /// set.
    /// </summary>
    [global::System.Serializable]
    public class CSGMOrder: PacketDistributed {
      public const int ProductIDFieldNumber = 1;
      private bool hasProductID;
      private string productID_ = string.Empty;
      public bool HasProductID {
        get { return hasProductID; }
      }
      public string ProductID {
        get { return productID_; }
        set { SetProductID(value); }
      }
      public void SetProductID(string value) {
        hasProductID = true;
        // Any of the three string setters clears the single shared size cache.
        memoizedSerializedSize = -1;
        productID_ = value;
      }

      public const int ChannelIDFieldNumber = 2;
      private bool hasChannelID;
      private string channelID_ = string.Empty;
      public bool HasChannelID {
        get { return hasChannelID; }
      }
      public string ChannelID {
        get { return channelID_; }
        set { SetChannelID(value); }
      }
      public void SetChannelID(string value) {
        hasChannelID = true;
        memoizedSerializedSize = -1;
        channelID_ = value;
      }

      public const int AmountFieldNumber = 3;
      private bool hasAmount;
      private string amount_ = string.Empty;
      public bool HasAmount {
        get { return hasAmount; }
      }
      public string Amount {
        get { return amount_; }
        set { SetAmount(value); }
      }
      public void SetAmount(string value) {
        hasAmount = true;
        memoizedSerializedSize = -1;
        amount_ = value;
      }
      
      /// <summary>
      /// Cached total of the three string fields, -1 when stale.
      /// </summary>
      private int memoizedSerializedSize = -1;
      public override int SerializedSize() {
          int size = memoizedSerializedSize;
          if (size != -1) return size;
          
          size = 0;
          if (HasProductID) {
            // Each present string adds tag + length varint + UTF-8 bytes. ProductID "p1" and
            // Amount "10" give 4 + 4 = 8 when ChannelID is absent.
            size += pb::CodedOutputStream.ComputeStringSize(1, ProductID);
          }
          if (HasChannelID) {
            size += pb::CodedOutputStream.ComputeStringSize(2, ChannelID);
          }
          if (HasAmount) {
            size += pb::CodedOutputStream.ComputeStringSize(3, Amount);
          }
          memoizedSerializedSize = size;
          return size;
      }

      public override void WriteTo(pb::CodedOutputStream output) {
        int size = SerializedSize();
        if (HasProductID) {
          output.WriteString(1, ProductID);
        }
        if (HasChannelID) {
          output.WriteString(2, ChannelID);
        }
        if (HasAmount) {
          output.WriteString(3, Amount);
        }
      }

      /// <summary>
      /// Tags 10, 18 and 26 are fields 1, 2 and 3, each length-delimited. A repeated tag replaces
      /// the earlier string.
      /// </summary>
      public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
        CSGMOrder thisBuilder = (CSGMOrder)builder;
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return thisBuilder;
            }
            case 10: {
              thisBuilder.ProductID = input.ReadString();
              break;
            }
            case 18: {
              thisBuilder.ChannelID = input.ReadString();
              break;
            }
            case 26: {
              thisBuilder.Amount = input.ReadString();
              break;
            }
            default: { input.SkipField(tag); break; }
          }
        }
      }

      /// <summary>
      /// ProductID and Amount must both have been set, though an empty string still counts as set.
      /// ChannelID is optional.
      /// </summary>
      public override bool IsInitialized() {
        if (!hasProductID) return false;
        if (!hasAmount) return false;
        return true;
      }
 
 
    }

    /// <summary>
    /// Carries one optional int32 at field 1.
    /// </summary>
    [global::System.Serializable]
    public class CSGMRaiseBeast: PacketDistributed {
      public const int ValueFieldNumber = 1;
      private bool hasValue;
      private int value_;
      public bool HasValue {
        get { return hasValue; }
      }
      public int Value {
        get { return value_; }
        set { SetValue(value); }
      }
      public void SetValue(int value) {
        hasValue = true;
        level = -1;
        value_ = value;
      }
      
      /// <summary>
      /// This field holds the cached encoded size and is reset by SetValue, whatever its name
      /// suggests.
      /// </summary>
      private int level = -1;
      public override int SerializedSize() {
          int size = level;
          if (size != -1) return size;
          
          size = 0;
          // Value = 100 costs 1 + 1 = 2 bytes, and Value = 200 costs 1 + 2 = 3, because varints
          // carry 7 bits per byte.
          if (HasValue) {
            size += pb::CodedOutputStream.ComputeInt32Size(1, Value);
          }
          level = size;
          return size;
      }

      public override void WriteTo(pb::CodedOutputStream output) {
        int size = SerializedSize();
        if (HasValue) {
          output.WriteInt32(1, Value);
        }
      }

      /// <summary>
      /// Tag 8 sets Value, the last occurrence wins, and other tags are skipped.
      /// </summary>
      public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
        CSGMRaiseBeast thisBuilder = (CSGMRaiseBeast)builder;
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return thisBuilder;
            }
            case 8: {
              thisBuilder.Value = input.ReadInt32();
              break;
            }
            default: { input.SkipField(tag); break; }
          }
        }
      }

      public override bool IsInitialized() {
        return true;
      }
 
 
    }
    }

    namespace com.elvitix.mo.message {
    /// <summary>
    /// Has no fields, so it encodes to zero bytes and decodes by skipping all input.
    /// </summary>
    [global::System.Serializable]
    public class CSResetBeast: PacketDistributed {
      
      /// <summary>
      /// Cached size, 0 after the first call.
      /// </summary>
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

      public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
        CSResetBeast thisBuilder = (CSResetBeast)builder;
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return thisBuilder;
            }
            default: { input.SkipField(tag); break; }
          }
        }
      }

      public override bool IsInitialized() {
        return true;
      }
 
 
    }
    }

    namespace com.elvitix.mo.message {
    /// <summary>
    /// Pairs an optional string at field 1 with an optional int32 at field 2. Both setters reset
    /// the min size cache.
    /// </summary>
    [global::System.Serializable]
    public class CSResetDispatch: PacketDistributed {
      public const int ActionFieldNumber = 1;
      private bool hasAction;
      private string action_ = string.Empty;
      public bool HasAction {
        get { return hasAction; }
      }
      public string Action {
        get { return action_; }
        set { SetAction(value); }
      }
      public void SetAction(string value) {
        hasAction = true;
        min = -1;
        action_ = value;
      }

      public const int ValueFieldNumber = 2;
      private bool hasValue;
      private int value_;
      public bool HasValue {
        get { return hasValue; }
      }
      public int Value {
        get { return value_; }
        set { SetValue(value); }
      }
      public void SetValue(int value) {
        hasValue = true;
        min = -1;
        value_ = value;
      }
      
      /// <summary>
      /// Holds the cached encoded size, not a minimum of anything; -1 means "recompute".
      /// </summary>
      private int min = -1;
      public override int SerializedSize() {
          int size = min;
          if (size != -1) return size;
          
          size = 0;
          // Action "ab" adds 1 + 1 + 2 = 4, and Value = 3 adds 2, so the total is 6.
          if (HasAction) {
            size += pb::CodedOutputStream.ComputeStringSize(1, Action);
          }
          if (HasValue) {
            size += pb::CodedOutputStream.ComputeInt32Size(2, Value);
          }
          min = size;
          return size;
      }

      public override void WriteTo(pb::CodedOutputStream output) {
        int size = SerializedSize();
        if (HasAction) {
          output.WriteString(1, Action);
        }
        if (HasValue) {
          output.WriteInt32(2, Value);
        }
      }

      public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
        CSResetDispatch thisBuilder = (CSResetDispatch)builder;
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return thisBuilder;
            }
            // Tag 10 is field 1 length-delimited (the string), and tag 16 below is field 2 as a
            // varint.
            case 10: {
              thisBuilder.Action = input.ReadString();
              break;
            }
            case 16: {
              thisBuilder.Value = input.ReadInt32();
              break;
            }
            default: { input.SkipField(tag); break; }
          }
        }
      }

      /// <summary>
      /// Neither field is required.
      /// </summary>
      public override bool IsInitialized() {
        return true;
      }
 
 
    }
    }

    namespace com.elvitix.mo.message {
    /// <summary>
    /// Has no fields. The SendData field below caches the encoded size, which is always 0.
    /// </summary>
    [global::System.Serializable]
    public class CSResetGBoss: PacketDistributed {
      
      private int SendData = -1;
      public override int SerializedSize() {
          int size = SendData;
          if (size != -1) return size;
          
          size = 0;
          SendData = size;
          return size;
      }

      /// <summary>
      /// Writes nothing; the call only primes the size cache.
      /// </summary>
      public override void WriteTo(pb::CodedOutputStream output) {
        int size = SerializedSize();
      }

      /// <summary>
      /// Consumes and discards all fields until ReadTag returns 0.
      /// </summary>
      public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
        CSResetGBoss thisBuilder = (CSResetGBoss)builder;
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return thisBuilder;
            }
            default: { input.SkipField(tag); break; }
          }
        }
      }

      public override bool IsInitialized() {
        return true;
      }
 
 
    }
    }

    namespace com.elvitix.mo.message {
    /// <summary>
    /// Has no fields, so SerializedSize, WriteTo and MergeFrom reduce to "zero bytes" and "skip
    /// everything".
    /// </summary>
    [global::System.Serializable]
    public class CSResetGrave: PacketDistributed {
      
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
      /// Any tags present in the input are skipped, so decoding always yields the same empty
      /// message.
      /// </summary>
      public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
        CSResetGrave thisBuilder = (CSResetGrave)builder;
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return thisBuilder;
            }
            default: { input.SkipField(tag); break; }
          }
        }
      }

      public override bool IsInitialized() {
        return true;
      }
 
 
    }
    }

    namespace com.elvitix.mo.message {
    /// <summary>
    /// Has no fields and behaves like CSResetGrave: it encodes to zero bytes and decodes by
    /// skipping all input.
    /// </summary>
    [global::System.Serializable]
    public class CSResetMGrave: PacketDistributed {
      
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
      /// The builder is cast to this type; the loop only skips fields and returns at end of input.
      /// </summary>
      public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
        CSResetMGrave thisBuilder = (CSResetMGrave)builder;
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return thisBuilder;
            }
            default: { input.SkipField(tag); break; }
          }
        }
      }

      public override bool IsInitialized() {
        return true;
      }
 
 
    }
    }

    namespace com.elvitix.mo.message {
    /// <summary>
    /// Has no fields; its encoded form is empty and decoding discards any content.
    /// </summary>
    [global::System.Serializable]
    public class CSResetSale: PacketDistributed {
      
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
      /// Every tag is skipped, so the returned builder is unchanged apart from the cast check.
      /// </summary>
      public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
        CSResetSale thisBuilder = (CSResetSale)builder;
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return thisBuilder;
            }
            default: { input.SkipField(tag); break; }
          }
        }
      }

      public override bool IsInitialized() {
        return true;
      }
 
 
    }
    #endregion
    
  }
