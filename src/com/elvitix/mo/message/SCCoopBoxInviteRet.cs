/*
 * Carries a single optional int32 result code as protobuf field 1, exposed as RetCode and as the
 * read-only alias mErrorCode. Setting RetCode flags it present and clears the size cache.
 * SerializedSize then counts it, WriteTo emits it only when present, and MergeFrom reads it from
 * tag 8 and skips any other tag until tag 0.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.Collections;
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
  [global::System.Serializable]
  public class SCCoopBoxInviteRet : PacketDistributed {
    public const int RetCodeFieldNumber = 1;
    private bool hasRetCode;
    private int retCode_;
    private int memoizedSerializedSize = -1;

    public bool HasRetCode {
      get { return hasRetCode; }
    }
    /// <summary>
    /// mErrorCode has no setter; assignments must go through RetCode or SetRetCode.
    /// </summary>
    public int mErrorCode { get { return RetCode; } }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }

      size = 0;
      if (HasRetCode) {
        // An unset code contributes nothing, so an empty reply serializes to 0 bytes; a code of 2
        // gives 1 + 1 = 2 bytes.
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCCoopBoxInviteRet message = (SCCoopBoxInviteRet) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch(tag) {
          case 0: {
            return message;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            message.RetCode = input.ReadInt32();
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
