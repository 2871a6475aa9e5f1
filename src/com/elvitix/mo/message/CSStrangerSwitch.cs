/*
 * Encodes a one-field protocol buffers message whose only field is an int32 code, field 1;
 * nSetting is a second name for the same value. SetCode marks presence and clears the cached size,
 * and SerializedSize computes and caches it. WriteTo emits the field only when present, and
 * MergeFrom fills the given instance from the stream until end of input.
 */
#pragma warning disable 1591, 0612, 612, 3021

#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  [global::System.Serializable]
  public class CSStrangerSwitch : PacketDistributed {
    public const int CodeFieldNumber = 1;
    private int _size = -1;

    private bool HasCode_;
    private int code_ = 0;
    public bool HasCode {
      get { return HasCode_; }
    }
    /// <summary>
    /// Goes through Code and so through SetCode, which marks field 1 present and clears the cache
    /// just as a direct assignment does.
    /// </summary>
    public int nSetting { get { return Code; } set { Code = value; } }
    public int Code {
      get { return code_; }
      set { SetCode(value); }
    }

    public void SetCode(int value) {
      HasCode_ = true;
      _size = -1;
      code_ = value;
    }

    /// <summary>
    /// Once computed, the size is cached; SetCode resets it.
    /// </summary>
    public override int SerializedSize() {
      int size = _size;
      if (size != -1) return size;

      size = 0;
      // If Code was never set, the size is 0 and WriteTo writes nothing. Code 5 gives 2 bytes; a
      // negative code costs 11, because int32 varints are sign-extended to ten bytes.
      if (HasCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, Code);
      }
      _size = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasCode) {
        output.WriteInt32(1, Code);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSStrangerSwitch builder = (CSStrangerSwitch) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0x00: {
            return builder;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            builder.Code = input.ReadInt32();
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

#endregion Designer generated code
