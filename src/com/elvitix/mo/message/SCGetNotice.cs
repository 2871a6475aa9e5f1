/*
 * Holds a server reply with a result code and one embedded NoticeInfo, in protobuf wire format.
 * MergeFrom decodes a stream into an existing instance. SerializedSize computes and caches the
 * byte count, and WriteTo emits the code, when set, and then the notice. Setters mark presence and
 * clear the cache. The notice is always encoded, whether or not HasNoticeInfo is set.
 */
using System;

using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using com.calravel.botsrv.match.core.bot.message;

namespace com.elvitix.mo.message {
    [Serializable]
    public class SCGetNotice: PacketDistributed {
        public SCGetNotice() { }

        public const int RETCODE_FIELD_NUMBER = 1;
        private bool hasRetCode;
        private int retCode_ = 0;

        public const int NOTICEINFO_FIELD_NUMBER = 2;
        private bool hasNoticeInfo;
        /// <summary>
        /// Created at construction, so NoticeInfo is not null unless null is assigned.
        /// </summary>
        private NoticeInfo noticeInfo_ = new NoticeInfo();

        /// <summary>
        /// -1 means no size is cached.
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

        public bool HasNoticeInfo {
            get { return hasNoticeInfo; }
        }
        /// <summary>
        /// Alias of NoticeInfo that routes writes through SetNoticeInfo.
        /// </summary>
        public NoticeInfo noticeInfo { get { return NoticeInfo; } set { NoticeInfo = value; } }
        public NoticeInfo NoticeInfo {
            get { return noticeInfo_; }
            set { SetNoticeInfo(value); }
        }

        public void SetNoticeInfo(NoticeInfo value) {
            hasNoticeInfo = true;
            memoizedSerializedSize = -1;
            noticeInfo_ = value;
        }
        #endregion

        #region added serialize
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1)
                return size;

            size = 0;
            if (HasRetCode) {
                size += CodedOutputStream.ComputeInt32Size(SCGetNotice.RETCODE_FIELD_NUMBER, RetCode);
            }
            // Adds tag, length varint and body for field 2 regardless of HasNoticeInfo; a 127-byte
            // notice costs 1 + 1 + 127 = 129, and 128 bytes would cost 1 + 2 + 128 = 131.
            size += CodedOutputStream.ComputeTagSize(SCGetNotice.NOTICEINFO_FIELD_NUMBER) + CodedOutputStream.ComputeRawVarint32Size((uint)NoticeInfo.SerializedSize()) + NoticeInfo.SerializedSize();
            // The cached total does not follow edits made inside NoticeInfo later; reassigning
            // through SetNoticeInfo clears it.
            memoizedSerializedSize = size;

            return size;
        }

        public override void WriteTo(CodedOutputStream output) {
            int tmp = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(SCGetNotice.RETCODE_FIELD_NUMBER, RetCode);
            }
            // Written without a presence check, so it always matches what SerializedSize counted.
            output.WriteTag(SCGetNotice.NOTICEINFO_FIELD_NUMBER, WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint)NoticeInfo.SerializedSize());
            NoticeInfo.WriteTo(output);
        }
        #endregion

        #region MergeFrom
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed packet) {
            SCGetNotice builder = (SCGetNotice)packet;
            uint tag;
            while (true) {
                // 8 means field 1 as a varint, 18 means field 2 length-delimited, and 0 means the
                // input is exhausted.
                tag = input.ReadTag();
                switch (tag) {
                    case 0:
                    return builder;
                    case 8: {
                        builder.RetCode = input.ReadInt32();
                        break;
                    }
                    case 18: {
                        NoticeInfo subMessage = new NoticeInfo();
                        input.ReadMessage(subMessage);
                        // If the notice appears twice, the second replaces the first.
                        builder.NoticeInfo = subMessage;
                        break;
                    }
                    default: { input.SkipField(tag); break; }
                }
            }
        }
        #endregion

        public override bool IsInitialized() {
            //  just for messages:
            if (HasNoticeInfo) {
                // An unset notice is skipped by this check.
                if (!NoticeInfo.IsInitialized()) return false;
            }
            return true;
        }
    }
}
