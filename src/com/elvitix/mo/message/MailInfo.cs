/*
 * Describes one mail as seven optional fields numbered 1 to 7: int64 Id, int32 SubType, int64
 * Time, int32 Receiver, string Content, string Reward and int64 Expiration. Each setter raises
 * that field's Has flag and clears the cached size, and only flagged fields are sized and written,
 * in field-number order, so a fresh instance encodes to zero bytes. MergeFrom decodes by tag into
 * the given instance, and a repeated tag overwrites the earlier value. CSOperateMail and
 * SCGetMailRet embed it as a length-delimited field.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  
  [global::System.Serializable]
  public class MailInfo : PacketDistributed {
    public const int ID_FIELD_NUMBER = 1;
    private bool hasId;
    private long id_ = 0L;
    public bool HasId {
      get { return hasId; }
    }
    /// <summary>
    /// Read-only alias of Id; the alias properties that follow likewise have no setter.
    /// </summary>
    public long sMailID { get { return Id; } }
    public long Id {
      get { return id_; }
      set { SetId(value); }
    }
    public void SetId(long value) {
      hasId = true;
      memoizedSerializedSize = -1;
      id_ = value;
    }
    
    public const int SUBTYPE_FIELD_NUMBER = 2;
    private bool hasSubType;
    private int subType_ = 0;
    public bool HasSubType {
      get { return hasSubType; }
    }
    /// <summary>
    /// Returns SubType, an int.
    /// </summary>
    public int sTitle { get { return SubType; } }
    public int SubType {
      get { return subType_; }
      set { SetSubType(value); }
    }
    public void SetSubType(int value) {
      hasSubType = true;
      memoizedSerializedSize = -1;
      subType_ = value;
    }
    
    public const int TIME_FIELD_NUMBER = 3;
    private bool hasTime;
    private long time_ = 0L;
    public bool HasTime {
      get { return hasTime; }
    }
    public long sSendTime { get { return Time; } }
    public long Time {
      get { return time_; }
      set { SetTime(value); }
    }
    public void SetTime(long value) {
      hasTime = true;
      memoizedSerializedSize = -1;
      time_ = value;
    }
    
    public const int RECEIVER_FIELD_NUMBER = 4;
    private bool hasReceiver;
    private int receiver_ = 0;
    public bool HasReceiver {
      get { return hasReceiver; }
    }
    /// <summary>
    /// Returns Receiver, an int.
    /// </summary>
    public int sName { get { return Receiver; } }
    public int Receiver {
      get { return receiver_; }
      set { SetReceiver(value); }
    }
    public void SetReceiver(int value) {
      hasReceiver = true;
      memoizedSerializedSize = -1;
      receiver_ = value;
    }
    
    public const int CONTENT_FIELD_NUMBER = 5;
    private bool hasContent;
    /// <summary>
    /// Content is written only after SetContent was called, even if the assigned value equals this
    /// default.
    /// </summary>
    private string content_ = "";
    public bool HasContent {
      get { return hasContent; }
    }
    public string sBody { get { return Content; } }
    public string Content {
      get { return content_; }
      set { SetContent(value); }
    }
    public void SetContent(string value) {
      hasContent = true;
      memoizedSerializedSize = -1;
      content_ = value;
    }
    
    public const int REWARD_FIELD_NUMBER = 6;
    private bool hasReward;
    private string reward_ = "";
    public bool HasReward {
      get { return hasReward; }
    }
    public string sReward { get { return Reward; } }
    public string Reward {
      get { return reward_; }
      set { SetReward(value); }
    }
    public void SetReward(string value) {
      hasReward = true;
      memoizedSerializedSize = -1;
      reward_ = value;
    }
    
    public const int EXPIRATION_FIELD_NUMBER = 7;
    private bool hasExpiration;
    private long expiration_ = 0L;
    public bool HasExpiration {
      get { return hasExpiration; }
    }
    /// <summary>
    /// Expiration has no alias property, unlike the fields above.
    /// </summary>
    public long Expiration {
      get { return expiration_; }
      set { SetExpiration(value); }
    }
    public void SetExpiration(long value) {
      hasExpiration = true;
      memoizedSerializedSize = -1;
      expiration_ = value;
    }
    
    private int memoizedSerializedSize = -1;
    
    /// <summary>
    /// Size is cached after the first call. Any setter used later clears it.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasId) {
        // Id 1000 takes one tag byte plus two varint bytes, 3 in total.
        size += pb::CodedOutputStream.ComputeInt64Size(1, Id);
      }
      if (HasSubType) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, SubType);
      }
      if (HasTime) {
        size += pb::CodedOutputStream.ComputeInt64Size(3, Time);
      }
      if (HasReceiver) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, Receiver);
      }
      if (HasContent) {
        // String size is tag, varint length and UTF-8 bytes: "hi" gives 1 + 1 + 2 = 4.
        size += pb::CodedOutputStream.ComputeStringSize(5, Content);
      }
      if (HasReward) {
        size += pb::CodedOutputStream.ComputeStringSize(6, Reward);
      }
      if (HasExpiration) {
        size += pb::CodedOutputStream.ComputeInt64Size(7, Expiration);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      // Writes exactly the fields SerializedSize counted, so a length prefix written by an
      // enclosing message matches these bytes.
      if (HasId) {
        output.WriteInt64(1, Id);
      }
      if (HasSubType) {
        output.WriteInt32(2, SubType);
      }
      if (HasTime) {
        output.WriteInt64(3, Time);
      }
      if (HasReceiver) {
        output.WriteInt32(4, Receiver);
      }
      if (HasContent) {
        output.WriteString(5, Content);
      }
      if (HasReward) {
        output.WriteString(6, Reward);
      }
      if (HasExpiration) {
        output.WriteInt64(7, Expiration);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      MailInfo builder = (MailInfo) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        // Tags are field number times 8 plus wire type: 8, 16, 24, 32 and 56 are varints for
        // fields 1 to 4 and 7, while 42 and 50 are length-delimited strings for fields 5 and 6.
        switch (tag) {
          case 0:
          {
            return builder;
          }
          case 8: {
            // Assigning through the setters raises Has flags and clears the cache as each field
            // arrives.
            builder.Id = input.ReadInt64();
            break;
          }
          case 16: {
            builder.SubType = input.ReadInt32();
            break;
          }
          case 24: {
            builder.Time = input.ReadInt64();
            break;
          }
          case 32: {
            builder.Receiver = input.ReadInt32();
            break;
          }
          case 42: {
            builder.Content = input.ReadString();
            break;
          }
          case 50: {
            builder.Reward = input.ReadString();
            break;
          }
          case 56: {
            builder.Expiration = input.ReadInt64();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    /// <summary>
    /// No field is required, so every instance counts as initialized.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }
  
}

#endregion Designer generated code
