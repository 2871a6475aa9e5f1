/*
 * Encodes and decodes a message with two optional ints, SpriteId as field 1 and Opcode as field 2,
 * and a repeated int list as field 3, in protocol buffer wire format. Each setter and AddParam
 * sets memoizedSerializedSize to -1, and SerializedSize recomputes and stores it on its next call.
 * Several alias properties read and write the same two backing fields. WriteTo writes the fields
 * in number order, and MergeFrom reads them back into the instance it is given, appending list
 * entries rather than replacing them.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.FieldAccess;
using System;
using System.Collections.Generic;
using pb = Google.ProtocolBuffers;
using pbc = Google.ProtocolBuffers.Collections;
namespace com.elvitix.mo.message {
  [System.Serializable]
  public class CSOperateSprite : PacketDistributed {
    public const int SpriteIdFieldNumber = 1;
    private bool hasSpriteId;
    private int spriteId_ = 0;
    public bool HasSpriteId {
      get { return hasSpriteId; }
    }
    /// <summary>
    /// All three properties share spriteId_, so setting any of them changes the others and marks
    /// field 1 present.
    /// </summary>
    public int shengIng { get { return SpriteId; } set { SpriteId = value; } }
    public int index { get { return SpriteId; } set { SpriteId = value; } }
    public int mGhostID { get { return SpriteId; } set { SpriteId = value; } }
    public int SpriteId {
      get { return spriteId_; }
      set { SetSpriteId(value); }
    }
    public void SetSpriteId(int value) {
      hasSpriteId = true;
      memoizedSerializedSize = -1;
      spriteId_ = value;
    }

    public const int OpcodeFieldNumber = 2;
    private bool hasOpcode;
    private int opcode_ = 0;
    public bool HasOpcode {
      get { return hasOpcode; }
    }
    /// <summary>
    /// These three share opcode_ with Opcode, and setting any of them marks field 2 present.
    /// </summary>
    public int result { get { return Opcode; } set { Opcode = value; } }
    public int operID { get { return Opcode; } set { Opcode = value; } }
    public int mOperationID { get { return Opcode; } set { Opcode = value; } }
    public int Opcode {
      get { return opcode_; }
      set { SetOpcode(value); }
    }
    public void SetOpcode(int value) {
      hasOpcode = true;
      memoizedSerializedSize = -1;
      opcode_ = value;
    }

    public const int ParamFieldNumber = 3;
    /// <summary>
    /// Callers see this list only through the read-only ParamList, so AddParam is the one path that
    /// grows it and resets the cached size.
    /// </summary>
    private PopsicleList<int> param_ = new PopsicleList<int>();
    public IList<int> ParamList {
      get { return pbc::Lists.AsReadOnly(param_); }
    }
    public int ParamCount {
      get { return param_.Count; }
    }
    public int GetParam(int index) {
      return param_[index];
    }
    public void AddParam(int value) {
      param_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      if (HasSpriteId) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, SpriteId);
      }
      if (HasOpcode) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, Opcode);
      }
      {
        // Each entry is written unpacked with its own one-byte tag, hence 1 per element below.
        // Example: SpriteId 3, Opcode 2 and params 1 and 200 give 2 + 2 + (1 + 2) + 2 = 9 bytes.
        int dataSize = 0;
        foreach (int element in ParamList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += 1 * param_.Count;
        // The size is cached and returned inside this block. Adding params resets it.
        memoizedSerializedSize = size;
        return size;
      }
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasSpriteId) {
        output.WriteInt32(1, SpriteId);
      }
      if (HasOpcode) {
        output.WriteInt32(2, Opcode);
      }
      // Entries go out in list order, each as its own field 3, matching the per-element tag
      // counted in SerializedSize.
      if (param_.Count > 0) {
        foreach (int element in ParamList) {
          output.WriteInt32(3, element);
        }
      }
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      // Fills the passed instance in place. Params already in it stay, and new ones are appended
      // after them.
      CSOperateSprite resultDistributed = (CSOperateSprite)extensionRegistry;
      
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0:
            return resultDistributed;
          case 8: {
            resultDistributed.SpriteId = input.ReadInt32();
            break;
          }
          case 16: {
            resultDistributed.Opcode = input.ReadInt32();
            break;
          }
          // Tag 24 is field 3 as a varint, and each occurrence appends one value.
          case 24: {
            resultDistributed.AddParam(input.ReadInt32());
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
