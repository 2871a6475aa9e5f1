/*
 * Pairs a return code with a repeated list of CopyInfo messages and maps them to protocol buffer
 * fields 1 and 2. SetRetCode and AddCopyInfoList clear the cached byte size, and SerializedSize
 * rebuilds and caches it. WriteTo emits the same fields in the same order, with each list element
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
  public class SCGetCopyInfoRet : PacketDistributed {

    public const int RETCODE_FIELD_NUMBER = 1;
    public const int COPYINFOLIST_FIELD_NUMBER = 2;
    /// <summary>
    /// Marks field 1 as present, so an explicitly set 0 is still written.
    /// </summary>
    private bool hasRetCode;
    private int retCode_ = 0;
    private pbc::PopsicleList<global::com.elvitix.mo.message.CopyInfo> copyInfoList_ = new pbc::PopsicleList<global::com.elvitix.mo.message.CopyInfo>();
    /// <summary>
    /// -1 means the size has not been computed. AddCopyInfoList resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public bool HasRetCode {
      get { return hasRetCode; }
    }
    
    /// <summary>
    /// Error and RetCode are the same value, and setting either marks HasRetCode.
    /// </summary>
    public int Error { get { return RetCode; } set { RetCode = value; } }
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
    /// lfbItem returns the same read-only list as CopyInfoListList, and lfbItemCount returns its
    /// count.
    /// </summary>
    public scg::IList<global::com.elvitix.mo.message.CopyInfo> lfbItem { get { return CopyInfoListList; } }
    public scg::IList<global::com.elvitix.mo.message.CopyInfo> CopyInfoListList {
      // Read-only, so additions must go through AddCopyInfoList, which keeps the cached size in
      // step.
      get { return pbc::Lists.AsReadOnly(copyInfoList_); }
    }
    public int lfbItemCount { get { return CopyInfoListCount; } }
    public int CopyInfoListCount {
      get { return copyInfoList_.Count; }
    }
    public global::com.elvitix.mo.message.CopyInfo GetCopyInfoList(int index) {
      return copyInfoList_[index];
    }
    /// <summary>
    /// Duplicates are kept, and each element is written as its own field-2 entry.
    /// </summary>
    public void AddCopyInfoList(global::com.elvitix.mo.message.CopyInfo value) {
      copyInfoList_.Add(value);
      memoizedSerializedSize = -1;
    }

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      foreach (global::com.elvitix.mo.message.CopyInfo element in CopyInfoListList) {
        int messageSize = element.SerializedSize();
        // A 10-byte CopyInfo adds 1 tag byte + 1 length byte + 10 = 12. An empty list adds
        // nothing.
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
      foreach (global::com.elvitix.mo.message.CopyInfo element in CopyInfoListList) {
        // The prefix written here must match the bytes the element's WriteTo produces next, or a
        // reader misframes everything after it.
        output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      // The passed message is cast to SCGetCopyInfoRet, which throws InvalidCastException for any
      // other type, filled in place and returned.
      SCGetCopyInfoRet builder = (SCGetCopyInfoRet) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return builder;
          }
          // Unknown tags are ignored and their value bytes skipped.
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            builder.RetCode = input.ReadInt32();
            break;
          }
          // Tag 18 is field 2, length-delimited. Each occurrence appends, so existing elements and
          // duplicates are kept.
          case 18: {
            global::com.elvitix.mo.message.CopyInfo subBuilder = new global::com.elvitix.mo.message.CopyInfo();
            input.ReadMessage(subBuilder);
            builder.AddCopyInfoList(subBuilder);
            break;
          }
        }
      }
    }

    public override bool IsInitialized() {
      // Returns false at the first uninitialized element. An empty list gives true.
      foreach (global::com.elvitix.mo.message.CopyInfo element in CopyInfoListList) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
  }
  #endregion
  
}
