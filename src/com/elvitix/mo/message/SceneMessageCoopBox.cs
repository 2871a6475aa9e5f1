/*
 * Request packets for a cooperative box feature: an invite with a box id and a repeated list of
 * invitee ids, a link reply with a 64-bit id and an answer, a sync request and a use request each
 * with one id, and an activity query with a player id. All of them follow one pattern. Setters
 * flag a field present and reset a cached size, SerializedSize fills that cache, WriteTo writes
 * present fields in field order, and MergeFrom decodes into the instance passed in. Only
 * CSGetActivityInfo has a field that IsInitialized requires.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  #region Messages
  [global::System.SerializableAttribute()]
  public class CSCoopBoxInvite : PacketDistributed {
    public const int ItemIDFieldNumber = 1;
    public const int InviteListFieldNumber = 2;
    private bool hasItemID;
    private int itemID_;
    /// <summary>
    /// Holds repeated field 2 in the order that AddInviteList received the ids.
    /// </summary>
    private pbc::PopsicleList<int> inviteList_ = new pbc::PopsicleList<int>();
    private int memoizedSerializedSize = -1;
    public bool HasItemID {
      get { return hasItemID; }
    }
    /// <summary>
    /// Alias of ItemID for field 1; both names share one value and one presence flag.
    /// </summary>
    public int BoxId { get { return ItemID; } set { ItemID = value; } }
    public int ItemID {
      get { return itemID_; }
      set { SetItemID(value); }
    }
    public void SetItemID(int value) {
      hasItemID = true;
      memoizedSerializedSize = -1;
      itemID_ = value;
    }
    /// <summary>
    /// Callers get a read-only wrapper, so ids can only be added through AddInviteList, which also
    /// resets the size cache.
    /// </summary>
    public scg::IList<int> InviteListList {
      get { return pbc::Lists.AsReadOnly<int>(inviteList_); }
    }
    public int InviteListCount {
      get { return inviteList_.Count; }
    }
    /// <summary>
    /// Reads by position; index must be less than InviteListCount.
    /// </summary>
    public int GetInviteList(int index) {
      return inviteList_[index];
    }
    public void AddInviteList(int value) {
      inviteList_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasItemID) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, ItemID);
      }
      {
        // Each entry is written unpacked with its own one-byte tag for field 2, which is why 1 is
        // added per element. For example, ids 5 and 300 give data of 1 + 2 = 3 bytes plus 2 tag
        // bytes, 5 in all; an empty list adds nothing.
        int dataSize = 0;
        foreach (int element in InviteListList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += 1 * inviteList_.Count;
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasItemID) {
        output.WriteInt32(1, ItemID);
      }
      // Writes one tag and one value per id rather than a packed block, matching the per-element
      // tag count in SerializedSize.
      if (inviteList_.Count > 0) {
        foreach (int element in InviteListList) {
          output.WriteInt32(2, element);
        }
      }
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed other) {
      CSCoopBoxInvite result = (CSCoopBoxInvite) other;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            result.ItemID = input.ReadInt32();
            break;
          }
          // Tag 16 is field 2 as a varint. Each occurrence appends one id, so ids accumulate
          // across the stream instead of replacing each other, and ids already in the target
          // instance are kept.
          case 16: {
            result.AddInviteList(input.ReadInt32());
            break;
          }
        }
      }
    }
    /// <summary>
    /// The invite list may be empty and ItemID may be absent; the message still counts as
    /// initialized in both cases.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }
  
  [global::System.SerializableAttribute()]
  public class CSCoopBoxLink : PacketDistributed {
    public const int EmailIDFieldNumber = 1;
    public const int RetAnswerFieldNumber = 2;
    private bool hasEmailID;
    /// <summary>
    /// Field 1 is a signed 64-bit value, read and written with the Int64 calls.
    /// </summary>
    private long emailID_;
    private bool hasRetAnswer;
    private int retAnswer_;
    private int memoizedSerializedSize = -1;
    public bool HasEmailID {
      get { return hasEmailID; }
    }
    public long EmailID {
      get { return emailID_; }
      set { SetEmailID(value); }
    }
    public void SetEmailID(long value) {
      hasEmailID = true;
      memoizedSerializedSize = -1;
      emailID_ = value;
    }
    public bool HasRetAnswer {
      get { return hasRetAnswer; }
    }
    public int RetAnswer {
      get { return retAnswer_; }
      set { SetRetAnswer(value); }
    }
    public void SetRetAnswer(int value) {
      hasRetAnswer = true;
      memoizedSerializedSize = -1;
      retAnswer_ = value;
    }
    
    /// <summary>
    /// An EmailID of 1 with RetAnswer 0 set costs 2 + 2 = 4 bytes; a negative int64 costs a 10-byte
    /// varint plus its tag.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasEmailID) {
        size += pb::CodedOutputStream.ComputeInt64Size(1, EmailID);
      }
      if (HasRetAnswer) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, RetAnswer);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasEmailID) {
        output.WriteInt64(1, EmailID);
      }
      if (HasRetAnswer) {
        output.WriteInt32(2, RetAnswer);
      }
    }
    
    /// <summary>
    /// Tag 8 reads a 64-bit varint into EmailID and tag 16 reads a 32-bit one into RetAnswer; any
    /// other tag is skipped.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed other) {
      CSCoopBoxLink result = (CSCoopBoxLink) other;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            result.EmailID = input.ReadInt64();
            break;
          }
          case 16: {
            result.RetAnswer = input.ReadInt32();
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      return true;
    }
  }
  
  [global::System.SerializableAttribute()]
  public class CSCoopBoxSync : PacketDistributed {
    public const int ItemIDFieldNumber = 1;
    private bool hasItemID;
    private int itemID_;
    private int memoizedSerializedSize = -1;
    public bool HasItemID {
      get { return hasItemID; }
    }
    /// <summary>
    /// Lower-case alias of ItemID that goes through the same setter.
    /// </summary>
    public int itemid { get { return ItemID; } set { ItemID = value; } }
    public int ItemID {
      get { return itemID_; }
      set { SetItemID(value); }
    }
    public void SetItemID(int value) {
      hasItemID = true;
      memoizedSerializedSize = -1;
      itemID_ = value;
    }
    
    /// <summary>
    /// Returns 0 when no id has been set, so an empty sync request has an empty body.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasItemID) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, ItemID);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasItemID) {
        output.WriteInt32(1, ItemID);
      }
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed other) {
      CSCoopBoxSync result = (CSCoopBoxSync) other;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            result.ItemID = input.ReadInt32();
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      return true;
    }
  }
  
  [global::System.SerializableAttribute()]
  public class CSCoopBoxUse : PacketDistributed {
    public const int BoxIdFieldNumber = 1;
    private bool hasBoxId;
    private int boxId_;
    private int memoizedSerializedSize = -1;
    public bool HasBoxId {
      get { return hasBoxId; }
    }
    /// <summary>
    /// In this class field 1 is named BoxId; CSCoopBoxInvite also has a BoxId, but there it is an
    /// alias of ItemID.
    /// </summary>
    public int BoxId {
      get { return boxId_; }
      set { SetBoxId(value); }
    }
    public void SetBoxId(int value) {
      hasBoxId = true;
      memoizedSerializedSize = -1;
      boxId_ = value;
    }
    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasBoxId) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, BoxId);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasBoxId) {
        output.WriteInt32(1, BoxId);
      }
    }
    
    /// <summary>
    /// Decodes field 1 from tag 8 into BoxId through the setter, so HasBoxId becomes true even when
    /// the value read is 0.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed other) {
      CSCoopBoxUse result = (CSCoopBoxUse) other;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            result.BoxId = input.ReadInt32();
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      return true;
    }
  }
  
  [global::System.SerializableAttribute()]
  public class CSGetActivityInfo : PacketDistributed {
    public const int PlayerIdFieldNumber = 1;
    private bool hasPlayerId;
    private int playerId_;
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
    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasPlayerId) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, PlayerId);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    /// <summary>
    /// Leaves out field 1 when it is unset, even though IsInitialized would then report false; this
    /// method does not check that.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasPlayerId) {
        output.WriteInt32(1, PlayerId);
      }
    }
    
    /// <summary>
    /// A PlayerId read from the wire sets hasPlayerId, which is the flag IsInitialized checks
    /// later.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed other) {
      CSGetActivityInfo result = (CSGetActivityInfo) other;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            result.PlayerId = input.ReadInt32();
            break;
          }
        }
      }
    }
    /// <summary>
    /// The player id is required here: a fresh instance, or one decoded from input without field 1,
    /// reports false until SetPlayerId or PlayerId is assigned.
    /// </summary>
    public override bool IsInitialized() {
      if (!hasPlayerId) return false;
      return true;
    }
  }
  
  #endregion
}
#endregion Designer generated code
