/*
 * Holds a list of int32 task ids as repeated protobuf field 1, written as one tag-and-varint pair
 * per id. AddTaskIds appends an id and clears the cached size. SerializedSize adds each id's
 * varint length plus one tag byte per id. MergeFrom appends every tag 8 value it reads to the
 * given instance and skips other tags.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  
  [global::System.Serializable]
  public class CSGetTaskReward : PacketDistributed {
    public const int TASKIDS_FIELD_NUMBER = 1;
    /// <summary>
    /// Ids keep arrival order, and duplicates are kept as separate entries.
    /// </summary>
    private pbc::PopsicleList<int> taskIds_ = new pbc::PopsicleList<int>();
    public scg::IList<int> TaskIdsList {
      get { return pbc::Lists.AsReadOnly(taskIds_); }
    }
    public int TaskIdsCount {
      get { return taskIds_.Count; }
    }
    public int GetTaskIds(int index) {
      return taskIds_[index];
    }
    public void AddTaskIds(int value) {
      taskIds_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    private int memoizedSerializedSize = -1;
    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      {
        int dataSize = 0;
        foreach (int element in TaskIdsList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        // Worked example: ids 1 and 200 take 1 and 2 varint bytes, plus 2 tag bytes, so the size
        // is 5.
        size += 1 * taskIds_.Count;
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (taskIds_.Count > 0) {
        foreach (int element in TaskIdsList) {
          // Each id gets its own tag rather than one packed block, which is exactly what
          // SerializedSize counted.
          output.WriteInt32(1, element);
        }
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSGetTaskReward builder = (CSGetTaskReward) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0:
          {
            return builder;
          }
          case 8: {
            // Each tag 8 appends one id, so decoding into an instance that already holds ids
            // extends its list.
            builder.AddTaskIds(input.ReadInt32());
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

#endregion Designer generated code
