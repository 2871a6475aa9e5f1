/*
 * Pairs a hero id with a repeated list of AttStruct messages and converts them to and from the
 * wire format. The list is exposed read-only and grows through AddAttArray, which clears the
 * cached size. SerializedSize and WriteTo both walk it in insertion order, encoding each element
 * under field 2 with its own length prefix. MergeFrom appends every field-2 element it reads.
 * IsInitialized requires HeroID to be set and every element to be initialized.
 */
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message
  {

    [global::System.Serializable]
    public class HeroAtt : PacketDistributed {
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
      public const int kHeroIDFieldNumber = 1;
      public const int kAttArrayFieldNumber = 2;
      #endregion

      //base procedure
      public HeroAtt() {
      }

      #region Properties
      // HeroID
      private bool hasHeroID;
      private int heroID_;
      public bool HasHeroID {
        get{ return hasHeroID; }
      }
      public int hero_id { get { return HeroID; } set { HeroID = value; } }
      public int heroId { get { return HeroID; } set { HeroID = value; } }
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
            
      // AttArray
      private pbc::PopsicleList<AttStruct> attArray_ = new pbc::PopsicleList<AttStruct>();
      
      /// <summary>
      /// Returns a read-only view, so callers cannot add or remove through it. This leaves
      /// AddAttArray as the way to grow the list, which keeps the cached size in step.
      /// </summary>
      public global::System.Collections.Generic.IList<AttStruct> AttArray {
        get { return pbc::Lists.AsReadOnly(attArray_); }
      }
      /// <summary>
      /// All three names report the same element count as AttArrayCount.
      /// </summary>
      public int attArrayCount { get { return AttArrayCount; } }
      public int Count { get { return AttArrayCount; } }
      public int AttArray_Count { get { return AttArrayCount; } }
      public int AttArrayCount {
        get { return attArray_.Count; }
      }
      public AttStruct GetKeyList(int index) { return GetAttArray(index); }
      /// <summary>
      /// index must lie in 0 to AttArrayCount - 1. GetKeyList is a second name for this lookup.
      /// </summary>
      public AttStruct GetAttArray(int index) {
        return attArray_[index];
      }
      
      /// <summary>
      /// Appending resets the cached size.
      /// </summary>
      public void AddAttArray(AttStruct value) {
        attArray_.Add(value);
        memoizedSerializedSize = -1;
      }
      #endregion

      public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) {
          return size;
        }

        size = 0;
        if (HasHeroID) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, HeroID);
        }
        // Each element gets its own tag and length prefix. Example: HeroID = 7 plus two elements
        // of 4 bytes each gives 2 + 2 × (1 + 1 + 4) = 14 bytes.
        foreach (AttStruct element in AttArray) {
          int msgSize = element.SerializedSize();
          size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
        }
        memoizedSerializedSize = size;
        return size;
      }
      public override void WriteTo(pb::CodedOutputStream output) {
        int size = SerializedSize();
        if (HasHeroID) {
          output.WriteInt32(1, HeroID);
        }
        foreach (AttStruct element in AttArray) {
          output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
          output.WriteRawVarint32((uint) element.SerializedSize());
          element.WriteTo(output); 
        }
      }
      
      public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed t) {
        HeroAtt result = (HeroAtt)t;
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return result;
            }
            case 8: {
              result.HeroID = input.ReadInt32();
              break;
            }
            // Tag 18 is field 2 with wire type 2. Each occurrence is appended, so merging into an
            // instance that already has elements adds to them instead of replacing them.
            case 18: {
              AttStruct mm = new AttStruct();
              input.ReadMessage(mm);
              result.AddAttArray(mm);
              break;
            }
            default: { input.SkipField(tag); break; }
          }
        }
      }

      public override bool IsInitialized() {
        // HeroID is the one required field here: an instance without it fails even if every
        // element is initialized.
        if (!HasHeroID) return false;
        foreach (AttStruct element in attArray_) {
          if (!element.IsInitialized()) {
            return false;
          }
        }
        return true;
      }
    }
  }
