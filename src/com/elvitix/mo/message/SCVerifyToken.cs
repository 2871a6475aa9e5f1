/*
 * Defines the token verification reply with two optional int fields, a return code and a server
 * type, plus the lowercase aliases result and type, which read and write through the same setters.
 * Presence flags decide what is counted and written, and MergeFrom fills the passed object from
 * tags 8 and 16, skipping any other field until the end marker.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using UModule.Net;
using com.elvitix.mo.message;

namespace com.elvitix.mo.message
{
    [Serializable]
    public class SCVerifyToken : PacketDistributed
    {

        public const int RET_CODE_FIELD_NUMBER = 1;
        private bool hasRetCode;
        private int retCode_ = 0;
        public bool HasRetCode
        {
            get { return hasRetCode; }
        }
        /// <summary>
        /// The alias setter goes through RetCode, so assigning result also marks the field present
        /// and resets the cached size.
        /// </summary>
        public int result { get { return RetCode; } set { RetCode = value; } }
        public int RetCode
        {
            get { return retCode_; }
            set { SetRetCode(value); }
        }
        public void SetRetCode(int value)
        {
            hasRetCode = true;
            mSerializedSize = -1;
            retCode_ = value;
        }
        public const int SERVER_TYPE_FIELD_NUMBER = 2;
        private bool hasServerType;
        private int serverType_ = 0;
        public bool HasServerType
        {
            get { return hasServerType; }
        }
        /// <summary>
        /// Assigning type goes through ServerType, so it also marks the field present and resets
        /// the cached size.
        /// </summary>
        public int type { get { return ServerType; } set { ServerType = value; } }
        public int ServerType
        {
            get { return serverType_; }
            set { SetServerType(value); }
        }
        public void SetServerType(int value)
        {
            hasServerType = true;
            mSerializedSize = -1;
            serverType_ = value;
        }

        /// <summary>
        /// The size is cached after the first call. Later setter calls reset it.
        /// </summary>
        private int mSerializedSize = -1;
        public override int SerializedSize()
        {
            int size = mSerializedSize;
            if (size != -1)
                return size;

            size = 0;
            if (HasRetCode)
            {
                // A return code of 1 adds 2 bytes, while -1 adds 11, since negative int32 values
                // are written as ten-byte varints.
                size += CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            if (HasServerType)
            {
                size += CodedOutputStream.ComputeInt32Size(2, ServerType);
            }

            mSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output)
        {
            // Fills the cache before writing field 1 and then field 2, under the same flags as
            // SerializedSize.
            int size = SerializedSize();
            if (HasRetCode)
            {
                output.WriteInt32(1, RetCode);
            }
            if (HasServerType)
            {
                output.WriteInt32(2, ServerType);
            }
        }
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed extensionRegistry)
        {
            SCVerifyToken obj = (SCVerifyToken)extensionRegistry;
            while (true)
            {
                uint tag = input.ReadTag();
                switch (tag)
                {
                    case 0:
                        {
                            return obj;
                        }
                    default:
                        {
                            // Unrecognised fields are consumed by SkipField rather than stored.
                            input.SkipField(tag);
                            break;
                        }
                    case 8:
                        {
                            obj.RetCode = input.ReadInt32();
                            break;
                        }
                    // Tag 16 is field 2 encoded as a varint.
                    case 16:
                        {
                            obj.ServerType = input.ReadInt32();
                            break;
                        }
                }
            }
        }
        public override bool IsInitialized()
        {
            return true;
        }
    }
}
