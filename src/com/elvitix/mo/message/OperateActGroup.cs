/*
 * Holds one activity-group record as a protocol buffer message with seventeen optional fields, and
 * converts it to and from the wire format. Each field keeps a value plus a presence flag. Every
 * setter, and each lower-case alias that forwards to one, raises the flag and sets
 * memoizedSerializedSize back to -1. SerializedSize adds up only the flagged fields and caches the
 * total. WriteTo emits the same flagged fields in field-number order. MergeFrom fills the instance
 * handed in as its second argument until the input's end tag. Fields 15 to 17 are kept by shorter
 * properties that follow the same pattern.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.DescriptorProtos;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.Serialization;
using pb = global::Google.ProtocolBuffers;
namespace com.elvitix.mo.message {
  #region Messages

  /// <summary>
  /// The constants below repeat the numbers that SerializedSize, WriteTo and MergeFrom write as
  /// literals. Renumbering a field means changing all four places, and the MergeFrom tag as well.
  /// </summary>
  [global::System.Serializable]
  public class OperateActGroup : PacketDistributed {
    #region Field Numbers
    public const int ACTIVITY_GROUP_ID_FIELD_NUMBER = 1;
    public const int GROUP_TITLE_FIELD_NUMBER = 2;
    public const int GROUP_DESCRIVE_FIELD_NUMBER = 3;
    public const int GROUP_ICON_FIELD_NUMBER = 4;
    public const int BANNER_RESOURCE_FIELD_NUMBER = 5;
    public const int OPEN_LEVEL_FIELD_NUMBER = 6;
    public const int OPEN_TIME_FIELD_NUMBER = 7;
    public const int CLOSE_TIME_FIELD_NUMBER = 8;
    public const int ONLINE_TIME_FIELD_NUMBER = 9;
    public const int OFFLINE_TIME_FIELD_NUMBER = 10;
    public const int ACT_PREFAB_FIELD_NUMBER = 11;
    public const int RELOAD_STYLE_FIELD_NUMBER = 12;
    public const int ACT_CLEAR_FIELD_NUMBER = 13;
    public const int OPEN_CONDITION_FIELD_NUMBER = 14;
    #endregion

    /// <summary>
    /// Each value has a has-flag beside it, and a field is sent only when its flag is true. A value
    /// equal to the default, 0 or an empty string, is still sent once a setter has run. A field
    /// that was never set reads back as that default.
    /// </summary>
    private bool hasActivity_group_id;
    private int activity_group_id_;
    private bool hasGroup_title;
    private string group_title_ = string.Empty;
    private bool hasGroup_describe;
    private string group_describe_ = string.Empty;
    private bool hasGroup_icon;
    private string group_icon_ = string.Empty;
    private bool hasBanner_resource;
    private string banner_resource_ = string.Empty;
    private bool hasOpen_level;
    private int open_level_;
    private bool hasOpen_time;
    private long open_time_;
    private bool hasClose_time;
    private long close_time_;
    private bool hasOnline_time;
    private long online_time_;
    private bool hasOffline_time;
    private long offline_time_;
    private bool hasAct_prefab;
    private string act_prefab_ = string.Empty;
    private bool hasReload_style;
    private int reload_style_;
    private bool hasAct_clear;
    private int act_clear_;
    private bool hasOpencondation;
    private string opencondation_ = string.Empty;

    /// <summary>
    /// All fields start unset, so a new instance serializes to zero bytes.
    /// </summary>
    public OperateActGroup() {
    }

    /// <summary>
    /// True only after a setter or MergeFrom has stored field 1; nothing in this class clears it
    /// again.
    /// </summary>
    public bool HasActivity_group_id {
      get { return hasActivity_group_id; }
    }
    /// <summary>
    /// Alias of Activity_group_id. Writing through it reaches SetId, so field 1 is marked present
    /// and the cached size is cleared.
    /// </summary>
    public int groupType { get { return Activity_group_id; } set { Activity_group_id = value; } }
    public int Activity_group_id {
      get { return activity_group_id_; }
      set { SetId(value); }
    }
    /// <summary>
    /// Raising the flag and clearing the cached size together keeps SerializedSize from returning
    /// an older total that leaves this field out.
    /// </summary>
    public void SetId(int value) {
      hasActivity_group_id = true;
      memoizedSerializedSize = -1;
      activity_group_id_ = value;
    }

    public bool HasGroup_title {
      get { return hasGroup_title; }
    }
    /// <summary>
    /// Alias of Group_title, field 2, sent as a length-prefixed string.
    /// </summary>
    public string groupName { get { return Group_title; } set { Group_title = value; } }
    public string Group_title {
      get { return group_title_; }
      set { SetName(value); }
    }
    public void SetName(string value) {
      hasGroup_title = true;
      memoizedSerializedSize = -1;
      group_title_ = value;
    }

    public bool HasGroup_describe {
      get { return hasGroup_describe; }
    }
    /// <summary>
    /// Alias of Group_describe, field 3; the setter path is the same as for the other string
    /// fields.
    /// </summary>
    public string daGroupSummation { get { return Group_describe; } set { Group_describe = value; } }
    public string Group_describe {
      get { return group_describe_; }
      set { SetDec(value); }
    }
    public void SetDec(string value) {
      hasGroup_describe = true;
      memoizedSerializedSize = -1;
      group_describe_ = value;
    }

    public bool HasGroup_icon {
      get { return hasGroup_icon; }
    }
    public string Group_icon {
      get { return group_icon_; }
      set { SetIcon(value); }
    }
    public void SetIcon(string value) {
      hasGroup_icon = true;
      memoizedSerializedSize = -1;
      group_icon_ = value;
    }

    public bool HasBanner_resource {
      get { return hasBanner_resource; }
    }
    public string Banner_resource {
      get { return banner_resource_; }
      set { SetBanner(value); }
    }
    public void SetBanner(string value) {
      hasBanner_resource = true;
      memoizedSerializedSize = -1;
      banner_resource_ = value;
    }

    public bool HasOpen_level {
      get { return hasOpen_level; }
    }
    /// <summary>
    /// Alias of Open_level, field 6, sent as an int32 varint.
    /// </summary>
    public int actorLevel { get { return Open_level; } set { Open_level = value; } }
    public int Open_level {
      get { return open_level_; }
      set { SetOpenLv(value); }
    }
    public void SetOpenLv(int value) {
      hasOpen_level = true;
      memoizedSerializedSize = -1;
      open_level_ = value;
    }

    public bool HasOpen_time {
      get { return hasOpen_time; }
    }
    /// <summary>
    /// groupStartTime and groupEndTime alias fields 7 and 8, and localGroupStartTime and
    /// localGroupEndTime alias fields 9 and 10. All four are 64-bit and go out as Int64 varints.
    /// </summary>
    public long groupStartTime { get { return Open_time; } set { Open_time = value; } }
    public long Open_time {
      get { return open_time_; }
      set { SetOpenTime(value); }
    }
    /// <summary>
    /// ComputeInt64Size sizes this value as a varint, so larger values cost more bytes. A value of
    /// 0 takes one byte after the tag, 1,000,000,000,000 takes six, and a negative value takes ten.
    /// </summary>
    public void SetOpenTime(long value) {
      hasOpen_time = true;
      memoizedSerializedSize = -1;
      open_time_ = value;
    }

    public bool HasClose_time {
      get { return hasClose_time; }
    }
    public long groupEndTime { get { return Close_time; } set { Close_time = value; } }
    public long Close_time {
      get { return close_time_; }
      set { SetCloseTime(value); }
    }
    public void SetCloseTime(long value) {
      hasClose_time = true;
      memoizedSerializedSize = -1;
      close_time_ = value;
    }

    public bool HasOnline_time {
      get { return hasOnline_time; }
    }
    public long localGroupStartTime { get { return Online_time; } set { Online_time = value; } }
    public long Online_time {
      get { return online_time_; }
      set { SetOnlineTime(value); }
    }
    public void SetOnlineTime(long value) {
      hasOnline_time = true;
      memoizedSerializedSize = -1;
      online_time_ = value;
    }

    public bool HasOffline_time {
      get { return hasOffline_time; }
    }
    public long localGroupEndTime { get { return Offline_time; } set { Offline_time = value; } }
    public long Offline_time {
      get { return offline_time_; }
      set { SetOfflineTime(value); }
    }
    public void SetOfflineTime(long value) {
      hasOffline_time = true;
      memoizedSerializedSize = -1;
      offline_time_ = value;
    }

    public bool HasAct_prefab {
      get { return hasAct_prefab; }
    }
    public string Act_prefab {
      get { return act_prefab_; }
      set { SetActPrefab(value); }
    }
    public void SetActPrefab(string value) {
      hasAct_prefab = true;
      memoizedSerializedSize = -1;
      act_prefab_ = value;
    }

    public bool HasReload_style {
      get { return hasReload_style; }
    }
    /// <summary>
    /// Alias of Reload_style, field 12.
    /// </summary>
    public int cycle { get { return Reload_style; } set { Reload_style = value; } }
    public int Reload_style {
      get { return reload_style_; }
      set { SetReload_style(value); }
    }
    public void SetReload_style(int value) {
      hasReload_style = true;
      memoizedSerializedSize = -1;
      reload_style_ = value;
    }

    public bool HasAct_clear {
      get { return hasAct_clear; }
    }
    public int Act_clear {
      get { return act_clear_; }
      set { SetAct_clear(value); }
    }
    public void SetAct_clear(int value) {
      hasAct_clear = true;
      memoizedSerializedSize = -1;
      act_clear_ = value;
    }

    public bool HasOpencondation {
      get { return hasOpencondation; }
    }
    /// <summary>
    /// Alias of Opencondation, field 14, a string.
    /// </summary>
    public string mExpression { get { return Opencondation; } set { Opencondation = value; } }
    public string Opencondation {
      get { return opencondation_; }
      set { SetOpencondation(value); }
    }
    public void SetOpencondation(string value) {
      hasOpencondation = true;
      memoizedSerializedSize = -1;
      opencondation_ = value;
    }

    /// <summary>
    /// -1 means not yet computed. Every setter resets it, so a size asked for after a change counts
    /// the change.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// These presence flags for fields 15 to 17 work like the ones above. MergeFrom sets them and
    /// their backing fields directly rather than through the property setters.
    /// </summary>
    private bool hasAbgd_;
    private string abgd_ = string.Empty;
    /// <summary>Field 15, which the client reads and no other field of this message holds.</summary>
    public string abgd { get { return abgd_; } set { hasAbgd_ = true; abgd_ = value; memoizedSerializedSize = -1; } }
    private bool hasHint_;
    private string hint_ = string.Empty;
    /// <summary>Field 16, which the client reads and no other field of this message holds.</summary>
    public string hint { get { return hint_; } set { hasHint_ = true; hint_ = value; memoizedSerializedSize = -1; } }
    private bool hasDaMatchsWhereId_;
    private int daMatchsWhereId_;
    /// <summary>Field 17, which the client reads and no other field of this message holds.</summary>
    public int daMatchsWhereId { get { return daMatchsWhereId_; } set { hasDaMatchsWhereId_ = true; daMatchsWhereId_ = value; memoizedSerializedSize = -1; } }
    /// <summary>
    /// Returns the cached total when one is held; otherwise it adds tag bytes plus value bytes for
    /// each flagged field. Example: field 1 set to 5 and field 2 set to "abc" give 2 + 5 = 7. Field
    /// 1 costs one tag byte and one value byte. Field 2 costs one tag byte, one length byte and
    /// three text bytes.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      // -1 is the only "not computed" marker. Any real total is 0 or more, so even an empty
      // message caches its 0 and is not summed again.
      if (size != -1) return size;

      size = 0;
      if (hasActivity_group_id) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, Activity_group_id);
      }
      if (hasGroup_title) {
        size += pb::CodedOutputStream.ComputeStringSize(2, Group_title);
      }
      if (hasGroup_describe) {
        size += pb::CodedOutputStream.ComputeStringSize(3, Group_describe);
      }
      if (hasGroup_icon) {
        size += pb::CodedOutputStream.ComputeStringSize(4, Group_icon);
      }
      if (hasBanner_resource) {
        size += pb::CodedOutputStream.ComputeStringSize(5, Banner_resource);
      }
      if (hasOpen_level) {
        size += pb::CodedOutputStream.ComputeInt32Size(6, Open_level);
      }
      if (hasOpen_time) {
        size += pb::CodedOutputStream.ComputeInt64Size(7, Open_time);
      }
      if (hasClose_time) {
        size += pb::CodedOutputStream.ComputeInt64Size(8, Close_time);
      }
      if (hasOnline_time) {
        size += pb::CodedOutputStream.ComputeInt64Size(9, Online_time);
      }
      if (hasOffline_time) {
        size += pb::CodedOutputStream.ComputeInt64Size(10, Offline_time);
      }
      if (hasAct_prefab) {
        size += pb::CodedOutputStream.ComputeStringSize(11, Act_prefab);
      }
      if (hasReload_style) {
        size += pb::CodedOutputStream.ComputeInt32Size(12, Reload_style);
      }
      if (hasAct_clear) {
        size += pb::CodedOutputStream.ComputeInt32Size(13, Act_clear);
      }
      if (hasOpencondation) {
        size += pb::CodedOutputStream.ComputeStringSize(14, Opencondation);
      }
      // Fields 16 and 17 need a two-byte tag, since (16 << 3) | 2 = 130 is over 127. A
      // two-character hint therefore counts 2 + 1 + 2 = 5 bytes.
      if (hasAbgd_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(15, abgd_);
      if (hasHint_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(16, hint_);
      if (hasDaMatchsWhereId_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(17, daMatchsWhereId_);
      memoizedSerializedSize = size;
      return size;
    }
    /// <summary>
    /// Writes the flagged fields in the same order and under the same flags that SerializedSize
    /// counts, so the bytes written match the cached total. The size fetched first also fills that
    /// cache.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = this.SerializedSize();
      if (hasActivity_group_id) {
        output.WriteInt32(1, Activity_group_id);
      }
      if (hasGroup_title) {
        output.WriteString(2, Group_title);
      }
      if (hasGroup_describe) {
        output.WriteString(3, Group_describe);
      }
      if (hasGroup_icon) {
        output.WriteString(4, Group_icon);
      }
      if (hasBanner_resource) {
        output.WriteString(5, Banner_resource);
      }
      if (hasOpen_level) {
        output.WriteInt32(6, Open_level);
      }
      if (hasOpen_time) {
        output.WriteInt64(7, Open_time);
      }
      if (hasClose_time) {
        output.WriteInt64(8, Close_time);
      }
      if (hasOnline_time) {
        output.WriteInt64(9, Online_time);
      }
      if (hasOffline_time) {
        output.WriteInt64(10, Offline_time);
      }
      if (hasAct_prefab) {
        output.WriteString(11, Act_prefab);
      }
      if (hasReload_style) {
        output.WriteInt32(12, Reload_style);
      }
      if (hasAct_clear) {
        output.WriteInt32(13, Act_clear);
      }
      if (hasOpencondation) {
        output.WriteString(14, Opencondation);
      }
      if (hasAbgd_) output.WriteString(15, abgd_);
      if (hasHint_) output.WriteString(16, hint_);
      if (hasDaMatchsWhereId_) output.WriteInt32(17, daMatchsWhereId_);
    }

    /// <summary>
    /// Reads into the message passed as extensionRegistry, not into this instance, and returns that
    /// same object; the cast throws InvalidCastException for any other type. Fields absent from the
    /// input keep their current values, and a field seen twice keeps the last value read.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, 
	PacketDistributed extensionRegistry) {
      OperateActGroup returnMessage = (OperateActGroup)extensionRegistry;
      // This reset covers fields 15 to 17, whose cases below store straight into the backing
      // fields and would otherwise leave an older cached size in place.
      returnMessage.memoizedSerializedSize = -1;
      while (true) {
        // A tag is (field number << 3) | wire type, so field 2 as a string is (2 << 3) | 2 = 18.
        // Tag 0 means the end of the input. A tag not listed here is skipped.
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return returnMessage;
          }
          case 8: {
            returnMessage.Activity_group_id = input.ReadInt32();
            break;
          }
          case 18: {
            returnMessage.Group_title = input.ReadString();
            break;
          }
          case 26: {
            returnMessage.Group_describe = input.ReadString();
            break;
          }
          case 34: {
            returnMessage.Group_icon = input.ReadString();
            break;
          }
          case 42: {
            returnMessage.Banner_resource = input.ReadString();
            break;
          }
          case 48: {
            returnMessage.Open_level = input.ReadInt32();
            break;
          }
          case 56: {
            returnMessage.Open_time = input.ReadInt64();
            break;
          }
          case 64: {
            returnMessage.Close_time = input.ReadInt64();
            break;
          }
          case 72: {
            returnMessage.Online_time = input.ReadInt64();
            break;
          }
          case 80: {
            returnMessage.Offline_time = input.ReadInt64();
            break;
          }
          case 90: {
            returnMessage.Act_prefab = input.ReadString();
            break;
          }
          case 96: {
            returnMessage.Reload_style = input.ReadInt32();
            break;
          }
          case 104: {
            returnMessage.Act_clear = input.ReadInt32();
            break;
          }
          case 114: {
            returnMessage.Opencondation = input.ReadString();
            break;
          }
          // Tags 122, 130 and 136 are fields 15, 16 and 17: (15 << 3) | 2, (16 << 3) | 2 and (17
          // << 3) | 0.
          case 122: { returnMessage.hasAbgd_ = true; returnMessage.abgd_ = input.ReadString(); break; }
          case 130: { returnMessage.hasHint_ = true; returnMessage.hint_ = input.ReadString(); break; }
          case 136: { returnMessage.hasDaMatchsWhereId_ = true; returnMessage.daMatchsWhereId_ = input.ReadInt32(); break; }
          // SkipField consumes the unknown field's bytes so the loop stays aligned on the next
          // tag. The skipped data is not kept and is not written back out by WriteTo.
          default: { input.SkipField(tag); break; }
        }
      }
    }
    /// <summary>
    /// No field is required, so any instance, even an empty one, reports itself complete.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }

  }

  #endregion


}
