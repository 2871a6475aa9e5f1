/*
 * Pairs a return code with a repeated list of RandCopyInfo messages and maps them to protocol
 * buffer fields 1 and 2. SetRetCode and AddRandCopy clear the cached byte size, and SerializedSize
 * rebuilds and caches it. WriteTo emits the same fields in the same order, each list element
 * behind a tag and a length prefix. MergeFrom fills the message passed to it until the stream
 * ends.
 */
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class SCGetRandCopy : PacketDistributed {

    public const int RETCODE_FIELD_NUMBER = 1;
    public const int RANDCOPY_FIELD_NUMBER = 2;
    /// <summary>
    /// Marks field 1 as present, so an explicitly set 0 is still written.
    /// </summary>
    private bool hasRetCode;
    private int retCode_ = 0;
    private pbc::PopsicleList<global::com.elvitix.mo.message.RandCopyInfo> randCopy_ = new pbc::PopsicleList<global::com.elvitix.mo.message.RandCopyInfo>();
    /// <summary>
    /// Sentinel -1 means not computed; AddRandCopy resets it to that.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public bool HasRetCode {
      get { return hasRetCode; }
    }
    
    /// <summary>
    /// result reads and writes RetCode, so setting it also marks HasRetCode.
    /// </summary>
    public int result { get { return RetCode; } set { RetCode = value; } }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }

    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }

    /// <summary>
    /// noteList returns the same read-only list as RandCopyList, and noteCount returns its count.
    /// </summary>
    public scg::IList<global::com.elvitix.mo.message.RandCopyInfo> noteList { get { return RandCopyList; } }
    public scg::IList<global::com.elvitix.mo.message.RandCopyInfo> RandCopyList {
      get { return pbc::Lists.AsReadOnly(randCopy_); }
    }
    public int noteCount { get { return RandCopyCount; } }
    public int RandCopyCount {
      get { return randCopy_.Count; }
    }
    /// <summary>
    /// The index is not checked here and is left to the list indexer.
    /// </summary>
    public global::com.elvitix.mo.message.RandCopyInfo GetRandCopy(int index) {
      return randCopy_[index];
    }
    /// <summary>
    /// Duplicates are kept, and each element becomes its own field-2 entry.
    /// </summary>
    public void AddRandCopy(global::com.elvitix.mo.message.RandCopyInfo value) {
      randCopy_.Add(value);
      memoizedSerializedSize = -1;
    }

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      foreach (global::com.elvitix.mo.message.RandCopyInfo element in RandCopyList) {
        // A 130-byte RandCopyInfo adds 1 tag byte + 2 length bytes + 130 = 133, since 130 needs a
        // two-byte varint.
        int messageSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
      }
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      // Each length prefix must equal what the element's WriteTo then writes, or a reader
      // misframes the rest.
      foreach (global::com.elvitix.mo.message.RandCopyInfo element in RandCopyList) {
        output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      // The passed message is cast to SCGetRandCopy, filled in place, and returned when ReadTag
      // yields 0.
      SCGetRandCopy builder = (SCGetRandCopy) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return builder;
          }
          // Unknown tags are ignored and their value skipped.
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            builder.RetCode = input.ReadInt32();
            break;
          }
          // Tag 18 is field 2, length-delimited. Each occurrence appends, so existing elements
          // stay.
          case 18: {
            global::com.elvitix.mo.message.RandCopyInfo subBuilder = new global::com.elvitix.mo.message.RandCopyInfo();
            input.ReadMessage(subBuilder);
            builder.AddRandCopy(subBuilder);
            break;
          }
        }
      }
    }

    public override bool IsInitialized() {
      // Returns false at the first uninitialized element. An empty list gives true.
      foreach (global::com.elvitix.mo.message.RandCopyInfo element in RandCopyList) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
  }
  #endregion
  
}
