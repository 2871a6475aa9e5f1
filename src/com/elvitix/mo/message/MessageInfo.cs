/*
 * Encodes a protocol buffers message with these fields: a 64-bit time, two int32 codes, a string,
 * an embedded FriendInfo as field 5, and a boolean stored as int32 field 6. Setters mark presence
 * and clear _size. SerializedSize asks the sender for its own size to build the length prefix, so
 * the sender's cache is filled along with this one. WriteTo writes the sender as a tag, a length
 * varint and its body. MergeFrom decodes a fresh FriendInfo for tag 42 and puts it in place of the
 * current sender.
 */
#pragma warning disable 1591, 0612, 612, 3021

#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  [global::System.Serializable]
  public class MessageInfo : PacketDistributed {
    public const int TimeFieldNumber = 1;
    public const int TypeFieldNumber = 2;
    public const int SubTypeFieldNumber = 3;
    public const int ContentFieldNumber = 4;
    public const int SenderFieldNumber = 5;
    private int _size = -1;

    private bool HasTime_;
    private long time_ = 0L;
    public bool HasTime {
      get { return HasTime_; }
    }
    public long Time {
      get { return time_; }
      set { SetTime(value); }
    }

    public void SetTime(long value) {
      HasTime_ = true;
      _size = -1;
      time_ = value;
    }

    private bool HasType_;
    private int type_ = 0;
    public bool HasType {
      get { return HasType_; }
    }
    public int type { get { return Type; } set { Type = value; } }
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
    private string content_ = global::System.String.Empty;
    public bool HasContent {
      get { return HasContent_; }
    }
    public string words { get { return Content; } set { Content = value; } }
    /// <summary>
    /// Writes through to the sender's Name, which clears the sender's own cache. Clearing _size
    /// here as well matters because this message's cached size includes the sender's.
    /// </summary>
    public string sendName { get { return Sender.Name; } set { Sender.Name = value; _size = -1; } }
    public string Content {
      get { return content_; }
      set { SetContent(value); }
    }

    public void SetContent(string value) {
      HasContent_ = true;
      _size = -1;
      content_ = value;
    }

    private bool HasSender_;
    /// <summary>
    /// Starts as an empty FriendInfo rather than null, so Sender.Name, sendName and the size and
    /// write paths work before any sender is assigned.
    /// </summary>
    private com.elvitix.mo.message.FriendInfo sender_ = new com.elvitix.mo.message.FriendInfo();
    public bool HasSender {
      get { return HasSender_; }
    }
    public com.elvitix.mo.message.FriendInfo sender { get { return Sender; } set { Sender = value; } }
    public com.elvitix.mo.message.FriendInfo Sender {
      get { return sender_; }
      set { SetSender(value); }
    }

    public void SetSender(com.elvitix.mo.message.FriendInfo value) {
      HasSender_ = true;
      _size = -1;
      sender_ = value;
    }

    /// <summary>
    /// The sendPlayer setter stores only 1 or 0. After decoding, any nonzero value read for field 6
    /// reads back as true.
    /// </summary>
    private bool hasSendPlayer_;
    private int sendPlayer_;
    /// <summary>Field 6, which the client reads and no other field of this message holds.</summary>
    public bool sendPlayer { get { return sendPlayer_ != 0; } set { hasSendPlayer_ = true; sendPlayer_ = (value ? 1 : 0); _size = -1; } }
    public override int SerializedSize() {
      int size = _size;
      if (size != -1) return size;

      size = 0;
      if (HasTime) {
        // Time is int64, so 1,000,000,000,000 needs 40 bits. That costs one tag byte plus a
        // six-byte varint, 7 in all.
        size += pb::CodedOutputStream.ComputeInt64Size(1, Time);
      }
      if (HasType) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, Type);
      }
      if (HasSubType) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, SubType);
      }
      if (HasContent) {
        size += pb::CodedOutputStream.ComputeStringSize(4, Content);
      }
      // The sender is counted whether or not HasSender is set. An untouched sender has a 0-byte
      // body, so it still adds 2 bytes: tag 42 and a length of 0.
      int senderSize = Sender.SerializedSize();
      size += pb::CodedOutputStream.ComputeTagSize(5) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) senderSize) + senderSize;
      if (hasSendPlayer_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(6, sendPlayer_);
      _size = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasTime) {
        output.WriteInt64(1, Time);
      }
      if (HasType) {
        output.WriteInt32(2, Type);
      }
      if (HasSubType) {
        output.WriteInt32(3, SubType);
      }
      if (HasContent) {
        output.WriteString(4, Content);
      }
      // Written under the same unconditional rule as in SerializedSize, so the bytes written match
      // the computed size.
      output.WriteTag(5, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint)Sender.SerializedSize());
      Sender.WriteTo(output);
      if (hasSendPlayer_) output.WriteInt32(6, sendPlayer_);
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      MessageInfo builder = (MessageInfo) extensionRegistry;
      // Needed because case 48 stores sendPlayer_ directly rather than through the sendPlayer
      // setter, which would otherwise have cleared the cache.
      builder._size = -1;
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
            builder.Time = input.ReadInt64();
            break;
          }
          case 16: {
            builder.Type = input.ReadInt32();
            break;
          }
          case 24: {
            builder.SubType = input.ReadInt32();
            break;
          }
          case 34: {
            builder.Content = input.ReadString();
            break;
          }
          case 42: {
            // A new FriendInfo is decoded and then assigned, so a sender already present is
            // replaced rather than merged into.
            FriendInfo subBuilder = new FriendInfo();
            input.ReadMessage(subBuilder);
            builder.Sender = subBuilder;
            break;
          }
          case 48: { builder.hasSendPlayer_ = true; builder.sendPlayer_ = input.ReadInt32(); break; }
        }
      }
    }
    public override bool IsInitialized() {
      // Only a present sender is checked; an unset default sender is not consulted.
      if (HasSender && !Sender.IsInitialized()) {
        return false;
      }
      return true;
    }
  }
}

#endregion Designer generated code
