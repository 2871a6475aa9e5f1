/*
 * Carries a repeated int32 list in field 1, exposed as enemyList or gangId, and a single int32 in
 * field 2, exposed as RETCODE or index. Entries are appended one at a time and written unpacked,
 * each with its own tag, and SerializedSize counts them the same way. MergeFrom appends each tag-8
 * value and overwrites RETCODE on tag 16. IsInitialized accepts any state.
 */
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;

namespace com.elvitix.mo.message {
  
  [global::System.Serializable]
  public class SCGangBattleFight : PacketDistributed {
    #region Properties
    public const int ENEMY = 1;
    public const int RetcodeFieldNumber = 2;
    private global::Google.ProtocolBuffers.Collections.PopsicleList<int> enemy_ = new global::Google.ProtocolBuffers.Collections.PopsicleList<int>();
    /// <summary>
    /// gangId and teamNum are read-only aliases of enemyList and enemyCount; only AddEnemy changes
    /// the list.
    /// </summary>
    public scg::IList<int> gangId { get { return enemyList; } }
    public scg::IList<int> enemyList {
      get { return pbc::Lists.AsReadOnly(enemy_); }
    }
    public int teamNum { get { return enemyCount; } }
    public int enemyCount {
      get { return enemy_.Count; }
    }
    public int GetEnemy(int index) {
      return enemy_[index];
    }
    public void AddEnemy(int value) {
      enemy_.Add(value);
      serializedSize = -1;
    }
    
    private bool hasRetcode;
    private int retcode_;
    public bool hasRETCODE {
      get { return hasRetcode; }
    }
    public int index { get { return RETCODE; } set { RETCODE = value; } }
    public int RETCODE {
      get { return retcode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      hasRetcode = true;
      serializedSize = -1;
      retcode_ = value;
    }
    
    private int serializedSize = -1;
    public override int SerializedSize() {
      int size = serializedSize;
      if (size != -1) return size;
      
      size = 0;
      int dataSize = 0;
      foreach (int element in enemyList) {
        dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
      }
      size += dataSize;
      // One tag byte per entry, because field 1 with varint type encodes as the single byte 8.
      // Entries [3, 200] give data 1 + 2 = 3 plus 2 tag bytes, 5 in all; adding RETCODE 0 makes 7.
      size += 1 * enemy_.Count;
      if (hasRETCODE) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, RETCODE);
      }
      serializedSize = size;
      return size;
    }
    public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (enemy_.Count > 0) {
        foreach (int element in enemyList) {
          // Each entry is written with its own field-1 tag rather than as one packed block,
          // matching the per-entry tag byte counted in SerializedSize.
          output.WriteInt32(1, element);
        }
      }
      if (hasRETCODE) {
        output.WriteInt32(2, RETCODE);
      }
    }
    
    public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed target) {
      SCGangBattleFight message = (SCGangBattleFight)target;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return message;
          }
          case 8: {
            // Appends rather than replaces, so merging the same input twice doubles the list. A
            // packed field 1 would arrive as tag 10 and go to the default branch.
            message.AddEnemy(input.ReadInt32());
            break;
          }
          case 16: {
            message.RETCODE = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      return true;
    }
    #endregion
    
  }
}
