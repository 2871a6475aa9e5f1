/*
 * Encodes two optional int32 fields, PlayerId as field 1 and MyRewardId as field 2, and reads them
 * back. Each setter records presence and clears the cached size, so SerializedSize and WriteTo
 * include only the fields that were set, in field-number order. IsInitialized reports false until
 * PlayerId has been set, while MyRewardId may stay absent.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.Collections;
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
  [global::System.Serializable]
  public class CSOpenMyReward : PacketDistributed {
    public const int PlayerIdFieldNumber = 1;
    private bool hasPlayerId;
    private int playerId_;
    public const int MyRewardIdFieldNumber = 2;
    private bool hasMyRewardId;
    private int myRewardId_;
    private int memoizedSerializedSize = -1;

    public bool HasPlayerId {
      get { return hasPlayerId; }
    }
    public int PlayerId {
      get { return playerId_; }
      set { SetPlayerId(value); }
    }
    public void SetPlayerId(int value) {
      hasPlayerId = true;
      memoizedSerializedSize = -1;
      playerId_ = value;
    }

    public bool HasMyRewardId {
      get { return hasMyRewardId; }
    }
    public int MyRewardId {
      get { return myRewardId_; }
      set { SetMyRewardId(value); }
    }
    public void SetMyRewardId(int value) {
      hasMyRewardId = true;
      memoizedSerializedSize = -1;
      myRewardId_ = value;
    }

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }

      size = 0;
      if (HasPlayerId) {
        // With PlayerId 1 and MyRewardId 300 both set, the total is (1 + 1) + (1 + 2) = 5 bytes,
        // because 300 needs two varint bytes.
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, PlayerId);
      }
      if (HasMyRewardId) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, MyRewardId);
      }
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasPlayerId) {
        output.WriteInt32(1, PlayerId);
      }
      if (HasMyRewardId) {
        output.WriteInt32(2, MyRewardId);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      // The second argument is the object being filled, and it is also the return value; it must
      // be a CSOpenMyReward or the cast throws.
      CSOpenMyReward message = (CSOpenMyReward) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch(tag) {
          // A tag of 0 ends the message. A field seen more than once keeps its last value, because
          // each case calls the setter again.
          case 0: {
            return message;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            message.PlayerId = input.ReadInt32();
            break;
          }
          case 16: {
            message.MyRewardId = input.ReadInt32();
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      // Only presence is tested, so a PlayerId that was set to 0 still counts.
      if (!hasPlayerId) return false;
      return true;
    }
  }
}
