/*
 * Holds a result code, a copy id and a list of attribute records as protocol buffer fields 1, 2
 * and 3. The two integers are optional and carry presence flags, and each record is a nested
 * message written as a length-prefixed field-3 entry. Setters and AddPlayerAtts clear the cached
 * size so SerializedSize recomputes it. WriteTo emits exactly the fields that size logic counts,
 * and MergeFrom fills a given instance from the input.
 */
namespace com.elvitix.mo.message {
  using pb = global::Google.ProtocolBuffers;
  using pbc = global::Google.ProtocolBuffers.Collections;
  using pbd = global::Google.ProtocolBuffers.Descriptors;
  using scg = global::System.Collections.Generic;
  #region Netline
    [global::System.Serializable]
    public class SCProCopyReset : PacketDistributed {
        public const int RetCodeFieldNumber = 1;
        public const int CopyIDFieldNumber = 2;
        public const int PlayerAttsFieldNumber = 3;

        private bool hasRetCode;
        private int retCode_ = 0;

        private bool hasCopyID;
        private int copyID_ = 0;

        /// <summary>
        /// Grows only through AddPlayerAtts; PlayerAttsList exposes a read-only view.
        /// </summary>
        private Google.ProtocolBuffers.Collections.PopsicleList<AttStruct> playerAtts_ = new Google.ProtocolBuffers.Collections.PopsicleList<AttStruct> ();

        private int memoizedSerializedSize = -1;

        public SCProCopyReset() {
            }

        public bool HasRetCode {
            get {return hasRetCode;}
        }

        /// <summary>
        /// A get-only alias of RetCode; it cannot be used to set the value.
        /// </summary>
        public int result { get { return RetCode; } }
        public int RetCode {
            get {return retCode_;}
            set {SetRetCode(value);}
        }

        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        public bool HasCopyID {
            get {return hasCopyID;}
        }

        /// <summary>
        /// A get-only alias of CopyID.
        /// </summary>
        public int copyType { get { return CopyID; } }
        public int CopyID {
            get {return copyID_;}
            set {SetCopyID(value);}
        }

        public void SetCopyID(int value) {
            hasCopyID = true;
            memoizedSerializedSize = -1;
            copyID_ = value;
        }

        public System.Collections.Generic.IList<AttStruct> PlayerAttsList {
            get {return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(playerAtts_);}
        }

        public int PlayerAttsCount {
            get {return playerAtts_.Count;}
        }

        public AttStruct GetPlayerAtts(int index) {
            return playerAtts_[index];
        }

        /// <summary>
        /// Clearing the cache makes the next SerializedSize count the new record.
        /// </summary>
        public void AddPlayerAtts(AttStruct value) {
            playerAtts_.Add(value);
            memoizedSerializedSize = -1;
        }

        public override int SerializedSize() {
                int size = memoizedSerializedSize;
                if (size != -1) {
                    return size;
                }

                size = 0;
                if (HasRetCode) {
                    // A RetCode of 3 that was set adds 1 tag byte plus 1 value byte; a code never
                    // set adds nothing.
                    size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
                    }
                if (HasCopyID) {
                    size += pb::CodedOutputStream.ComputeInt32Size(2, CopyID);
                    }
                foreach (AttStruct element in PlayerAttsList) {
                    int elementSize = element.SerializedSize();
                    // Three records of 4, 0 and 130 bytes add (1+1+4) + (1+1+0) + (1+2+130) = 140
                    // bytes.
                    size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) elementSize) + elementSize;
                }
                memoizedSerializedSize = size;
                return size;
        }

        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            }
            if (HasCopyID) {
                output.WriteInt32(2, CopyID);
            }
            // Records are written in list order, each as tag, length, then body.
            foreach (AttStruct element in PlayerAttsList) {
                output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
        }

        public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed _res)
        {
            // _res must be an SCProCopyReset or the cast throws; fields are set on res, not on
            // this instance.
            SCProCopyReset res = (SCProCopyReset) _res;
            while (true) {
                uint tag = input.ReadTag();
                // Tag 8 is field 1 and 16 is field 2, both varints; 26 is field 3,
                // length-delimited. Unknown tags are skipped.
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
                    case 16: {
                        res.CopyID = input.ReadInt32 ();
                        break;
                    }
                    case 26: {
                        AttStruct subBuilder = new AttStruct ();
                        input.ReadMessage (subBuilder);
                        // Each record is appended, so parsing into a non-empty res adds to the
                        // records already there.
                        res.AddPlayerAtts (subBuilder);
                        break;
                    }
                }
            }
        }

        public override bool IsInitialized() {
                // Only nested records can fail this check; the integer fields are never required.
                foreach (AttStruct element in PlayerAttsList) {
                    if (!element.IsInitialized()) {
                        return false;
                    }
                }
                return true;
         }
    }
    #endregion
}
