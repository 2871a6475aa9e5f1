/*
 * Holds a server reply with a result code and an integer state, both optional int32 fields, in
 * protobuf wire format. MergeFrom fills them from tags 8 and 16, SerializedSize caches the byte
 * count of whichever are set, and WriteTo emits the set fields in field order. isOpen reads the
 * state as a boolean.
 */
using System;

using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using com.calravel.botsrv.match.core.bot.message;

namespace com.elvitix.mo.message {
    [Serializable]
    public class SCStrangerSwitch: PacketDistributed {
        public SCStrangerSwitch() { }

        public const int RETCODE_FIELD_NUMBER = 1;
        private bool hasRetCode;
        /// <summary>
        /// Written as field 1 only when hasRetCode is true.
        /// </summary>
        private int retCode_ = 0;

        public const int STATE_FIELD_NUMBER = 2;
        private bool hasState;
        /// <summary>
        /// Written as field 2 only when hasState is true; it stays 0 if never set.
        /// </summary>
        private int state_ = 0;

        /// <summary>
        /// -1 means the size is not cached.
        /// </summary>
        private int memoizedSerializedSize = -1;

        #region hasRetCode, retCode
        public bool HasRetCode {
            get { return hasRetCode; }
        }
        /// <summary>
        /// Read-write alias of RetCode.
        /// </summary>
        public int result { get { return RetCode; } set { RetCode = value; } }
        public int RetCode {
            get { return retCode_; }
            set { SetRetCode(value); }
        }

        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        public bool HasState {
            get { return hasState; }
        }
        /// <summary>
        /// Any nonzero state counts as open, so State 2 gives true; an unset state reads as 0 and
        /// gives false, and only HasState can tell unset apart from an explicit 0.
        /// </summary>
        public bool isOpen { get { return State != 0; } }
        public int State {
            get { return state_; }
            set { SetState(value); }
        }

        public void SetState(int value) {
            hasState = true;
            memoizedSerializedSize = -1;
            state_ = value;
        }
        #endregion

        #region added serialize
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1)
                return size;

            size = 0;
            if (HasRetCode) {
                size += CodedOutputStream.ComputeInt32Size(SCStrangerSwitch.RETCODE_FIELD_NUMBER, RetCode);
            }
            if (HasState) {
                // A set state of 1 adds 2 bytes; with both fields set to small values the packet
                // is 4 bytes.
                size += CodedOutputStream.ComputeInt32Size(SCStrangerSwitch.STATE_FIELD_NUMBER, State);
            }
            memoizedSerializedSize = size;

            return size;
        }

        public override void WriteTo(CodedOutputStream output) {
            // Caches the size before writing; the order matches SerializedSize.
            int tmp = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(SCStrangerSwitch.RETCODE_FIELD_NUMBER, RetCode);
            }
            if (HasState) {
                output.WriteInt32(SCStrangerSwitch.STATE_FIELD_NUMBER, State);
            }
        }
        #endregion

        #region MergeFrom
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed packet) {
            SCStrangerSwitch builder = (SCStrangerSwitch)packet;
            uint tag;
            while (true) {
                // 8 is field 1 as a varint, 16 is field 2 as a varint, and 0 ends input.
                tag = input.ReadTag();
                switch (tag) {
                    case 0:
                    return builder;
                    case 8: {
                        builder.RetCode = input.ReadInt32();
                        break;
                    }
                    case 16: {
                        // A repeated field 2 replaces the earlier value.
                        builder.State = input.ReadInt32();
                        break;
                    }
                    default: { input.SkipField(tag); break; }
                }
            }
        }
        #endregion

        public override bool IsInitialized() {
            // Only plain integers are held, so there is nothing nested to check.
            return true;
        }
    }
}
