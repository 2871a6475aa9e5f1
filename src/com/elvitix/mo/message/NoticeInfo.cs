/*
 * Encodes a protocol buffers message holding three kinds of field: a repeated list of embedded
 * NoticeContent messages as field 1, three int32 fields, and a vip value as field 5. Setters and
 * AddContent clear _size. SerializedSize asks every child for its size so it can frame each one as
 * a tag, a length varint and a body. WriteTo frames each child the same way before the scalar
 * fields. MergeFrom decodes each tag-10 entry into a new NoticeContent and appends it, and
 * IsInitialized checks every child.
 */
#pragma warning disable 1591, 0612, 612, 3021

#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  [global::System.Serializable]
  public class NoticeInfo : PacketDistributed {
    public const int ContentFieldNumber = 1;
    public const int DisplayFieldNumber = 2;
    public const int TypeFieldNumber = 3;
    public const int PriorityFieldNumber = 4;
    private int _size = -1;

    private pbc::PopsicleList<com.elvitix.mo.message.NoticeContent> content_ = new pbc::PopsicleList<com.elvitix.mo.message.NoticeContent>();
    /// <summary>
    /// A read-only view of the list only; the NoticeContent objects in it can still be changed
    /// through it and through GetContent.
    /// </summary>
    public scg::IList<com.elvitix.mo.message.NoticeContent> Content {
      get { return pbc::Lists.AsReadOnly(content_); }
    }
    public int contentCount { get { return ContentCount; } }
    public int ContentCount {
      get { return content_.Count; }
    }
    public com.elvitix.mo.message.NoticeContent GetContent(int index) {
      return content_[index];
    }
    /// <summary>
    /// Stores the reference it is given, so GetContent later returns that same object, and clears
    /// the cache so the new child is counted.
    /// </summary>
    public void AddContent(com.elvitix.mo.message.NoticeContent value) {
      content_.Add(value);
      _size = -1;
    }

    private bool HasDisplay_;
    private int display_ = 0;
    public bool HasDisplay {
      get { return HasDisplay_; }
    }
    public int showType { get { return Display; } set { Display = value; } }
    public int Display {
      get { return display_; }
      set { SetDisplay(value); }
    }

    public void SetDisplay(int value) {
      HasDisplay_ = true;
      _size = -1;
      display_ = value;
    }

    private bool HasType_;
    private int type_ = 0;
    public bool HasType {
      get { return HasType_; }
    }
    public int noticeType { get { return Type; } set { Type = value; } }
    public int Type {
      get { return type_; }
      set { SetType(value); }
    }

    public void SetType(int value) {
      HasType_ = true;
      _size = -1;
      type_ = value;
    }

    private bool HasPriority_;
    private int priority_ = 0;
    public bool HasPriority {
      get { return HasPriority_; }
    }
    public int Priority {
      get { return priority_; }
      set { SetPriority(value); }
    }

    public void SetPriority(int value) {
      HasPriority_ = true;
      _size = -1;
      priority_ = value;
    }

    private bool hasVip_;
    private int vip_;
    /// <summary>Field 5, which the client reads and no other field of this message holds.</summary>
    public int vip { get { return vip_; } set { hasVip_ = true; vip_ = value; _size = -1; } }
    public override int SerializedSize() {
      int size = _size;
      if (size != -1) return size;

      size = 0;
      foreach (NoticeContent element in Content) {
        // Example: a child whose body is 9 bytes adds 1 + 1 + 9 = 11. With no children the loop
        // adds nothing.
        int elementSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(1) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) elementSize) + elementSize;
      }
      if (HasDisplay) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, Display);
      }
      if (HasType) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, Type);
      }
      if (HasPriority) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, Priority);
      }
      // The cache also counts the child sizes. Changing a NoticeContent after this point leaves
      // this message's cached size stale.
      if (hasVip_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(5, vip_);
      _size = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      foreach (NoticeContent element in Content) {
        // Each child is framed as field 1, length-delimited. The length written is the child's own
        // SerializedSize and must equal the bytes its WriteTo then emits.
        output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      if (HasDisplay) {
        output.WriteInt32(2, Display);
      }
      if (HasType) {
        output.WriteInt32(3, Type);
      }
      if (HasPriority) {
        output.WriteInt32(4, Priority);
      }
      if (hasVip_) output.WriteInt32(5, vip_);
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      NoticeInfo builder = (NoticeInfo) extensionRegistry;
      // Reset because case 40 stores vip_ directly instead of going through the vip setter.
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
          // Tag 10 is field 1 with wire type 2. Each occurrence adds a new child, so entries
          // already in the list stay and the decoded ones follow them.
          case 10: {
            NoticeContent subBuilder = new NoticeContent();
            input.ReadMessage(subBuilder);
            builder.AddContent(subBuilder);
            break;
          }
          case 16: {
            builder.Display = input.ReadInt32();
            break;
          }
          case 24: {
            builder.Type = input.ReadInt32();
            break;
          }
          case 32: {
            builder.Priority = input.ReadInt32();
            break;
          }
          case 40: { builder.hasVip_ = true; builder.vip_ = input.ReadInt32(); break; }
        }
      }
    }
    public override bool IsInitialized() {
      // An empty list passes. Otherwise the first child reporting false makes the whole message
      // false.
      foreach (NoticeContent element in Content) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
  }
}

#endregion Designer generated code
