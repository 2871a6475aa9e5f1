/*
 * Holds a result code, a nested floor record, a nested reward and a list of nested records as
 * protocol buffer fields 1 to 4. Of these, only the result code depends on its presence flag to be
 * written. The floor and reward start as empty instances and are always sized and written, and
 * each list record gets its own length-prefixed entry. Setters and AddSDatas clear the cached
 * size, SerializedSize and WriteTo walk the fields in the same order, MergeFrom fills a given
 * instance, and IsInitialized checks the nested messages that were assigned.
 */
namespace com.elvitix.mo.message {
  using pb = global::Google.ProtocolBuffers;
  using pbc = global::Google.ProtocolBuffers.Collections;
  using pbd = global::Google.ProtocolBuffers.Descriptors;
  using scg = global::System.Collections.Generic;
  #region Netline
    [global::System.Serializable]
    public class SCResetLadder : PacketDistributed {
        public const int RetCodeFieldNumber = 1;
        public const int CurFloorFieldNumber = 2;
        public const int RewardFieldNumber = 3;
        public const int SDatasFieldNumber = 4;

        private bool hasRetCode;
        private int retCode_ = 0;

        private bool hasCurFloor;
        /// <summary>
        /// Non-null from construction, which lets SerializedSize and WriteTo use it without
        /// checking hasCurFloor.
        /// </summary>
        private LadderFloorInfo curFloor_ = new LadderFloorInfo ();

        private bool hasReward;
        private RewardMsg reward_ = new RewardMsg ();

        private Google.ProtocolBuffers.Collections.PopsicleList<SDataStruct> sDatas_ = new Google.ProtocolBuffers.Collections.PopsicleList<SDataStruct> ();

        private int memoizedSerializedSize = -1;

        public SCResetLadder() {
            }

        public bool HasRetCode {
            get {return hasRetCode;}
        }

        /// <summary>
        /// This alias and the others (floorInfo, items and taskDatas) pass through to the matching
        /// property, so setting one also sets the flag behind it.
        /// </summary>
        public int result { get { return RetCode; } set { RetCode = value; } }
        public int RetCode {
            get {return retCode_;}
            set {SetRetCode(value);}
        }

        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        public bool hasFloorInfo { get { return HasCurFloor; } }
        public bool HasCurFloor {
            get {return hasCurFloor;}
        }

        public LadderFloorInfo floorInfo { get { return CurFloor; } set { CurFloor = value; } }
        public LadderFloorInfo CurFloor {
            get {return curFloor_;}
            set {SetCurFloor(value);}
        }

        /// <summary>
        /// Must not be null, since field 2 is sized and written unconditionally.
        /// </summary>
        public void SetCurFloor(LadderFloorInfo value) {
            hasCurFloor = true;
            memoizedSerializedSize = -1;
            curFloor_ = value;
        }

        public bool HasReward {
            get {return hasReward;}
        }

        public RewardMsg items { get { return Reward; } set { Reward = value; } }
        public RewardMsg Reward {
            get {return reward_;}
            set {SetReward(value);}
        }

        public void SetReward(RewardMsg value) {
            hasReward = true;
            memoizedSerializedSize = -1;
            reward_ = value;
        }

        public System.Collections.Generic.IList<SDataStruct> taskDatas { get { return SDatasList; } }
        public System.Collections.Generic.IList<SDataStruct> SDatasList {
            get {return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(sDatas_);}
        }

        public int SDatasCount {
            get {return sDatas_.Count;}
        }

        public SDataStruct GetSDatas(int index) {
            return sDatas_[index];
        }

        public void AddSDatas(SDataStruct value) {
            sDatas_.Add(value);
            memoizedSerializedSize = -1;
        }

        public override int SerializedSize() {
                int size = memoizedSerializedSize;
                if (size != -1) {
                    return size;
                }

                size = 0;
                if (HasRetCode) {
                    size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
                    }
                // Each nested field costs tag, length varint and body. A 5-byte floor and a
                // 300-byte reward add (1+1+5) + (1+2+300) = 310 bytes.
                int curFloorSize = CurFloor.SerializedSize();
                size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) curFloorSize) + curFloorSize;
                int rewardSize = Reward.SerializedSize();
                size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) rewardSize) + rewardSize;
                foreach (SDataStruct element in SDatasList) {
                    int elementSize = element.SerializedSize();
                    // Records are counted in list order; an empty list adds nothing.
                    size += pb::CodedOutputStream.ComputeTagSize(4) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) elementSize) + elementSize;
                }
                memoizedSerializedSize = size;
                return size;
        }

        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            }
            // Floor and reward are written whatever their flags say, matching the sizes counted
            // above. Each length varint must equal the bytes its WriteTo then emits.
            output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint) CurFloor.SerializedSize());
            CurFloor.WriteTo(output);
            output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint) Reward.SerializedSize());
            Reward.WriteTo(output);
            foreach (SDataStruct element in SDatasList) {
                output.WriteTag(4, pb::WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
        }

        public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed _res)
        {
            // _res must be an SCResetLadder or the cast throws; all parsed values land on res.
            SCResetLadder res = (SCResetLadder) _res;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0:
                        {
                            return res;
                        }
                    default:
                        {
                            input.SkipField(tag);
                            break;
                        }
                    case 8: {
                        res.RetCode = input.ReadInt32 ();
                        break;
                    }
                    case 18: {
                        // A fresh instance is built for each entry, so a repeated tag 18 replaces
                        // the floor rather than merging into it.
                        LadderFloorInfo subBuilder = new LadderFloorInfo ();
                        input.ReadMessage (subBuilder);
                        res.CurFloor = subBuilder;
                        break;
                    }
                    case 26: {
                        RewardMsg subBuilder = new RewardMsg ();
                        input.ReadMessage (subBuilder);
                        res.Reward = subBuilder;
                        break;
                    }
                    case 34: {
                        SDataStruct subBuilder = new SDataStruct ();
                        input.ReadMessage (subBuilder);
                        // Records are appended after any already in res.
                        res.AddSDatas (subBuilder);
                        break;
                    }
                }
            }
        }

        public override bool IsInitialized() {
                // An unassigned floor or reward is not checked, though WriteTo still emits both.
                if (HasCurFloor) {
                    if (!CurFloor.IsInitialized()) {
                        return false;
                    }
                }
                if (HasReward) {
                    if (!Reward.IsInitialized()) {
                        return false;
                    }
                }
                foreach (SDataStruct element in SDatasList) {
                    if (!element.IsInitialized()) {
                        return false;
                    }
                }
                return true;
         }
    }
    #endregion
}
