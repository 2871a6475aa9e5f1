/*
 * Encodes and decodes a protocol buffers message with two int32 varint fields: a player id as
 * field 1 and an action code as field 2. Each setter marks its field present and clears the size
 * cache. SerializedSize adds up only the present fields and stores the total. WriteTo emits the
 * present fields in field order. MergeFrom reads tags until ReadTag returns 0 and fills the object
 * passed as its second argument.
 */
#pragma warning disable 1591, 0612, 612, 3021

#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  [global::System.Serializable]
  public class CSOperateFriend : PacketDistributed {
    public const int PlayerIdFieldNumber = 1;
    public const int ActionCodeFieldNumber = 2;
    /// <summary>
    /// Holds no field value; ActionCode itself is stored in actionCode_.
    /// </summary>
    private int _actionCode = -1;

    private bool HasPlayerId_;
    private int playerId_ = 0;
    public bool HasPlayerId {
      get { return HasPlayerId_; }
    }
    public int PlayerId {
      get { return playerId_; }
      set { SetPlayerId(value); }
    }

    /// <summary>
    /// Presence is tracked apart from the value, so setting PlayerId to 0 still marks field 1
    /// present, and WriteTo emits it.
    /// </summary>
    public void SetPlayerId(int value) {
      HasPlayerId_ = true;
      _actionCode = -1;
      playerId_ = value;
    }

    private bool HasActionCode_;
    private int actionCode_ = 0;
    public bool HasActionCode {
      get { return HasActionCode_; }
    }
    public int ActionCode {
      get { return actionCode_; }
      set { SetActionCode(value); }
    }

    public void SetActionCode(int value) {
      HasActionCode_ = true;
      _actionCode = -1;
      actionCode_ = value;
    }

    public override int SerializedSize() {
      // The size cache lives in a field named _actionCode; -1 means not yet computed. Each setter
      // clears it, so a size query after a change counts the change.
      int size = _actionCode;
      if (size != -1) return size;

      size = 0;
      if (HasPlayerId) {
        // Example: PlayerId 300 costs one tag byte plus a two-byte varint, 3 bytes. With
        // ActionCode 1 (2 bytes) the cached total is 5.
        size += pb::CodedOutputStream.ComputeInt32Size(1, PlayerId);
      }
      if (HasActionCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, ActionCode);
      }
      _actionCode = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasPlayerId) {
        output.WriteInt32(1, PlayerId);
      }
      if (HasActionCode) {
        output.WriteInt32(2, ActionCode);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      // The second argument is the object being filled and returned, not a registry. Passing an
      // instance of another type makes the cast throw.
      CSOperateFriend builder = (CSOperateFriend) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0x00: {
            return builder;
          }
          // Unknown tags have their payload skipped.
          default: {
            input.SkipField(tag);
            break;
          }
          // Tag 8 is field 1 and tag 16 is field 2, both with varint wire type. A field that
          // appears twice in the input keeps the later value.
          case 8: {
            builder.PlayerId = input.ReadInt32();
            break;
          }
          case 16: {
            builder.ActionCode = input.ReadInt32();
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      return true;
    }
  }
}

#endregion Designer generated code
