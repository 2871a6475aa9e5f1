/*
 * Encodes a mail operation request made of an optional int64 Id (field 1), an optional int32
 * Action (field 2) and an embedded MailInfo (field 3). Scalars are written only when their Has
 * flag is set, but MailInfo is sized and written every time, using the default instance when
 * nothing was assigned. SerializedSize and WriteTo both take the embedded length from
 * MailInfo.SerializedSize, so the prefix matches the bytes that follow. MergeFrom fills the given
 * instance and replaces MailInfo, rather than merging into it, whenever field 3 appears.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  
  [global::System.Serializable]
  public class CSOperateMail : PacketDistributed {
    public const int ID_FIELD_NUMBER = 1;
    private bool hasId;
    private long id_ = 0L;
    public bool HasId {
      get { return hasId; }
    }
    public long Id {
      get { return id_; }
      set { SetId(value); }
    }
    public void SetId(long value) {
      hasId = true;
      memoizedSerializedSize = -1;
      id_ = value;
    }
    
    public const int ACTION_FIELD_NUMBER = 2;
    private bool hasAction;
    private int action_ = 0;
    public bool HasAction {
      get { return hasAction; }
    }
    public int Action {
      get { return action_; }
      set { SetAction(value); }
    }
    public void SetAction(int value) {
      hasAction = true;
      memoizedSerializedSize = -1;
      action_ = value;
    }
    
    public const int MAILINFO_FIELD_NUMBER = 3;
    private bool hasMailInfo;
    /// <summary>
    /// Starts as a new MailInfo so field 3 always has an object to encode; assigning null makes
    /// SerializedSize and WriteTo throw NullReferenceException.
    /// </summary>
    private global::com.elvitix.mo.message.MailInfo mailInfo_ = new global::com.elvitix.mo.message.MailInfo();
    public bool HasMailInfo {
      get { return hasMailInfo; }
    }
    public global::com.elvitix.mo.message.MailInfo MailInfo {
      get { return mailInfo_; }
      set { SetMailInfo(value); }
    }
    /// <summary>
    /// Keeps the reference given; later changes made on that MailInfo do not clear this message's
    /// cached size, only a setter here does.
    /// </summary>
    public void SetMailInfo(global::com.elvitix.mo.message.MailInfo value) {
      hasMailInfo = true;
      memoizedSerializedSize = -1;
      mailInfo_ = value;
    }
    
    private int memoizedSerializedSize = -1;
    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasId) {
        size += pb::CodedOutputStream.ComputeInt64Size(1, Id);
      }
      if (HasAction) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, Action);
      }
      int messageSize = MailInfo.SerializedSize();
      // Length-delimited framing is a tag byte, a varint length, then the body: a 12-byte MailInfo
      // adds 1 + 1 + 12 = 14, and a 200-byte one needs a 2-byte length and adds 203.
      size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)messageSize) + messageSize;
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasId) {
        output.WriteInt64(1, Id);
      }
      if (HasAction) {
        output.WriteInt32(2, Action);
      }
      // Written whatever HasMailInfo says, matching the unconditional count in SerializedSize.
      output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) MailInfo.SerializedSize());
      MailInfo.WriteTo(output);
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSOperateMail builder = (CSOperateMail) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0:
          {
            return builder;
          }
          case 8: {
            builder.Id = input.ReadInt64();
            break;
          }
          case 16: {
            builder.Action = input.ReadInt32();
            break;
          }
          case 26: {
            // Decodes into a fresh MailInfo, so a second field 3 replaces the first one entirely.
            global::com.elvitix.mo.message.MailInfo subMessage = new global::com.elvitix.mo.message.MailInfo();
            input.ReadMessage(subMessage);
            builder.MailInfo = subMessage;
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      // Only an assigned MailInfo is checked; the default instance is not.
      if (HasMailInfo) {
        if (!MailInfo.IsInitialized()) return false;
      }
      return true;
    }
  }
  
}

#endregion Designer generated code
