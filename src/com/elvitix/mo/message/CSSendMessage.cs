/*
 * Carries a protocol buffers message of four fields: type, subtype, a text content string and a
 * receiver. The content is a length-delimited string and the other three are int32 varints. Each
 * setter records presence and clears _size, so SerializedSize recomputes after any change and then
 * caches the result. WriteTo writes the present fields in ascending field order. MergeFrom decodes
 * tags into the instance passed as its second argument until ReadTag yields 0, skipping tags it
 * does not know.
 */
#pragma warning disable 1591, 0612, 612, 3021

#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  [global::System.Serializable]
  public class CSSendMessage : PacketDistributed {
    public const int TypeFieldNumber = 1;
    public const int SubTypeFieldNumber = 2;
    public const int ContentFieldNumber = 3;
    public const int ReceiverFieldNumber = 4;
    /// <summary>
    /// Cached result of SerializedSize; -1 means not computed. Each setter resets it.
    /// </summary>
    private int _size = -1;

    private bool HasType_;
    private int type_ = 0;
    public bool HasType {
      get { return HasType_; }
    }
    public int Type {
      get { return type_; }
      set { SetType(value); }
    }

    public void SetType(int value) {
      HasType_ = true;
      _size = -1;
      type_ = value;
    }

    private bool HasSubType_;
    private int subType_ = 0;
    public bool HasSubType {
      get { return HasSubType_; }
    }
    public int SubType {
      get { return subType_; }
      set { SetSubType(value); }
    }

    public void SetSubType(int value) {
      HasSubType_ = true;
      _size = -1;
      subType_ = value;
    }

    private bool HasContent_;
    /// <summary>
    /// Content starts empty and absent. Only SetContent makes it part of the encoding, even when
    /// the value set is the empty string, which then costs 2 bytes (tag and zero length).
    /// </summary>
    private string content_ = global::System.String.Empty;
    public bool HasContent {
      get { return HasContent_; }
    }
    public string Content {
      get { return content_; }
      set { SetContent(value); }
    }

    public void SetContent(string value) {
      HasContent_ = true;
      _size = -1;
      content_ = value;
    }

    private bool HasReceiver_;
    private int receiver_ = 0;
    public bool HasReceiver {
      get { return HasReceiver_; }
    }
    public int Receiver {
      get { return receiver_; }
      set { SetReceiver(value); }
    }

    public void SetReceiver(int value) {
      HasReceiver_ = true;
      _size = -1;
      receiver_ = value;
    }

    public override int SerializedSize() {
      int size = _size;
      if (size != -1) return size;

      size = 0;
      if (HasType) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, Type);
      }
      if (HasSubType) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, SubType);
      }
      if (HasContent) {
        // A string costs a tag, a length varint and its UTF-8 bytes, so Content "hi" is 1 + 1 + 2
        // = 4 bytes. With Type 1, SubType 2 and Receiver 300 the total is 2 + 2 + 4 + 3 = 11.
        size += pb::CodedOutputStream.ComputeStringSize(3, Content);
      }
      if (HasReceiver) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, Receiver);
      }
      _size = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasType) {
        output.WriteInt32(1, Type);
      }
      if (HasSubType) {
        output.WriteInt32(2, SubType);
      }
      if (HasContent) {
        output.WriteString(3, Content);
      }
      if (HasReceiver) {
        output.WriteInt32(4, Receiver);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      // The argument is filled in place and returned. Fields absent from the input keep their
      // prior values and presence flags.
      CSSendMessage builder = (CSSendMessage) extensionRegistry;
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
            builder.Type = input.ReadInt32();
            break;
          }
          case 16: {
            builder.SubType = input.ReadInt32();
            break;
          }
          // Tag 26 is field 3 with wire type 2 (length-delimited). Tags 8, 16 and 32 are fields 1,
          // 2 and 4 as varints.
          case 26: {
            builder.Content = input.ReadString();
            break;
          }
          case 32: {
            builder.Receiver = input.ReadInt32();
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
