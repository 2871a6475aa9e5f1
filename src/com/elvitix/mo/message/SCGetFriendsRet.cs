/*
 * Holds a server reply with a result code and a repeated list of FriendInfo entries, in protobuf
 * wire format. Incoming bytes go through MergeFrom, which sets the code and appends one FriendInfo
 * per field-2 record. Outgoing packets are built with SetRetCode and AddFriendInfo and then
 * written by WriteTo. Both mutators clear the cached size shared with SerializedSize.
 * IsInitialized succeeds only when each entry in the list is initialized.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.calravel.botsrv.match.core.bot.message;

using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
    [Serializable]
    public class SCGetFriendsRet : PacketDistributed {
        public SCGetFriendsRet() { }

        public const int RETCODE_FIELD_NUMBER = 1;
        /// <summary>
        /// True only after SetRetCode; field 1 is counted and written only then, so an unset code
        /// is absent from the output, not sent as 0.
        /// </summary>
        private bool hasRetCode;
        private int retCode_ = 0;

        public const int FRIENDINFO_FIELD_NUMBER = 2;
        /// <summary>
        /// Entries keep the order they were added in, which is the order they are written;
        /// duplicates are not removed.
        /// </summary>
        private PopsicleList<FriendInfo> friendInfo_ = new PopsicleList<FriendInfo>();
        /// <summary>
        /// -1 is the not-computed marker; mutators set it back to -1.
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

        public void SetRetCode(int value)
        {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        public IList<FriendInfo> listInfo { get { return FriendInfoList; } }
        public IList<FriendInfo> FriendInfoList {
            // Returns a read-only wrapper, so callers must use AddFriendInfo to add entries and
            // clear the size cache.
            get { return Lists.AsReadOnly(friendInfo_); }
        }

        public int listInfoCount { get { return FriendInfoCount; } }
        public int FriendInfoCount {
            get { return friendInfo_.Count; }
        }
        /// <summary>
        /// Index must be between 0 and FriendInfoCount - 1.
        /// </summary>
        public FriendInfo GetFriendInfo(int index) {
            return friendInfo_[index];
        }

        public void AddFriendInfo(FriendInfo value) {
            friendInfo_.Add(value);
            memoizedSerializedSize = -1;
        }
        #endregion

        #region added serialize
        /// <summary>
        /// Computed and then cached until a setter resets it.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1)
                return size;

            size = 0;
            if (HasRetCode) {
                // Costs one tag byte plus the varint of the code: 3 takes 2 bytes, 300 takes 3,
                // and any negative value takes 11, since int32 negatives are sign-extended to 10
                // varint bytes.
                size += CodedOutputStream.ComputeInt32Size(SCGetFriendsRet.RETCODE_FIELD_NUMBER, RetCode);
            }
            foreach (FriendInfo element in FriendInfoList) {
                int blobSerializedSize = element.SerializedSize();
                // Per entry: tag, length prefix, body; with a 20-byte FriendInfo this adds 1 + 1 +
                // 20 = 22, and an empty list adds nothing.
                size += CodedOutputStream.ComputeTagSize(SCGetFriendsRet.FRIENDINFO_FIELD_NUMBER)
                           + CodedOutputStream.ComputeRawVarint32Size((uint)blobSerializedSize)
                           + blobSerializedSize;
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(CodedOutputStream output) {
            // Computes and caches the total before any bytes are emitted.
            int tmp = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(SCGetFriendsRet.RETCODE_FIELD_NUMBER, RetCode);
            }
            foreach (FriendInfo element in FriendInfoList) {
                output.WriteTag(SCGetFriendsRet.FRIENDINFO_FIELD_NUMBER, WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint)element.SerializedSize());
                element.WriteTo(output);
            }
        }
        #endregion

        #region MergeFrom
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed packet) {
            SCGetFriendsRet builder = (SCGetFriendsRet)packet;
            uint tag;
            while (true) {
                // 8 is field 1 as a varint and 18 is field 2 length-delimited; 0 marks end of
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
                        FriendInfo subMessage = new FriendInfo();
                        input.ReadMessage(subMessage);
                        // Appended after any entries the packet already holds, so a merge adds to
                        // the list rather than replacing it.
                        builder.AddFriendInfo(subMessage);
                        break;
                    }
                    // Any other tag is read past and dropped.
                    default: { input.SkipField(tag); break; }
                }
            }
        }
        #endregion

        public override bool IsInitialized() {
            foreach (FriendInfo element in FriendInfoList) {
                if (!element.IsInitialized()) return false;
            }

            return true;
        }
    }
}
