/*
 * Holds a server reply that carries only a result code, field 1, in protobuf wire format.
 * MergeFrom reads the code, SerializedSize caches its encoded length, and WriteTo emits it only
 * when it was set.
 */
using System;

using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using com.calravel.botsrv.match.core.bot.message;

namespace com.elvitix.mo.message {
    [Serializable]
    public class SCSendMessageRet: PacketDistributed {
        public SCSendMessageRet() { }

        public const int RETCODE_FIELD_NUMBER = 1;
        /// <summary>
        /// When false, nothing is written, so the encoded packet is zero bytes long.
        /// </summary>
        private bool hasRetCode;
        private int retCode_ = 0;
        /// <summary>
        /// -1 means no cached size; SetRetCode restores -1.
        /// </summary>
        private int memoizedSerializedSize = -1;

        #region hasRetCode, retCode
        public bool HasRetCode {
            get { return hasRetCode; }
        }
        /// <summary>
        /// Read-only alias of RetCode.
        /// </summary>
        public int result { get { return RetCode; } }
        public int RetCode {
            get { return retCode_; }
            set { SetRetCode(value); }
        }

        public void SetRetCode(int value)
        {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        #endregion

        #region added serialize
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1)
                return size;

            size = 0;
            if (HasRetCode) {
                // The total is either 0 or a tag byte plus the code's varint: code 1 gives 2, and
                // a negative code gives 11.
                size += CodedOutputStream.ComputeInt32Size(SCSendMessageRet.RETCODE_FIELD_NUMBER, RetCode);
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(CodedOutputStream output) {
            int tmp = SerializedSize();
            // Writes exactly the bytes that SerializedSize counted.
            if (HasRetCode) {
                output.WriteInt32(SCSendMessageRet.RETCODE_FIELD_NUMBER, RetCode);
            }
        }
        #endregion

        #region MergeFrom
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed packet) {
            SCSendMessageRet builder = (SCSendMessageRet)packet;
            uint tag;
            while (true) {
                // Only tag 8, field 1 as a varint, is recognised; 0 ends input and anything else
                // is skipped.
                tag = input.ReadTag();
                switch (tag) {
                    case 0:
                    return builder;
                    case 8: {
                        builder.RetCode = input.ReadInt32();
                        break;
                    }
                    default: { input.SkipField(tag); break; }
                }
            }
        }
        #endregion

        /// <summary>
        /// No embedded messages exist, so there is nothing to check.
        /// </summary>
        public override bool IsInitialized() {
            return true;
        }
    }
}
