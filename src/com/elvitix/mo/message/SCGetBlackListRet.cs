/*
 * Holds a server reply with a result code and a repeated list of FriendInfo entries, in protobuf
 * wire format. MergeFrom fills an instance tag by tag from a stream. To send, a writer sets
 * RetCode, calls AddBlackInfo once per entry, then calls WriteTo, which works out and caches the
 * total size before writing. Every mutator clears that shared size cache so the next
 * SerializedSize recomputes it. IsInitialized passes only when each list entry reports itself
 * initialized.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.calravel.botsrv.match.core.bot.message;

using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
    [Serializable]
    public class SCGetBlackListRet: PacketDistributed {
        public SCGetBlackListRet() { }

        public const int RETCODE_FIELD_NUMBER = 1;
        /// <summary>
        /// Only SetRetCode sets this flag, so an explicit 0 can be told apart from the default 0,
        /// and field 1 is counted and written only when the flag is true.
        /// </summary>
        private bool hasRetCode;
        private int retCode_ = 0;

        public const int BLACKINFO_FIELD_NUMBER = 2;
        /// <summary>
        /// Entries keep insertion order, which is also the order they are counted and written;
        /// duplicates are kept.
        /// </summary>
        private PopsicleList<FriendInfo> blackInfo_ = new PopsicleList<FriendInfo>();

        /// <summary>
        /// -1 means not yet computed; any other value is the byte count cached by SerializedSize.
        /// </summary>
        private int memoizedSerializedSize = -1;

        #region hasRetCode, retCode
        public bool HasRetCode {
            get { return hasRetCode; }
        }
        /// <summary>
        /// Read-only alias of RetCode.
        /// </summary>
        public int Error { get { return RetCode; } }
        public int RetCode {
            get { return retCode_; }
            set { SetRetCode(value); }
        }

        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        public IList<FriendInfo> blackListInfo { get { return BlackInfoList; } }
        public IList<FriendInfo> BlackInfoList {
            // Callers get a read-only view, so entries can only be added through AddBlackInfo,
            // which also clears the size cache.
            get { return Lists.AsReadOnly(blackInfo_); }
        }

        public int blackListInfoCount { get { return BlackInfoCount; } }
        public int BlackInfoCount {
            get { return blackInfo_.Count; }
        }
        /// <summary>
        /// Valid indexes run from 0 to BlackInfoCount - 1.
        /// </summary>
        public FriendInfo GetBlackInfo(int index) {
            return blackInfo_[index];
        }

        public void AddBlackInfo(FriendInfo value) {
            blackInfo_.Add(value);
            memoizedSerializedSize = -1;
        }
        #endregion

        #region added serialize
        /// <summary>
        /// The result is cached in memoizedSerializedSize and returned as is until a setter resets
        /// it.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1)
                return size;

            size = 0;
            if (HasRetCode) {
                // This is one tag byte plus a varint, so RetCode 5 costs 2 bytes, while a negative
                // code such as -1 is sign-extended to a 10-byte varint and costs 11.
                size += CodedOutputStream.ComputeInt32Size(SCGetBlackListRet.RETCODE_FIELD_NUMBER, RetCode);
            }
            foreach (FriendInfo element in BlackInfoList) {
                int blobSerializedSize = element.SerializedSize();
                // Each entry costs a tag byte, its length as a varint, then its body, so a
                // 130-byte entry adds 1 + 2 + 130 = 133.
                size += CodedOutputStream.ComputeTagSize(SCGetBlackListRet.BLACKINFO_FIELD_NUMBER)
                           + CodedOutputStream.ComputeRawVarint32Size((uint)blobSerializedSize)
                           + blobSerializedSize;
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(CodedOutputStream output) {
            // Fills the size cache before writing; fields go out in the same order SerializedSize
            // counts them.
            int tmp = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(SCGetBlackListRet.RETCODE_FIELD_NUMBER, RetCode);
            }
            foreach (FriendInfo element in BlackInfoList) {
                output.WriteTag(SCGetBlackListRet.BLACKINFO_FIELD_NUMBER, WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint)element.SerializedSize());
                element.WriteTo(output);
            }
        }
        #endregion

        #region MergeFrom
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed packet) {
            SCGetBlackListRet builder = (SCGetBlackListRet)packet;
            uint tag;
            while (true) {
                // A tag is the field number shifted left 3 bits, OR the wire type, so 8 is field 1
                // varint and 18 is field 2 length-delimited; ReadTag yields 0 once input ends.
                tag = input.ReadTag();
                switch (tag) {
                    case 0:
                        return builder;
                    case 8: {
                            builder.RetCode = input.ReadInt32();
                            break;
                        }
                    case 18: {
                            FriendInfo subMessage = new FriendInfo();
                            input.ReadMessage(subMessage);
                            // Decoded entries are appended, so merging into a packet that already
                            // has entries keeps those first.
                            builder.AddBlackInfo(subMessage);
                            break;
                        }
                    // Unknown fields are read past and not stored, so they are gone if the packet
                    // is written again.
                    default: { input.SkipField(tag); break; }
                }
            }
        }
        #endregion

        public override bool IsInitialized() {
            foreach (FriendInfo element in BlackInfoList) {
                if (!element.IsInitialized()) return false;
            }

            return true;
        }
    }
}
