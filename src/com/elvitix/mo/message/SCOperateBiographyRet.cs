/*
 * Holds the result of an operation as protocol buffer fields 1 to 6: three 32-bit integers, a
 * nested reward message, a 64-bit parameter and a list of nested records. Every scalar has a
 * presence flag that its setter raises while clearing the cached size, and SerializedSize and
 * WriteTo include a scalar only when its flag is set. The nested reward is always sized and
 * written, and each list record is written as its own length-prefixed entry. MergeFrom fills a
 * given instance tag by tag, and IsInitialized asks the nested messages.
 */
namespace com.elvitix.mo.message {
  using pb = global::Google.ProtocolBuffers;
  using pbc = global::Google.ProtocolBuffers.Collections;
  using pbd = global::Google.ProtocolBuffers.Descriptors;
  using scg = global::System.Collections.Generic;
  #region Netline
    [global::System.Serializable]
    public class SCOperateBiographyRet : PacketDistributed {
        public const int RetCodeFieldNumber = 1;
        public const int BiogIdFieldNumber = 2;
        public const int OpcodeFieldNumber = 3;
        public const int RewardMsgFieldNumber = 4;
        public const int ParamFieldNumber = 5;
        public const int SDatasFieldNumber = 6;

        /// <summary>
        /// Each has* flag stays false until its setter runs, even for a value equal to the default,
        /// and decides whether that field goes on the wire.
        /// </summary>
        private bool hasRetCode;
        private int retCode_ = 0;

        private bool hasBiogId;
        private int biogId_ = 0;

        private bool hasOpcode;
        private int opcode_ = 0;

        private bool hasRewardMsg;
        /// <summary>
        /// Begins as an empty RewardMsg, so field 4 can be sized and written without a null check.
        /// </summary>
        private RewardMsg rewardMsg_ = new RewardMsg ();

        private bool hasParam;
        private long param_ = 0L;

        /// <summary>
        /// Changed only through AddSDatas; SDatasList and CountCon return a read-only view.
        /// </summary>
        private Google.ProtocolBuffers.Collections.PopsicleList<SDataStruct> sDatas_ = new Google.ProtocolBuffers.Collections.PopsicleList<SDataStruct> ();

        /// <summary>
        /// Cached byte count; -1 means not yet computed. Each setter resets it.
        /// </summary>
        private int memoizedSerializedSize = -1;

        public SCOperateBiographyRet() {
            }

        public bool HasRetCode {
            get {return hasRetCode;}
        }

        /// <summary>
        /// This alias and the others below (PlayerBiographyId, Operate, Reward and Value) read and
        /// write through the matching property, so they also raise its presence flag.
        /// </summary>
        public int mErrorCode { get { return RetCode; } set { RetCode = value; } }
        public int RetCode {
            get {return retCode_;}
            set {SetRetCode(value);}
        }

        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        public bool HasBiogId {
            get {return hasBiogId;}
        }

        public int PlayerBiographyId { get { return BiogId; } set { BiogId = value; } }
        public int BiogId {
            get {return biogId_;}
            set {SetBiogId(value);}
        }

        public void SetBiogId(int value) {
            hasBiogId = true;
            memoizedSerializedSize = -1;
            biogId_ = value;
        }

        public bool HasOpcode {
            get {return hasOpcode;}
        }

        public int Operate { get { return Opcode; } set { Opcode = value; } }
        public int Opcode {
            get {return opcode_;}
            set {SetOpcode(value);}
        }

        public void SetOpcode(int value) {
            hasOpcode = true;
            memoizedSerializedSize = -1;
            opcode_ = value;
        }

        /// <summary>
        /// Reports whether a reward was assigned, not whether one will be written.
        /// </summary>
        public bool isReward { get { return HasRewardMsg; } }
        public bool HasRewardMsg {
            get {return hasRewardMsg;}
        }

        public RewardMsg Reward { get { return RewardMsg; } set { RewardMsg = value; } }
        public RewardMsg RewardMsg {
            get {return rewardMsg_;}
            set {SetRewardMsg(value);}
        }

        /// <summary>
        /// Must not be null, because field 4 is sized and written from it whatever hasRewardMsg
        /// says.
        /// </summary>
        public void SetRewardMsg(RewardMsg value) {
            hasRewardMsg = true;
            memoizedSerializedSize = -1;
            rewardMsg_ = value;
        }

        /// <summary>
        /// Same as HasParam.
        /// </summary>
        public bool hasValue { get { return HasParam; } }
        public bool HasParam {
            get {return hasParam;}
        }

        public long Value { get { return Param; } set { Param = value; } }
        public long Param {
            get {return param_;}
            set {SetParam(value);}
        }

        /// <summary>
        /// Param is a 64-bit value sized with ComputeInt64Size; 1000 takes 1 tag byte plus 2 value
        /// bytes.
        /// </summary>
        public void SetParam(long value) {
            hasParam = true;
            memoizedSerializedSize = -1;
            param_ = value;
        }

        public System.Collections.Generic.IList<SDataStruct> CountCon { get { return SDatasList; } }
        public System.Collections.Generic.IList<SDataStruct> SDatasList {
            get {return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(sDatas_);}
        }

        /// <summary>
        /// Same as SDatasCount.
        /// </summary>
        public int CountNum { get { return SDatasCount; } }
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
                    // Each scalar adds its tag plus its varint. A RetCode of 0 that was set still
                    // costs 2 bytes, while one never set costs none.
                    size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
                    }
                if (HasBiogId) {
                    size += pb::CodedOutputStream.ComputeInt32Size(2, BiogId);
                    }
                if (HasOpcode) {
                    size += pb::CodedOutputStream.ComputeInt32Size(3, Opcode);
                    }
                int rewardMsgSize = RewardMsg.SerializedSize();
                // Field 4 costs tag, length varint and body; a 10-byte reward adds 1 + 1 + 10 =
                // 12.
                size += pb::CodedOutputStream.ComputeTagSize(4) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) rewardMsgSize) + rewardMsgSize;
                if (HasParam) {
                    size += pb::CodedOutputStream.ComputeInt64Size(5, Param);
                    }
                foreach (SDataStruct element in SDatasList) {
                    int elementSize = element.SerializedSize();
                    // Each record adds its own tag, length and body, in list order.
                    size += pb::CodedOutputStream.ComputeTagSize(6) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) elementSize) + elementSize;
                }
                memoizedSerializedSize = size;
                return size;
        }

        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            }
            if (HasBiogId) {
                output.WriteInt32(2, BiogId);
            }
            if (HasOpcode) {
                output.WriteInt32(3, Opcode);
            }
            // Fields go on the wire in field-number order, with the reward always present between
            // Opcode and Param.
            output.WriteTag(4, pb::WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint) RewardMsg.SerializedSize());
            RewardMsg.WriteTo(output);
            if (HasParam) {
                output.WriteInt64(5, Param);
            }
            foreach (SDataStruct element in SDatasList) {
                output.WriteTag(6, pb::WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
        }

        /// <summary>
        /// Parsed values are set on res, not on this instance. _res must be an
        /// SCOperateBiographyRet, or the cast throws.
        /// </summary>
        public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed _res)
        {
            SCOperateBiographyRet res = (SCOperateBiographyRet) _res;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0:
                        {
                            return res;
                        }
                    default:
                        {
                            // Unknown tags have their payload skipped, then break out of the switch.
                            input.SkipField(tag);
                            break;
                        }
                    case 8: {
                        res.RetCode = input.ReadInt32 ();
                        break;
                    }
                    case 16: {
                        res.BiogId = input.ReadInt32 ();
                        break;
                    }
                    case 24: {
                        res.Opcode = input.ReadInt32 ();
                        break;
                    }
                    case 34: {
                        // A new reward is built for each tag-34 entry, so a later one replaces the
                        // earlier reward instead of merging into it.
                        RewardMsg subBuilder = new RewardMsg ();
                        input.ReadMessage (subBuilder);
                        res.RewardMsg = subBuilder;
                        break;
                    }
                    case 40: {
                        // Tag 40 is field 5 as a varint, read as a 64-bit value.
                        res.Param = input.ReadInt64 ();
                        break;
                    }
                    case 50: {
                        // Tag 50 is field 6, length-delimited; each record read is appended to res
                        // after any already there.
                        SDataStruct subBuilder = new SDataStruct ();
                        input.ReadMessage (subBuilder);
                        res.AddSDatas (subBuilder);
                        break;
                    }
                }
            }
        }

        public override bool IsInitialized() {
                // An unassigned reward is skipped here, even though WriteTo still emits it.
                if (HasRewardMsg) {
                    if (!RewardMsg.IsInitialized()) {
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
