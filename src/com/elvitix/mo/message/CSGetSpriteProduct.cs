/*
 * Holds one optional int, field 1, and encodes and decodes it in protocol buffer wire format
 * through the PacketDistributed overrides. Setting it through SpriteId, the alias shengIngId or
 * SetSpriteId marks it present and clears the cached size, so the next SerializedSize call
 * recounts. WriteTo emits field 1 only once it has been set, and MergeFrom fills the instance
 * passed as its second argument.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.FieldAccess;
using System;
using pb = Google.ProtocolBuffers;
namespace com.elvitix.mo.message {
  [System.Serializable]
  public class CSGetSpriteProduct : PacketDistributed {
    public const int SpriteIdFieldNumber = 1;
    private bool hasSpriteId;
    private int spriteId_ = 0;
    public bool HasSpriteId {
      get { return hasSpriteId; }
    }
    public int shengIngId { get { return SpriteId; } set { SpriteId = value; } }
    public int SpriteId {
      get { return spriteId_; }
      set { SetSpriteId(value); }
    }
    /// <summary>
    /// Marking presence is what makes SerializedSize and WriteTo include the field, so a value of 0
    /// set here is still written.
    /// </summary>
    public void SetSpriteId(int value) {
      hasSpriteId = true;
      memoizedSerializedSize = -1;
      spriteId_ = value;
    }
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      if (HasSpriteId) {
        // Tag byte plus varint: SpriteId 5 costs 1 + 1 = 2 bytes, and a negative id costs 1 + 10 =
        // 11.
        size += pb::CodedOutputStream.ComputeInt32Size(1, SpriteId);
      }
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasSpriteId) {
        output.WriteInt32(1, SpriteId);
      }
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      // The second argument is the object to fill. Passing any other message type throws
      // InvalidCastException at this cast.
      CSGetSpriteProduct resultDistributed = (CSGetSpriteProduct)extensionRegistry;
      
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0:
            return resultDistributed;
          // Tag 8 is field 1 with varint wire type. A second field 1 in the input overwrites the
          // earlier value.
          case 8: {
            resultDistributed.SpriteId = input.ReadInt32();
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
