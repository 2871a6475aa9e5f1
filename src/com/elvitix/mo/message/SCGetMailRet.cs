/*
 * Reply carrying an optional int32 RetCode (field 1) and a list of MailInfo entries (repeated
 * field 2). SerializedSize sums RetCode, if set, and a tag, a length varint and the body for each
 * mail. WriteTo writes the same pieces in the same order, taking each mail's size just before
 * writing it. MergeFrom keeps the last RetCode and appends a freshly decoded MailInfo for every
 * tag 18, and IsInitialized is true only when every mail reports initialized.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  
  [global::System.Serializable]
  public class SCGetMailRet : PacketDistributed {
    public const int RETCODE_FIELD_NUMBER = 1;
    private bool hasRetCode;
    private int retCode_ = 0;
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    /// <summary>
    /// Read-only alias of RetCode.
    /// </summary>
    public int Error { get { return RetCode; } }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }
    
    public const int MAILS_FIELD_NUMBER = 2;
    private pbc::PopsicleList<global::com.elvitix.mo.message.MailInfo> mails_ = new pbc::PopsicleList<global::com.elvitix.mo.message.MailInfo>();
    public scg::IList<global::com.elvitix.mo.message.MailInfo> MailsList {
      get { return pbc::Lists.AsReadOnly(mails_); }
    }
    /// <summary>
    /// Read-only alias of MailsCount.
    /// </summary>
    public int infoCount { get { return MailsCount; } }
    public int MailsCount {
      get { return mails_.Count; }
    }
    public global::com.elvitix.mo.message.MailInfo GetMails(int index) {
      return mails_[index];
    }
    /// <summary>
    /// Keeps the reference; edits made to that MailInfo afterwards leave this message's cached size
    /// untouched.
    /// </summary>
    public void AddMails(global::com.elvitix.mo.message.MailInfo value) {
      mails_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    private int memoizedSerializedSize = -1;
    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      foreach (global::com.elvitix.mo.message.MailInfo element in MailsList) {
        int messageSize = element.SerializedSize();
        // Mails of 10 and 130 bytes add (1 + 1 + 10) + (1 + 2 + 130) = 145, since lengths above
        // 127 need two varint bytes.
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)messageSize) + messageSize;
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      foreach (global::com.elvitix.mo.message.MailInfo element in MailsList) {
        output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
        // The prefix comes from the element's own cached size, the same figure this message's
        // SerializedSize added up.
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCGetMailRet builder = (SCGetMailRet) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0:
          {
            return builder;
          }
          case 8: {
            builder.RetCode = input.ReadInt32();
            break;
          }
          case 18: {
            global::com.elvitix.mo.message.MailInfo subMessage = new global::com.elvitix.mo.message.MailInfo();
            input.ReadMessage(subMessage);
            // Each tag 18 adds one entry, so an input without any tag 18 leaves the list empty.
            builder.AddMails(subMessage);
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      foreach(global::com.elvitix.mo.message.MailInfo element in MailsList) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
  }
  
}

#endregion Designer generated code
