/*
 * Encodes a reply with three optional int32 fields (RetCode, ItemID and HelpNum as fields 1 to 3),
 * a repeated list of CoopBoxHelprs entries as field 4, and an int32 boxUid as field 5. Scalars are
 * written only when set, and list entries are written in insertion order as one length-prefixed
 * submessage each, with boxUid last. The list grows only through AddInvites; InvitesList and its
 * alias details return a read-only view. MergeFrom clears the size cache first, then appends every
 * field-4 entry it reads to whatever the target already holds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.Collections;
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;

namespace com.elvitix.mo.message
{
  [global::System.Serializable]
  public class SCCoopBoxSyncRet : PacketDistributed {
    public const int RetCodeFieldNumber = 1;
    private bool hasRetCode;
    private int retCode_;
    public const int ItemIDFieldNumber = 2;
    private bool hasItemID;
    private int itemID_;
    public const int HelpNumFieldNumber = 3;
    private bool hasHelpNum;
    private int helpNum_;
    public const int PlayerInfoFieldNumber = 4;
#pragma warning disable 1591
    /// <summary>
    /// Backing list for field 4. Each AddInvites call appends here and clears the cached size,
    /// while readers reach the list only through the read-only wrapper.
    /// </summary>
    private pbc::PopsicleList<global::com.elvitix.mo.message.CoopBoxHelprs> invites_ = new pbc::PopsicleList<global::com.elvitix.mo.message.CoopBoxHelprs>();
#pragma warning restore 1591
    private int memoizedSerializedSize = -1;

    public bool HasRetCode {
      get { return hasRetCode; }
    }
    public int mErrorCode { get { return RetCode; } set { RetCode = value; } }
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
    /// <summary>
    /// bonusId and boxId both map to ItemID, field 2, not to boxUid, field 5.
    /// </summary>
    public int bonusId { get { return ItemID; } set { ItemID = value; } }
    public int boxId { get { return ItemID; } set { ItemID = value; } }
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
    /// <summary>
    /// mRemainBonusTime reads and writes HelpNum, field 3.
    /// </summary>
    public int mRemainBonusTime { get { return HelpNum; } set { HelpNum = value; } }
    public int HelpNum {
      get { return helpNum_; }
      set { SetHelpNum(value); }
    }
    public void SetHelpNum(int value) {
      hasHelpNum = true;
      memoizedSerializedSize = -1;
      helpNum_ = value;
    }

    public scg::IList<global::com.elvitix.mo.message.CoopBoxHelprs> details { get { return InvitesList; } }
    public scg::IList<global::com.elvitix.mo.message.CoopBoxHelprs> InvitesList {
      // Wraps invites_ in a read-only view, so callers cannot add entries without going through
      // AddInvites and its cache reset.
      get { return pbc::Lists.AsReadOnly(invites_); }
    }
    public int InvitesCount {
      get { return invites_.Count; }
    }
    /// <summary>
    /// Indexes the backing list directly; valid indexes run from 0 to InvitesCount - 1.
    /// </summary>
    public global::com.elvitix.mo.message.CoopBoxHelprs GetInvites(int index) {
      return invites_[index];
    }
    public void AddInvites(global::com.elvitix.mo.message.CoopBoxHelprs value) {
      invites_.Add(value);
      memoizedSerializedSize = -1;
    }

    /// <summary>
    /// Field 5 has no public presence property; hasBoxUid_ alone decides whether SerializedSize and
    /// WriteTo include it.
    /// </summary>
    private bool hasBoxUid_;
    private int boxUid_;
    /// <summary>Field 5, which the client reads and no other field of this message holds.</summary>
    public int boxUid { get { return boxUid_; } set { hasBoxUid_ = true; boxUid_ = value; memoizedSerializedSize = -1; } }
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }

      size = 0;
      if (HasRetCode) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      if (HasItemID) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, ItemID);
      }
      if (HasHelpNum) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, HelpNum);
      }
      // Each entry adds a tag byte + length varint + body. An entry with PLayerID 7, HelpSta 1 and
      // IsOnline 0 has a 6-byte body and adds 8 bytes; with no entries the loop adds nothing.
      foreach (global::com.elvitix.mo.message.CoopBoxHelprs element in InvitesList) {
        int messageSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(4) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
      }
      if (hasBoxUid_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(5, boxUid_);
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
      foreach (global::com.elvitix.mo.message.CoopBoxHelprs element in InvitesList) {
        output.WriteTag(4, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      if (hasBoxUid_) output.WriteInt32(5, boxUid_);
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCCoopBoxSyncRet message = (SCCoopBoxSyncRet) extensionRegistry;
      // Case 40 writes boxUid_ directly instead of through the boxUid setter, so this reset is
      // what stops a previously cached size from surviving the merge.
      message.memoizedSerializedSize = -1;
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
          case 16: {
            message.ItemID = input.ReadInt32();
            break;
          }
          case 24: {
            message.HelpNum = input.ReadInt32();
            break;
          }
          // Tag 34 is field 4, length-delimited. Each occurrence decodes into a new entry that is
          // appended, so three occurrences add three entries after any already present.
          case 34: {
            global::com.elvitix.mo.message.CoopBoxHelprs subBuilder = new global::com.elvitix.mo.message.CoopBoxHelprs();
            input.ReadMessage(subBuilder);
            message.AddInvites(subBuilder);
            break;
          }
          // Tag 40 is field 5 as a varint.
          case 40: { message.hasBoxUid_ = true; message.boxUid_ = input.ReadInt32(); break; }
        }
      }
    }
    public override bool IsInitialized() {
      // Every entry must pass its own check; an empty list passes.
      foreach (global::com.elvitix.mo.message.CoopBoxHelprs element in InvitesList) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
  }
}
