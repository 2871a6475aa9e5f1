/*
 * Carries an optional int32 code and six optional byte-string fields numbered 2 to 7, each with
 * its own has-flag. Setters mark presence and clear the cached size. SerializedSize and WriteTo
 * visit the fields in the same numeric order, and MergeFrom maps each length-delimited tag back to
 * its field. DayState, WeekState and MonthState report the presence of fields 2 to 4.
 * DayChallanged, WeekChallanged and MonthChallanged read and write the values of those fields.
 */
namespace com.elvitix.mo.message {

  [global::System.Serializable]
  public class SCGetActivityState : PacketDistributed {
    public const int RetCodeFieldNumber = 1;
    public const int DailyChgNumFieldNumber = 2;
    public const int WeeklyChgNumFieldNumber = 3;
    public const int MonthChgNumFieldNumber = 4;
    public const int DailyChgLVFieldNumber = 5;
    public const int WeeklyChgLVFieldNumber = 6;
    public const int MonthChgLVFieldNumber = 7;
    private bool hasRetCode;
    private int retCode_;
    private bool hasDailyChgNum;
    /// <summary>
    /// Each byte field starts as ByteString.Empty, so reading an unset field gives an empty string,
    /// not null. Only the has-flag tells it apart from an empty string that was actually sent.
    /// </summary>
    private Google.ProtocolBuffers.ByteString dailyChgNum_ = Google.ProtocolBuffers.ByteString.Empty;
    private bool hasWeeklyChgNum;
    private Google.ProtocolBuffers.ByteString weeklyChgNum_ = Google.ProtocolBuffers.ByteString.Empty;
    private bool hasMonthChgNum;
    private Google.ProtocolBuffers.ByteString monthChgNum_ = Google.ProtocolBuffers.ByteString.Empty;
    private bool hasDailyChgLV;
    private Google.ProtocolBuffers.ByteString dailyChgLV_ = Google.ProtocolBuffers.ByteString.Empty;
    private bool hasWeeklyChgLV;
    private Google.ProtocolBuffers.ByteString weeklyChgLV_ = Google.ProtocolBuffers.ByteString.Empty;
    private bool hasMonthChgLV;
    private Google.ProtocolBuffers.ByteString monthChgLV_ = Google.ProtocolBuffers.ByteString.Empty;
    private int memoizedSerializedSize = -1;

    public SCGetActivityState() {
    }

    public bool HasRetCode {
      get { return hasRetCode; }
    }

    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }

    public void SetRetCode(int a)
    {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = a;
    }

    /// <summary>
    /// This is the has-flag of DailyChgNum under another name. It says whether field 2 was set or
    /// received, not what it holds.
    /// </summary>
    public bool DayState { get { return HasDailyChgNum; } }
    public bool HasDailyChgNum {
      get { return hasDailyChgNum; }
    }

    public Google.ProtocolBuffers.ByteString DayChallanged { get { return DailyChgNum; } set { DailyChgNum = value; } }
    public Google.ProtocolBuffers.ByteString DailyChgNum {
      get { return dailyChgNum_; }
      set { SetDailyChgNum(value); }
    }

    /// <summary>
    /// Marks the field present even for an empty ByteString, which then still goes out as a tag and
    /// a zero length, 2 bytes in all.
    /// </summary>
    public void SetDailyChgNum(Google.ProtocolBuffers.ByteString value) {
      hasDailyChgNum = true;
      memoizedSerializedSize = -1;
      dailyChgNum_ = value;
    }

    public bool WeekState { get { return HasWeeklyChgNum; } }
    public bool HasWeeklyChgNum {
      get { return hasWeeklyChgNum; }
    }

    public Google.ProtocolBuffers.ByteString WeekChallanged { get { return WeeklyChgNum; } set { WeeklyChgNum = value; } }
    public Google.ProtocolBuffers.ByteString WeeklyChgNum {
      get { return weeklyChgNum_; }
      set { SetWeeklyChgNum(value); }
    }

    public void SetWeeklyChgNum(Google.ProtocolBuffers.ByteString value) {
      hasWeeklyChgNum = true;
      memoizedSerializedSize = -1;
      weeklyChgNum_ = value;
    }

    public bool MonthState { get { return HasMonthChgNum; } }
    public bool HasMonthChgNum {
      get { return hasMonthChgNum; }
    }

    public Google.ProtocolBuffers.ByteString MonthChallanged { get { return MonthChgNum; } set { MonthChgNum = value; } }
    public Google.ProtocolBuffers.ByteString MonthChgNum {
      get { return monthChgNum_; }
      set { SetMonthChgNum(value); }
    }

    public void SetMonthChgNum(Google.ProtocolBuffers.ByteString value) {
      hasMonthChgNum = true;
      memoizedSerializedSize = -1;
      monthChgNum_ = value;
    }

    /// <summary>
    /// The three LV fields, numbered 5 to 7, have no alias properties but otherwise work like the
    /// Num fields.
    /// </summary>
    public bool HasDailyChgLV {
      get { return hasDailyChgLV; }
    }

    public Google.ProtocolBuffers.ByteString DailyChgLV {
      get { return dailyChgLV_; }
      set { SetDailyChgLV(value); }
    }

    public void SetDailyChgLV(Google.ProtocolBuffers.ByteString value) {
      hasDailyChgLV = true;
      memoizedSerializedSize = -1;
      dailyChgLV_ = value;
    }

    public bool HasWeeklyChgLV {
      get { return hasWeeklyChgLV; }
    }

    public Google.ProtocolBuffers.ByteString WeeklyChgLV {
      get { return weeklyChgLV_; }
      set { SetWeeklyChgLV(value); }
    }

    public void SetWeeklyChgLV(Google.ProtocolBuffers.ByteString value) {
      hasWeeklyChgLV = true;
      memoizedSerializedSize = -1;
      weeklyChgLV_ = value;
    }

    public bool HasMonthChgLV {
      get { return hasMonthChgLV; }
    }

    public Google.ProtocolBuffers.ByteString MonthChgLV {
      get { return monthChgLV_; }
      set { SetMonthChgLV(value); }
    }

    public void SetMonthChgLV(Google.ProtocolBuffers.ByteString value) {
      hasMonthChgLV = true;
      memoizedSerializedSize = -1;
      monthChgLV_ = value;
    }

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      // The size is cached on first call; setting a field clears it.
      if (size != -1) return size;

      // Each present byte field costs a tag, a length varint and its bytes, so a 3-byte
      // DailyChgNum adds 1 + 1 + 3 = 5 and an empty one adds 2. Presence, not content, decides
      // whether a field is counted.
      size = 0;
      if (HasRetCode) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      if (HasDailyChgNum) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeBytesSize(2, DailyChgNum);
      }
      if (HasWeeklyChgNum) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeBytesSize(3, WeeklyChgNum);
      }
      if (HasMonthChgNum) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeBytesSize(4, MonthChgNum);
      }
      if (HasDailyChgLV) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeBytesSize(5, DailyChgLV);
      }
      if (HasWeeklyChgLV) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeBytesSize(6, WeeklyChgLV);
      }
      if (HasMonthChgLV) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeBytesSize(7, MonthChgLV);
      }
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      // Writes exactly the fields counted in SerializedSize, in ascending field order, so the
      // cached size equals the bytes written.
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      if (HasDailyChgNum) {
        output.WriteBytes(2, DailyChgNum);
      }
      if (HasWeeklyChgNum) {
        output.WriteBytes(3, WeeklyChgNum);
      }
      if (HasMonthChgNum) {
        output.WriteBytes(4, MonthChgNum);
      }
      if (HasDailyChgLV) {
        output.WriteBytes(5, DailyChgLV);
      }
      if (HasWeeklyChgLV) {
        output.WriteBytes(6, WeeklyChgLV);
      }
      if (HasMonthChgLV) {
        output.WriteBytes(7, MonthChgLV);
      }
    }

    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed message)
    {
      SCGetActivityState result = (SCGetActivityState)message;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
              return result;
            }
          case 8: {
              result.RetCode = input.ReadInt32();
              break;
            }
          // The byte fields use wire type 2, so 18, 26, 34, 42, 50 and 58 are fields 2 to 7 as
          // (field << 3) | 2. A repeated tag keeps only the last value, and the same field with
          // another wire type is skipped by the default branch.
          case 18: {
              result.DailyChgNum = input.ReadBytes();
              break;
            }
          case 26: {
              result.WeeklyChgNum = input.ReadBytes();
              break;
            }
          case 34: {
              result.MonthChgNum = input.ReadBytes();
              break;
            }
          case 42: {
              result.DailyChgLV = input.ReadBytes();
              break;
            }
          case 50: {
              result.WeeklyChgLV = input.ReadBytes();
              break;
            }
          case 58: {
              result.MonthChgLV = input.ReadBytes();
              break;
            }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// No field is required and none is a sub-message, so this always returns true.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }
}
