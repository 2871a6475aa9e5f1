/*
 * Encodes a reply made of three optional int32 fields: RetCode (field 1, also readable as
 * mErrorCode), ItemID (field 2) and HelpNum (field 3). Each field has a presence flag, set by its
 * setter, which also clears the cached size. SerializedSize and WriteTo visit the fields in number
 * order and skip any that were never set. MergeFrom fills the instance passed in and overwrites a
 * field each time its tag reappears; IsInitialized always returns true because no field is
 * required.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.Collections;
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
  [global::System.Serializable]
  public class SCCoopBoxLinkRet : PacketDistributed {
    public const int RetCodeFieldNumber = 1;
    private bool hasRetCode;
    private int retCode_;
    public const int ItemIDFieldNumber = 2;
    private bool hasItemID;
    private int itemID_;
    public const int HelpNumFieldNumber = 3;
    private bool hasHelpNum;
    private int helpNum_;
    /// <summary>
    /// Holds the last computed byte count, or -1 when a setter has changed a field since;
    /// SerializedSize recomputes only when it finds -1.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public bool HasRetCode {
      get { return hasRetCode; }
    }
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

    public bool HasItemID {
      get { return hasItemID; }
    }
    public int ItemID {
      get { return itemID_; }
      set { SetItemID(value); }
    }
    public void SetItemID(int value) {
      hasItemID = true;
      memoizedSerializedSize = -1;
      itemID_ = value;
    }

    public bool HasHelpNum {
      get { return hasHelpNum; }
    }
    public int HelpNum {
      get { return helpNum_; }
      set { SetHelpNum(value); }
    }
    public void SetHelpNum(int value) {
      hasHelpNum = true;
      memoizedSerializedSize = -1;
      helpNum_ = value;
    }

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }

      size = 0;
      // For RetCode 0, ItemID 1001 and HelpNum 3, the total is (1 + 1) + (1 + 2) + (1 + 1) = 7
      // bytes, since 1001 needs two varint bytes.
      if (HasRetCode) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      if (HasItemID) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, ItemID);
      }
      if (HasHelpNum) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, HelpNum);
      }
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      if (HasItemID) {
        output.WriteInt32(2, ItemID);
      }
      if (HasHelpNum) {
        output.WriteInt32(3, HelpNum);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCCoopBoxLinkRet message = (SCCoopBoxLinkRet) extensionRegistry;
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
          // Tags 8, 16 and 24 are fields 1, 2 and 3 as varints. Any other tag is skipped, so
          // fields this class does not know are passed over instead of stopping the decode.
          case 8: {
            message.RetCode = input.ReadInt32();
            break;
          }
          case 16: {
            message.ItemID = input.ReadInt32();
            break;
          }
          case 24: {
            message.HelpNum = input.ReadInt32();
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
