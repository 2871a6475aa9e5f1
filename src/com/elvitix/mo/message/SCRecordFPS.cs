/*
 * Holds one optional 32-bit result code as protocol buffer field 1, with a flag that records
 * whether it was set. SetRetCode raises the flag and clears the cached size. SerializedSize and
 * WriteTo include the code only when the flag is set, and MergeFrom reads tag 8 into a given
 * instance while skipping other tags.
 */
namespace com.elvitix.mo.message {
  using pb = global::Google.ProtocolBuffers;
  using pbc = global::Google.ProtocolBuffers.Collections;
  using pbd = global::Google.ProtocolBuffers.Descriptors;
  using scg = global::System.Collections.Generic;
  #region Netline
    [global::System.Serializable]
    public class SCRecordFPS : PacketDistributed {
        public const int RetCodeFieldNumber = 1;

        private bool hasRetCode;
        private int retCode_ = 0;

        /// <summary>
        /// -1 means not computed; SetRetCode resets it so the next SerializedSize sees the new
        /// value.
        /// </summary>
        private int memoizedSerializedSize = -1;

        public SCRecordFPS() {
            }

        public bool HasRetCode {
            get {return hasRetCode;}
        }

        public int RetCode {
            get {return retCode_;}
            set {SetRetCode(value);}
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
                    // The size is 0 when no code was set, and 2 bytes for a set code from 0 to 127
                    // (for 7, 1 tag byte plus 1 value byte).
                    size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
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

        public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed _res)
        {
            SCRecordFPS res = (SCRecordFPS) _res;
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
                        // A repeated tag 8 overwrites the previous code.
                        res.RetCode = input.ReadInt32 ();
                        break;
                    }
                }
            }
        }

        public override bool IsInitialized() {
            // There are no nested messages to check, so this returns true.
            return true;
         }
    }
    #endregion
}
