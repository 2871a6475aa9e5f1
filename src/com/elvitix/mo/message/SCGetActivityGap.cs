/*
 * Carries an optional int32 code and a repeated list of int32 values, with the usual size, write
 * and merge cycle. Values enter the list only through AddGapSeconds, which also clears the cached
 * size. GapSecondsList and its alias GapsList return a read-only view. Each list element is
 * written with its own tag rather than packed.
 */
namespace com.elvitix.mo.message {

  [global::System.Serializable]
  public class SCGetActivityGap : PacketDistributed {
    public const int RetCodeFieldNumber = 1;
    public const int GapSecondsFieldNumber = 2;
    private bool hasRetCode;
    private int retCode_;
    private Google.ProtocolBuffers.Collections.PopsicleList<int> gapSeconds_ = new Google.ProtocolBuffers.Collections.PopsicleList<int>();
    private int memoizedSerializedSize = -1;

    public SCGetActivityGap() {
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

    public global::System.Collections.Generic.IList<int> GapsList { get { return GapSecondsList; } }
    public global::System.Collections.Generic.IList<int> GapSecondsList {
      get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(gapSeconds_); }
    }
    public int GapsCount { get { return GapSecondsCount; } }
    public int GapSecondsCount {
      get { return gapSeconds_.Count; }
    }
    public int GetGapSeconds(int index)
    {
      return gapSeconds_[index];
    }
    public void AddGapSeconds(int value) {
      gapSeconds_.Add(value);
      memoizedSerializedSize = -1;
    }

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasRetCode) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      {
        // Each element costs its varint plus one tag byte, since tag 16 fits in a single byte, so
        // the values 5 and 300 give 1 + 2 + 2 = 5 bytes. An empty list adds nothing and WriteTo
        // writes nothing for it.
        int dataSize = 0;
        foreach (int element in GapSecondsList) {
          dataSize += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += 1 * gapSeconds_.Count;
      }
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      if (gapSeconds_.Count > 0) {
        foreach (int element in GapSecondsList) {
          output.WriteInt32(2, element);
        }
      }
    }

    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed message)
    {
      SCGetActivityGap result = (SCGetActivityGap)message;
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
          // Each tag 16 appends one value, in arrival order. A packed list would arrive under tag
          // 18, fall to the default branch and have its values skipped.
          case 16: {
              result.AddGapSeconds(input.ReadInt32());
              break;
            }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    public override bool IsInitialized() {
      return true;
    }
  }
}
