/*
 * Holds a server reply to a friend operation: three optional int32 fields (result code, action
 * code, flag) and two embedded messages, a FriendInfo and an ArenaRoomInfo, in protobuf wire
 * format. MergeFrom decodes fields 1 to 5 into the setters. SerializedSize and WriteTo encode the
 * int fields only when their presence flag is set, but encode both embedded messages every time.
 * Each setter marks presence and clears the shared size cache. IsInitialized checks an embedded
 * message only when it is present.
 */
using System;

using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using com.calravel.botsrv.match.core.bot.message;

namespace com.elvitix.mo.message {
    [Serializable]
    public class SCOperateFriendRet: PacketDistributed {
        public SCOperateFriendRet() { }

        public const int RETCODE_FIELD_NUMBER = 1;
        /// <summary>
        /// Presence flags like this one decide whether fields 1 to 3 are counted and written; a
        /// value that was never set is left out, not sent as 0.
        /// </summary>
        private bool hasRetCode;
        private int retCode_ = 0;

        public const int ACTIONCODE_FIELD_NUMBER = 2;
        private bool hasActionCode;
        /// <summary>
        /// Holds field 2, encoded with tag 16.
        /// </summary>
        private int actionCode_ = 0;

        public const int FLAG_FIELD_NUMBER = 3;
        private bool hasFlag;
        /// <summary>
        /// Holds field 3, encoded with tag 24.
        /// </summary>
        private int flag_ = 0;

        public const int FRIENDINFO_FIELD_NUMBER = 4;
        private bool hasFriendInfo;
        /// <summary>
        /// Created at construction; encoded as field 4 even when HasFriendInfo is false.
        /// </summary>
        private FriendInfo friendInfo_ = new FriendInfo();

        public const int ROOMINFO_FIELD_NUMBER = 5;
        private bool hasRoomInfo;
        /// <summary>
        /// Created at construction; encoded as field 5 even when HasRoomInfo is false.
        /// </summary>
        private ArenaRoomInfo roomInfo_ = new ArenaRoomInfo();

        /// <summary>
        /// -1 means no cached size; every setter writes -1 here.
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

        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        public bool HasActionCode {
            get { return hasActionCode; }
        }
        /// <summary>
        /// Read-only alias of ActionCode.
        /// </summary>
        public int action { get { return ActionCode; } }
        public int ActionCode {
            get { return actionCode_; }
            set { SetActionCode(value); }
        }

        public void SetActionCode(int value) {
            hasActionCode = true;
            memoizedSerializedSize = -1;
            actionCode_ = value;
        }

        public bool HasFlag {
            get { return hasFlag; }
        }
        public int Flag {
            get { return flag_; }
            set { SetFlag(value); }
        }

        public void SetFlag(int value) {
            hasFlag = true;
            memoizedSerializedSize = -1;
            flag_ = value;
        }
        public bool HasFriendInfo {
            get { return hasFriendInfo; }
        }
        /// <summary>
        /// Read-only alias of FriendInfo.
        /// </summary>
        public FriendInfo friendInfo { get { return FriendInfo; } }
        public FriendInfo FriendInfo {
            get { return friendInfo_; }
            set { SetFriendInfo(value); }
        }

        public void SetFriendInfo(FriendInfo value) {
            hasFriendInfo = true;
            memoizedSerializedSize = -1;
            friendInfo_ = value;
        }

        public bool HasRoomInfo {
            get { return hasRoomInfo; }
        }
        public ArenaRoomInfo RoomInfo {
            get { return roomInfo_; }
            set { SetRoomInfo(value); }
        }

        public void SetRoomInfo(ArenaRoomInfo value) {
            hasRoomInfo = true;
            memoizedSerializedSize = -1;
            roomInfo_ = value;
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
                size += CodedOutputStream.ComputeInt32Size(SCOperateFriendRet.RETCODE_FIELD_NUMBER, RetCode);
            }
            if (HasActionCode) {
                // Like field 1, each set int field costs a tag byte plus its varint: action 2
                // costs 2 bytes, and flag -1 costs 11.
                size += CodedOutputStream.ComputeInt32Size(SCOperateFriendRet.ACTIONCODE_FIELD_NUMBER, ActionCode);
            }
            if (HasFlag) {
                size += CodedOutputStream.ComputeInt32Size(SCOperateFriendRet.FLAG_FIELD_NUMBER, Flag);
            }
            // Both embedded messages are counted with no presence check; a 30-byte FriendInfo adds
            // 1 + 1 + 30 = 32.
            size += CodedOutputStream.ComputeTagSize(SCOperateFriendRet.FRIENDINFO_FIELD_NUMBER) + CodedOutputStream.ComputeRawVarint32Size((uint)FriendInfo.SerializedSize()) + FriendInfo.SerializedSize();
            // An empty room message still adds 2 bytes, a tag and a zero length.
            size += CodedOutputStream.ComputeTagSize(SCOperateFriendRet.ROOMINFO_FIELD_NUMBER) + CodedOutputStream.ComputeRawVarint32Size((uint)RoomInfo.SerializedSize()) + RoomInfo.SerializedSize();
            // Edits made inside FriendInfo or RoomInfo after this point are not reflected until a
            // setter clears the cache.
            memoizedSerializedSize = size;

            return size;
        }

        public override void WriteTo(CodedOutputStream output) {
            // Primes the cache; fields are then written in ascending field order, matching
            // SerializedSize.
            int tmp = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(SCOperateFriendRet.RETCODE_FIELD_NUMBER, RetCode);
            }
            if (HasActionCode) {
                output.WriteInt32(SCOperateFriendRet.ACTIONCODE_FIELD_NUMBER, ActionCode);
            }
            if (HasFlag) {
                output.WriteInt32(SCOperateFriendRet.FLAG_FIELD_NUMBER, Flag);
            }
            // Written unconditionally, as SerializedSize counted it.
            output.WriteTag(SCOperateFriendRet.FRIENDINFO_FIELD_NUMBER, WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint)FriendInfo.SerializedSize());
            FriendInfo.WriteTo(output);
            output.WriteTag(SCOperateFriendRet.ROOMINFO_FIELD_NUMBER, WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint)RoomInfo.SerializedSize());
            RoomInfo.WriteTo(output);
        }
        #endregion

        #region MergeFrom
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed packet) {
            SCOperateFriendRet builder = (SCOperateFriendRet)packet;
            uint tag;
            while (true) {
                // Tags combine field number and wire type: 8, 16 and 24 are fields 1 to 3 as
                // varints, 34 and 42 are fields 4 and 5 length-delimited, and 0 ends input.
                tag = input.ReadTag();
                switch (tag) {
                    case 0:
                    return builder;
                    case 8: {
                        builder.RetCode = input.ReadInt32();
                        break;
                    }
                    case 16: {
                        builder.ActionCode = input.ReadInt32();
                        break;
                    }
                    case 24: {
                        builder.Flag = input.ReadInt32();
                        break;
                    }
                    case 34: {
                        FriendInfo subMessage = new FriendInfo();
                        input.ReadMessage(subMessage);
                        // Assigning through the property marks field 4 present, so IsInitialized
                        // will check it.
                        builder.FriendInfo = subMessage;
                        break;
                    }
                    case 42: {
                        ArenaRoomInfo subMessage = new ArenaRoomInfo();
                        input.ReadMessage(subMessage);
                        builder.RoomInfo = subMessage;
                        break;
                    }
                    // Tags not listed above are skipped and not kept.
                    default: { input.SkipField(tag); break; }
                }
            }
        }
        #endregion

        public override bool IsInitialized() {
            //  just for messages:
            if (HasFriendInfo) {
                // An embedded message is checked only when its presence flag is set.
                if (!FriendInfo.IsInitialized()) return false;
            }
            if (HasRoomInfo) {
                if (!RoomInfo.IsInitialized()) return false;
            }
            return true;
        }
    }
}
