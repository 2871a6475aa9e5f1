/*
 * Carries a single repeated int32 field, with each element written under its own tag 8. Values are
 * appended only through AddQuestions, which also clears the cached size. QuestionsList and its
 * alias nlqids return a read-only view.
 */
namespace com.elvitix.mo.message {

  [global::System.Serializable]
  public class SCSyncQuestions : PacketDistributed {
    public const int QuestionsFieldNumber = 1;
    private Google.ProtocolBuffers.Collections.PopsicleList<int> questions_ = new Google.ProtocolBuffers.Collections.PopsicleList<int>();
    private int memoizedSerializedSize = -1;

    public SCSyncQuestions() {
    }

    public global::System.Collections.Generic.IList<int> nlqids { get { return QuestionsList; } }
    public global::System.Collections.Generic.IList<int> QuestionsList {
      get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(questions_); }
    }
    public int QuestionsCount {
      get { return questions_.Count; }
    }
    public int GetQuestions(int index)
    {
      return questions_[index];
    }
    public void AddQuestions(int value) {
      questions_.Add(value);
      memoizedSerializedSize = -1;
    }

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      {
        int dataSize = 0;
        foreach (int element in QuestionsList) {
          dataSize += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        // Each element costs one tag byte on top of its varint, so the values 1, 2 and 200 cost 1
        // + 1 + 2 plus 3 tag bytes, 7 bytes in all. An empty list costs 0 and WriteTo writes
        // nothing for it.
        size += 1 * questions_.Count;
      }
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (questions_.Count > 0) {
        foreach (int element in QuestionsList) {
          output.WriteInt32(1, element);
        }
      }
    }

    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed message)
    {
      SCSyncQuestions result = (SCSyncQuestions)message;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
              return result;
            }
          case 8: {
              // Each tag 8 appends one value, in arrival order. A packed list sent under tag 10
              // would be skipped by the default branch.
              result.AddQuestions(input.ReadInt32());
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
