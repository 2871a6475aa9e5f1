/*
 * Holds one activity entry as a protocol buffer message with eleven optional fields. Fields 1 to 9
 * are stored through Set methods, and fields 10 and 11 through short properties. Every setter
 * raises that field's presence flag and clears the cached size. SerializedSize and WriteTo walk
 * the flagged fields in field-number order. MergeFrom reads tags into the instance given as its
 * second argument until tag 0.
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
  /// The constants repeat the field numbers used as literals in SerializedSize, WriteTo and the
  /// MergeFrom tags. Renumbering a field means changing all of them together.
  /// </summary>
  [global::System.Serializable]
  public class OperateActivity : PacketDistributed {
    #region Field Numbers
    public const int ACTIVITY_ID_FIELD_NUMBER = 1;
    public const int MAIN_ID_FIELD_NUMBER = 2;
    public const int SORT_ID_FIELD_NUMBER = 3;
    public const int DESC_FIELD_NUMBER = 4;
    public const int CONDITION_FIELD_NUMBER = 5;
    public const int REWARD_FIELD_NUMBER = 6;
    public const int EXT_PARAM_FIELD_NUMBER = 7;
    public const int STATE_CRITICAL_FIELD_NUMBER = 8;
    public const int ICON_FIELD_NUMBER = 9;
    #endregion

    /// <summary>
    /// A field is sent only when its flag is set, even if its value equals the default 0 or empty
    /// string.
    /// </summary>
    private bool hasActivity_id;
    private int activity_id_;
    private bool hasMain_id;
    private int main_id_;
    private bool hasSort_id;
    private int sort_id_;
    private bool hasDesc;
    private string desc_ = string.Empty;
    private bool hasCondition;
    private string condition_ = string.Empty;
    private bool hasReward;
    private string reward_ = string.Empty;
    private bool hasExt_param;
    private string ext_param_ = string.Empty;
    private bool hasState_critical;
    private int state_critical_;
    private bool hasIocn;
    private string iocn_ = string.Empty;

    public OperateActivity() {
    }

    public bool HasActivity_id {
      get { return hasActivity_id; }
    }
    /// <summary>
    /// Alias of Activity_id. Setting it goes through SetId, which marks field 1 present and clears
    /// the cached size.
    /// </summary>
    public int id { get { return Activity_id; } set { Activity_id = value; } }
    public int Activity_id {
      get { return activity_id_; }
      set { SetId(value); }
    }
    public void SetId(int value) {
      hasActivity_id = true;
      memoizedSerializedSize = -1;
      activity_id_ = value;
    }

    public bool HasMain_id {
      get { return hasMain_id; }
    }
    /// <summary>
    /// Alias of Main_id, field 2.
    /// </summary>
    public int presentDomain { get { return Main_id; } set { Main_id = value; } }
    public int Main_id {
      get { return main_id_; }
      set { SetMainID(value); }
    }
    public void SetMainID(int value) {
      hasMain_id = true;
      memoizedSerializedSize = -1;
      main_id_ = value;
    }

    public bool HasSort_id {
      get { return hasSort_id; }
    }
    public int Sort_id {
      get { return sort_id_; }
      set { SetSortID(value); }
    }
    public void SetSortID(int value) {
      hasSort_id = true;
      memoizedSerializedSize = -1;
      sort_id_ = value;
    }

    public bool HasDesc {
      get { return hasDesc; }
    }
    /// <summary>
    /// task_descript, task_compelete_condition and reward_json alias fields 4, 5 and 6. All three
    /// are strings sent with a length prefix.
    /// </summary>
    public string task_descript { get { return Desc; } set { Desc = value; } }
    public string Desc {
      get { return desc_; }
      set { SetDec(value); }
    }
    public void SetDec(string value) {
      hasDesc = true;
      memoizedSerializedSize = -1;
      desc_ = value;
    }

    public bool HasCondition {
      get { return hasCondition; }
    }
    public string task_compelete_condition { get { return Condition; } set { Condition = value; } }
    public string Condition {
      get { return condition_; }
      set { SetCondition(value); }
    }
    public void SetCondition(string value) {
      hasCondition = true;
      memoizedSerializedSize = -1;
      condition_ = value;
    }

    public bool HasReward {
      get { return hasReward; }
    }
    public string reward_json { get { return Reward; } set { Reward = value; } }
    public string Reward {
      get { return reward_; }
      set { SetReward(value); }
    }
    public void SetReward(string value) {
      hasReward = true;
      memoizedSerializedSize = -1;
      reward_ = value;
    }

    public bool HasExt_param {
      get { return hasExt_param; }
    }
    public string Ext_param {
      get { return ext_param_; }
      set { SetExtParam(value); }
    }
    public void SetExtParam(string value) {
      hasExt_param = true;
      memoizedSerializedSize = -1;
      ext_param_ = value;
    }

    public bool HasState_critical {
      get { return hasState_critical; }
    }
    /// <summary>
    /// Alias of State_critical, field 8, an int32.
    /// </summary>
    public int state_completion { get { return State_critical; } set { State_critical = value; } }
    public int State_critical {
      get { return state_critical_; }
      set { SetStateCritical(value); }
    }
    public void SetStateCritical(int value) {
      hasState_critical = true;
      memoizedSerializedSize = -1;
      state_critical_ = value;
    }

    public bool HasIocn {
      get { return hasIocn; }
    }
    /// <summary>
    /// Alias of Iocn, field 9, a string.
    /// </summary>
    public string img { get { return Iocn; } set { Iocn = value; } }
    public string Iocn {
      get { return iocn_; }
      set { SetIocn(value); }
    }
    public void SetIocn(string value) {
      hasIocn = true;
      memoizedSerializedSize = -1;
      iocn_ = value;
    }

    /// <summary>
    /// Computed once and cached until a setter resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Fields 10 and 11 have no Has property. Their flags are read only by SerializedSize and
    /// WriteTo, and set by the properties and MergeFrom.
    /// </summary>
    private bool hasActivity_type_;
    private int activity_type_;
    /// <summary>Field 10, which the client reads and no other field of this message holds.</summary>
    public int activity_type { get { return activity_type_; } set { hasActivity_type_ = true; activity_type_ = value; memoizedSerializedSize = -1; } }
    private bool hasCount_;
    private int count_;
    /// <summary>Field 11, which the client reads and no other field of this message holds.</summary>
    public int count { get { return count_; } set { hasCount_ = true; count_ = value; memoizedSerializedSize = -1; } }
    /// <summary>
    /// Sums tag and value bytes for flagged fields, or returns the cached total. Example:
    /// Activity_id 3 and Sort_id 200 give 2 + 3 = 5 bytes. The value 200 is over 127, so it needs a
    /// two-byte varint after its one-byte tag.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      // A cached total of 0 is valid and returned as is; only -1 triggers a recount.
      if (size != -1) return size;

      size = 0;
      if (hasActivity_id) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, Activity_id);
      }
      if (hasMain_id) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, Main_id);
      }
      if (hasSort_id) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, Sort_id);
      }
      if (hasDesc) {
        size += pb::CodedOutputStream.ComputeStringSize(4, Desc);
      }
      if (hasCondition) {
        size += pb::CodedOutputStream.ComputeStringSize(5, Condition);
      }
      if (hasReward) {
        size += pb::CodedOutputStream.ComputeStringSize(6, Reward);
      }
      if (hasExt_param) {
        size += pb::CodedOutputStream.ComputeStringSize(7, Ext_param);
      }
      if (hasState_critical) {
        size += pb::CodedOutputStream.ComputeInt32Size(8, State_critical);
      }
      if (hasIocn) {
        size += pb::CodedOutputStream.ComputeStringSize(9, Iocn);
      }
      if (hasActivity_type_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(10, activity_type_);
      if (hasCount_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(11, count_);
      memoizedSerializedSize = size;
      return size;
    }
    /// <summary>
    /// Mirrors SerializedSize field by field, so the bytes written agree with the cached size that
    /// the first call fills.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = this.SerializedSize();
      if (hasActivity_id) {
        output.WriteInt32(1, Activity_id);
      }
      if (hasMain_id) {
        output.WriteInt32(2, Main_id);
      }
      if (hasSort_id) {
        output.WriteInt32(3, Sort_id);
      }
      if (hasDesc) {
        output.WriteString(4, Desc);
      }
      if (hasCondition) {
        output.WriteString(5, Condition);
      }
      if (hasReward) {
        output.WriteString(6, Reward);
      }
      if (hasExt_param) {
        output.WriteString(7, Ext_param);
      }
      if (hasState_critical) {
        output.WriteInt32(8, State_critical);
      }
      if (hasIocn) {
        output.WriteString(9, Iocn);
      }
      if (hasActivity_type_) output.WriteInt32(10, activity_type_);
      if (hasCount_) output.WriteInt32(11, count_);
    }

    /// <summary>
    /// Fills the object passed as extensionRegistry and returns it, so the caller supplies the
    /// target instance. A field repeated in the input keeps the last value, and fields absent from
    /// it are left unchanged.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      OperateActivity returnMessage = (OperateActivity)extensionRegistry;
      // Needed because fields 10 and 11 are stored below without their setters, which are what
      // normally clear the cache.
      returnMessage.memoizedSerializedSize = -1;
      while (true) {
        // Tags are (field << 3) | wire type. Tags 8, 16 and 24 are varint fields 1 to 3, tag 34 is
        // string field 4 ((4 << 3) | 2), and tags 80 and 88 are varint fields 10 and 11.
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return returnMessage;
          }
          case 8: {
            returnMessage.Activity_id = input.ReadInt32();
            break;
          }
          case 16: {
            returnMessage.Main_id = input.ReadInt32();
            break;
          }
          case 24: {
            returnMessage.Sort_id = input.ReadInt32();
            break;
          }
          case 34: {
            returnMessage.Desc = input.ReadString();
            break;
          }
          case 42: {
            returnMessage.Condition = input.ReadString();
            break;
          }
          case 50: {
            returnMessage.Reward = input.ReadString();
            break;
          }
          case 58: {
            returnMessage.Ext_param = input.ReadString();
            break;
          }
          case 64: {
            returnMessage.State_critical = input.ReadInt32();
            break;
          }
          case 74: {
            returnMessage.Iocn = input.ReadString();
            break;
          }
          case 80: { returnMessage.hasActivity_type_ = true; returnMessage.activity_type_ = input.ReadInt32(); break; }
          case 88: { returnMessage.hasCount_ = true; returnMessage.count_ = input.ReadInt32(); break; }
          // Unknown fields are read past and dropped, so they do not survive a later WriteTo.
          default: { input.SkipField(tag); break; }
        }
      }
    }
    /// <summary>
    /// No field is required, so an empty instance also counts as complete.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }

  }

  #endregion

}
