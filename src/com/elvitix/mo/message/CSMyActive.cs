/*
 * Holds one optional int32 in protobuf field 1 and converts it to and from the wire format through
 * the PacketDistributed overrides. Setting Type_ marks the field present and clears the cached
 * size. SerializedSize fills that cache, WriteTo emits the field only when it is present, and
 * MergeFrom reads tags until tag 0.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.Collections;
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
  [global::System.Serializable]
  public class CSMyActive : PacketDistributed {
    /// <summary>
    /// Type is the field number, 1, not a field value; the value itself lives in Type_.
    /// </summary>
    public const int Type = 1;
    private bool hasType;
    private int type_;
    /// <summary>
    /// A value of -1 means the size has not been computed yet; every setter puts it back to -1 so
    /// the next SerializedSize recounts.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public bool HasType {
      get { return hasType; }
    }
    public int Type_ {
      get { return type_; }
      set { SetType(value); }
    }
    public void SetType(int value) {
      hasType = true;
      memoizedSerializedSize = -1;
      type_ = value;
    }

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }

      size = 0;
      if (HasType) {
        // The size is a tag plus a varint. A value of 5 takes 1 + 1 = 2 bytes, while a negative
        // value is sign-extended to 10 varint bytes, giving 11.
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, Type_);
      }
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasType) {
        output.WriteInt32(1, Type_);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSMyActive message = (CSMyActive) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch(tag) {
          case 0: {
            return message;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            message.Type_ = input.ReadInt32();
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      return true;
    }
  }
}
