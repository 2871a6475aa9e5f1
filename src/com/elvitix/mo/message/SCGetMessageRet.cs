/*
 * Holds a server reply with a result code and a repeated list of MessageInfo records, in protobuf
 * wire format. MergeFrom reads field 1 into RetCode and appends each field-2 record through
 * AddMsgs. Writers use the same mutators and then call WriteTo, which sizes and caches the whole
 * packet before emitting it. Each mutator clears that cache. IsInitialized fails as soon as any
 * record is not initialized.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.calravel.botsrv.match.core.bot.message;

using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
    [Serializable]
    public class SCGetMessageRet : PacketDistributed {
        public SCGetMessageRet() { }

        public const int RETCODE_FIELD_NUMBER = 1;
        /// <summary>
        /// Tracks whether field 1 was set, because only then is it counted and written.
        /// </summary>
        private bool hasRetCode;
        private int retCode_ = 0;

        public const int MSGS_FIELD_NUMBER = 2;
        /// <summary>
        /// Records stay in insertion order for writing; duplicates are kept.
        /// </summary>
        private Google.ProtocolBuffers.Collections.PopsicleList<MessageInfo> msgs_ = new Google.ProtocolBuffers.Collections.PopsicleList<MessageInfo>();

        /// <summary>
        /// -1 means the size must be recomputed on the next call.
        /// </summary>
        private int memoizedSerializedSize = -1;

        #region hasRetCode, retCode
        public bool HasRetCode {
            get { return hasRetCode; }
        }
        /// <summary>
        /// Read-write alias of RetCode.
        /// </summary>
        public int Error { get { return RetCode; } set { RetCode = value; } }
        public int RetCode {
            get { return retCode_; }
            set { SetRetCode(value); }
        }

        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        /// <summary>
        /// Alias of MsgsList, giving the same read-only view.
        /// </summary>
        public IList<MessageInfo> info { get { return MsgsList; } }
        public IList<MessageInfo> MsgsList {
            // A read-only view; AddMsgs is the way to add records so that the size cache is
            // cleared.
            get { return Lists.AsReadOnly(msgs_); }
        }

        public int infoCount { get { return MsgsCount; } }
        public int MsgsCount {
            get { return msgs_.Count; }
        }
        /// <summary>
        /// The index must lie in 0 to MsgsCount - 1.
        /// </summary>
        public MessageInfo GetMsgs(int index) {
            return msgs_[index];
        }

        public void AddMsgs(MessageInfo value) {
            msgs_.Add(value);
            memoizedSerializedSize = -1;
        }
        #endregion

        #region added serialize
        /// <summary>
        /// Cached after the first call and returned as is until a setter resets it.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1)
                return size;

            size = 0;
            if (HasRetCode) {
                // A code of 0 that was set still costs 2 bytes (tag and a one-byte varint), while
                // an unset code costs none.
                size += CodedOutputStream.ComputeInt32Size(SCGetMessageRet.RETCODE_FIELD_NUMBER, RetCode);
            }
            foreach (MessageInfo element in MsgsList) {
                int blobSerializedSize = element.SerializedSize();
                // Each record adds tag, length varint and body: a 300-byte MessageInfo adds 1 + 2
                // + 300 = 303, and no records add 0.
                size += CodedOutputStream.ComputeTagSize(SCGetMessageRet.MSGS_FIELD_NUMBER)
                           + CodedOutputStream.ComputeRawVarint32Size((uint)blobSerializedSize)
                           + blobSerializedSize;
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(CodedOutputStream output) {
            // Primes the size cache; records are written in list order.
            int tmp = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(SCGetMessageRet.RETCODE_FIELD_NUMBER, RetCode);
            }
            foreach (MessageInfo element in MsgsList) {
                output.WriteTag(SCGetMessageRet.MSGS_FIELD_NUMBER, WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint)element.SerializedSize());
                element.WriteTo(output);
            }
        }
        #endregion

        #region MergeFrom
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed packet) {
            SCGetMessageRet builder = (SCGetMessageRet)packet;
            uint tag;
            while (true) {
                // 8 is field 1 as a varint, 18 is field 2 length-delimited, and 0 signals end of
                // input.
                tag = input.ReadTag();
                switch (tag) {
                    case 0:
                    return builder;
                    case 8: {
                        builder.RetCode = input.ReadInt32();
                        break;
                    }
                    case 18: {
                        MessageInfo subMessage = new MessageInfo();
                        input.ReadMessage(subMessage);
                        // Added after whatever the packet already held, so merging twice doubles
                        // the list.
                        builder.AddMsgs(subMessage);
                        break;
                    }
                    // Unrecognised tags are skipped whole, using the wire type in the tag.
                    default: { input.SkipField(tag); break; }
                }
            }
        }
        #endregion

        public override bool IsInitialized() {
            // The first record that is not initialized makes the whole packet fail.
            foreach (MessageInfo element in MsgsList) {
                if (!element.IsInitialized()) return false;
            }

            return true;
        }
    }
}
