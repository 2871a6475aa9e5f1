/*
 * Defines the token reply: a return code, a server type, a token, and two string fields named
 * Address and Hostname, each optional with its own presence flag. Setters mark presence and clear
 * the cached size, SerializedSize sums only the present fields, and WriteTo emits them in field
 * order 1 to 5. MergeFrom fills the given object from wire tags and skips unknown ones until the
 * end marker.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using UModule.Net;
using com.elvitix.mo.message;

namespace com.elvitix.mo.message
{
    [Serializable]
    public class SCGetToken : PacketDistributed
    {

        public const int RET_CODE_FIELD_NUMBER = 1;
        /// <summary>
        /// An unset RetCode reads as 0; HasRetCode is true only after a setter call or a decoded
        /// field 1.
        /// </summary>
        private bool hasRetCode;
        private int retCode_ = 0;
        public bool HasRetCode
        {
            get { return hasRetCode; }
        }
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
        public const int TOKEN_FIELD_NUMBER = 3;
        private bool hasToken;
        /// <summary>
        /// Strings default to empty rather than null; an empty Token with HasToken false is not
        /// written, while an empty Token set explicitly still costs 2 bytes, a tag and a zero
        /// length.
        /// </summary>
        private string token_ = string.Empty;
        public bool HasToken
        {
            get { return hasToken; }
        }
        public string Token
        {
            get { return token_; }
            set { SetToken(value); }
        }
        public void SetToken(string value)
        {
            hasToken = true;
            mSerializedSize = -1;
            token_ = value;
        }
        public const int ADDRESS_FIELD_NUMBER = 4;
        private bool hasAddress;
        private string address_ = string.Empty;
        public bool HasAddress
        {
            get { return hasAddress; }
        }
        public string Address
        {
            get { return address_; }
            set { SetAddress(value); }
        }
        public void SetAddress(string value)
        {
            hasAddress = true;
            mSerializedSize = -1;
            address_ = value;
        }
        public const int HOSTNAME_FIELD_NUMBER = 5;
        private bool hasHostname;
        private string hostname_ = string.Empty;
        public bool HasHostname
        {
            get { return hasHostname; }
        }
        public string Hostname
        {
            get { return hostname_; }
            set { SetHostname(value); }
        }
        public void SetHostname(string value)
        {
            hasHostname = true;
            mSerializedSize = -1;
            hostname_ = value;
        }

        /// <summary>
        /// The cached size is invalidated by the setters, so it stays in step with what WriteTo
        /// emits.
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
                // A return code of 0 set explicitly still adds 2 bytes, because the presence flag,
                // not the value, decides inclusion.
                size += CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            if (HasServerType)
            {
                size += CodedOutputStream.ComputeInt32Size(2, ServerType);
            }
            if (HasToken)
            {
                // String size follows UTF-8 bytes, so a token of 20 ASCII characters adds 1 + 1 +
                // 20 = 22 bytes.
                size += CodedOutputStream.ComputeStringSize(3, Token);
            }
            if (HasAddress)
            {
                size += CodedOutputStream.ComputeStringSize(4, Address);
            }
            if (HasHostname)
            {
                size += CodedOutputStream.ComputeStringSize(5, Hostname);
            }

            mSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output)
        {
            // Fills the cache first; the fields then follow in the order and under the flags
            // counted in SerializedSize.
            int size = SerializedSize();
            if (HasRetCode)
            {
                output.WriteInt32(1, RetCode);
            }
            if (HasServerType)
            {
                output.WriteInt32(2, ServerType);
            }
            if (HasToken)
            {
                output.WriteString(3, Token);
            }
            if (HasAddress)
            {
                output.WriteString(4, Address);
            }
            if (HasHostname)
            {
                output.WriteString(5, Hostname);
            }
        }
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed extensionRegistry)
        {
            // The target is the passed object itself, cast to SCGetToken; an argument of another
            // type throws at this cast.
            SCGetToken obj = (SCGetToken)extensionRegistry;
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
                            // Unrecognised fields are consumed by SkipField and ignored.
                            input.SkipField(tag);
                            break;
                        }
                    case 8:
                        {
                            obj.RetCode = input.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            obj.ServerType = input.ReadInt32();
                            break;
                        }
                    // Tags 26, 34 and 42 are fields 3, 4 and 5 with wire type 2, the
                    // length-delimited form that strings use.
                    case 26:
                        {
                            obj.Token = input.ReadString();
                            break;
                        }
                    case 34:
                        {
                            obj.Address = input.ReadString();
                            break;
                        }
                    case 42:
                        {
                            // Each string goes through its setter, so a field that appears twice
                            // keeps the last value read.
                            obj.Hostname = input.ReadString();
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
