/*
 * Carries a purchase reply as a protocol buffer message: a 32-bit return code, one embedded
 * RewardMsg and a repeated list of SDataStruct entries. Nested messages are written
 * length-prefixed, each as a tag, its size as a varint and then its own bytes. SerializedSize
 * therefore asks every nested message for its size, and WriteTo does the same before emitting each
 * one. MergeFrom replaces the reward on each field-2 tag and appends to the list on each field-3
 * tag.
 */
using System.Collections;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.DescriptorProtos;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.Serialization;
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  #region Messages

  [global::System.Serializable]
  public class SCBuyFoundation : PacketDistributed {
    #region Field Numbers
    public const int RET_CODE_FIELD_NUMBER = 1;
    public const int REWARD_FIELD_NUMBER = 2;
    public const int S_DATAS_FIELD_NUMBER = 3;
    #endregion

    private bool hasRet_code;
    private int ret_code_;
    private bool hasReward;
    /// <summary>
    /// reward_ starts as a new RewardMsg. SerializedSize and WriteTo include field 2 whether or not
    /// HasReward is set, so field 2 is sent holding the default RewardMsg even when no reward was
    /// assigned.
    /// </summary>
    private RewardMsg reward_ = new RewardMsg();
    /// <summary>
    /// Entries are added here through AddSDatas, and callers see the list through a read-only
    /// wrapper.
    /// </summary>
    private Google.ProtocolBuffers.Collections.PopsicleList<SDataStruct> s_datas_ =
      new Google.ProtocolBuffers.Collections.PopsicleList<SDataStruct>();

    public SCBuyFoundation() {
    }

    public bool HasRet_code {
      get { return hasRet_code; }
    }
    public int ret { get { return Ret_code; } set { Ret_code = value; } }
    public int Ret_code {
      get { return ret_code_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      hasRet_code = true;
      memoizedSerializedSize = -1;
      ret_code_ = value;
    }

    public bool HasReward {
      get { return hasReward; }
    }
    public RewardMsg rewardList { get { return Reward; } set { Reward = value; } }
    public RewardMsg Reward {
      get { return reward_; }
      set { SetReward(value); }
    }
    public void SetReward(RewardMsg value) {
      hasReward = true;
      memoizedSerializedSize = -1;
      reward_ = value;
    }

    /// <summary>
    /// Alias of S_datasList; like it, it returns a read-only view.
    /// </summary>
    public scg::IList<SDataStruct> updTask { get { return S_datasList; } }
    public scg::IList<SDataStruct> S_datasList {
      get { return pbc::Lists.AsReadOnly(s_datas_); }
    }
    public int updTaskCount { get { return S_datasCount; } }
    public int S_datasCount {
      get { return s_datas_.Count; }
    }
    public SDataStruct GetSDatas(int index) {
      return s_datas_[index];
    }
    /// <summary>
    /// Adding resets the cached size, since each entry adds its own tag, length and bytes to the
    /// total.
    /// </summary>
    public void AddSDatas(SDataStruct value) {
      s_datas_.Add(value);
      memoizedSerializedSize = -1;
    }

    private int memoizedSerializedSize = -1;
    /// <summary>
    /// The cached total includes the nested sizes as they stood when it was computed. A change made
    /// inside Reward or a list entry after that does not clear this message's cache, so set nested
    /// content before asking for the size.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (hasRet_code) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, Ret_code);
      }
      int rewardSize = Reward.SerializedSize();
      // A 10-byte reward adds 1 + 1 + 10 = 12: the tag byte for field 2, one length byte because
      // 10 is under 128, then the content.
      size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)rewardSize) + rewardSize;
      foreach (SDataStruct element in S_datasList) {
        int elementSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)elementSize) + elementSize;
      }
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = this.SerializedSize();
      if (hasRet_code) {
        output.WriteInt32(1, Ret_code);
      }
      // The length written before the reward must equal the bytes RewardMsg.WriteTo produces, or a
      // reader would misplace every later field.
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) Reward.SerializedSize());
      Reward.WriteTo(output);
      foreach (SDataStruct element in S_datasList) {
        output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCBuyFoundation returnMessage = (SCBuyFoundation)extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return returnMessage;
          }
          case 8: {
            returnMessage.Ret_code = input.ReadInt32();
            break;
          }
          // Tag 18 is (2 << 3) | 2. Each occurrence builds a fresh RewardMsg and replaces the
          // previous one, so if the input holds two reward fields, only the last is kept.
          case 18: {
            RewardMsg subMessage = new RewardMsg();
            input.ReadMessage(subMessage);
            returnMessage.Reward = subMessage;
            break;
          }
          // Tag 26 is (3 << 3) | 2; each occurrence appends one entry, keeping the input order.
          case 26: {
            SDataStruct subMessage = new SDataStruct();
            input.ReadMessage(subMessage);
            returnMessage.AddSDatas(subMessage);
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    /// <summary>
    /// Requires the return code. The reward is checked only when HasReward is true, and every list
    /// entry must itself report complete.
    /// </summary>
    public override bool IsInitialized() {
      if (!hasRet_code) return false;
      if (hasReward && !Reward.IsInitialized()) return false;
      foreach (SDataStruct element in S_datasList) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }

  }

  #endregion
}
