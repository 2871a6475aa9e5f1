/*
 * Encodes a protocol buffers message made of an int32 id (field 1) and a repeated string list
 * (field 2), written as one tagged string per element. SetId and AddParams clear the cached size.
 * SerializedSize sums the id and each element's length-prefixed bytes, plus one tag byte per
 * element. MergeFrom appends each decoded string, so merging into an instance that already has
 * params keeps the earlier ones ahead of the new.
 */
#pragma warning disable 1591, 0612, 612, 3021

#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  [global::System.Serializable]
  public class NoticeContent : PacketDistributed {
    public const int IdFieldNumber = 1;
    public const int ParamsFieldNumber = 2;
    /// <summary>
    /// Despite the name, this caches the size of the whole message. AddParams resets it.
    /// </summary>
    private int _paramsMemoizedSerializedSize = -1;

    private bool HasId_;
    private int id_ = 0;
    public bool HasId {
      get { return HasId_; }
    }
    public int noticeId { get { return Id; } set { Id = value; } }
    public int Id {
      get { return id_; }
      set { SetId(value); }
    }

    public void SetId(int value) {
      HasId_ = true;
      _paramsMemoizedSerializedSize = -1;
      id_ = value;
    }

    private pbc::PopsicleList<string> params_ = new pbc::PopsicleList<string>();
    public scg::IList<string> Params {
      // Returns a read-only view. Elements are added only through AddParams, which also clears the
      // cache.
      get { return pbc::Lists.AsReadOnly(params_); }
    }
    public int ParamsCount {
      get { return params_.Count; }
    }
    /// <summary>
    /// The index must lie in 0 to ParamsCount - 1; an index outside that range throws from the
    /// list.
    /// </summary>
    public string GetParams(int index) {
      return params_[index];
    }
    public void AddParams(string value) {
      params_.Add(value);
      _paramsMemoizedSerializedSize = -1;
    }

    public override int SerializedSize() {
      int size = _paramsMemoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasId) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, Id);
      }
      {
        int dataSize = 0;
        foreach (string element in Params) {
          // ComputeStringSize without a field number counts the length varint plus the UTF-8 bytes
          // and leaves out the tag. The lines below add one byte per element because tag 18 fits
          // in a single byte. Example: Id 5 with params "ab" and "c" gives 2 + (3 + 2) + 2 = 9.
          dataSize += pb::CodedOutputStream.ComputeStringSize(element);
        }
        size += dataSize;
        size += 1 * params_.Count;
      }
      _paramsMemoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasId) {
        output.WriteInt32(1, Id);
      }
      // With an empty list nothing is written for field 2. Otherwise each element gets its own tag
      // 18, not one packed block.
      if (params_.Count > 0) {
        foreach (string element in Params) {
          output.WriteString(2, element);
        }
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      NoticeContent builder = (NoticeContent) extensionRegistry;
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
            builder.Id = input.ReadInt32();
            break;
          }
          // Tag 18 is field 2 with wire type 2. Each occurrence appends one string, and duplicates
          // are kept.
          case 18: {
            builder.AddParams(input.ReadString());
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
