/*
 * Holds a pet's 64-bit id as field 1 and an int pet id as field 2, each with a presence flag.
 * Encodes, sizes and decodes them using a size cache that each setter resets.
 */
using pb = global::Google.ProtocolBuffers;
namespace com.elvitix.mo.message {
  
  #region Messages
  [global::System.Serializable]
  public partial class PetInfo : PacketDistributed {
    public PetInfo() {}

    /// <summary>
    /// Declared before field 1, but SerializedSize, WriteTo and MergeFrom handle field 1 first, so
    /// the wire order follows field numbers and not declaration order.
    /// </summary>
    public const int PETID_FIELD_NUMBER = 2;
    private bool hasPetId;
    private int petId_ = 0;
    public bool HasPetId {
      get { return hasPetId; }
    }
    public int PetId {
      get { return petId_; }
      set { SetPetId(value); }
    }
    public void SetPetId(int value) {
      hasPetId = true;
      memoizedSerializedSize = -1;
      petId_ = value;
    }

    public const int ID_FIELD_NUMBER = 1;
    private bool hasId;
    private long id_ = 0L;
    public bool HasId {
      get { return hasId; }
    }
    public long Id {
      get { return id_; }
      set { SetId(value); }
    }
    public void SetId(long value) {
      hasId = true;
      memoizedSerializedSize = -1;
      id_ = value;
    }
    private int memoizedSerializedSize = -1;

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      // Id uses Int64 sizing: a value up to 127 takes one byte after the tag, and larger ids take
      // more, up to ten bytes.
      if (HasId) {
        size += pb::CodedOutputStream.ComputeInt64Size(1, Id);
      }
      if (HasPetId) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, PetId);
      }
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasId) {
        output.WriteInt64(1, Id);
      }
      if (HasPetId) {
        output.WriteInt32(2, PetId);
      }
    }

    /// <summary>
    /// Tag 8 reads Id as an int64 and tag 16 reads PetId as an int32; both set their presence flags
    /// through the property setters.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed _distributed) {
      global::com.elvitix.mo.message.PetInfo _distributedPetInfo = (global::com.elvitix.mo.message.PetInfo) _distributed;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return _distributedPetInfo;
          }
          case 8: {
            _distributedPetInfo.Id = input.ReadInt64();
            break;
          }
          case 16: {
            _distributedPetInfo.PetId = input.ReadInt32();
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
  #endregion
}
