/*
 * Holds three optional string fields of a room message (address, host name and room ID) and
 * converts them to and from the protocol buffer wire format. Every setter, including the ip, host
 * and roomID aliases, raises a presence flag and clears the cached size. SerializedSize sums only
 * the flagged fields, and WriteTo emits the same fields in field-number order. MergeFrom reads
 * tags from a stream into a given instance until the stream ends.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using System;
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
    /// <summary>
    /// 房间内信息
    /// </summary>
    [global::System.Serializable]
    public class ArenaRoomInfo : PacketDistributed
    {
        #region Field numbers

        public const int AddressFieldNumber = 1;
        public const int HostnameFieldNumber = 2;
        public const int RoomIDFieldNumber = 3;
        #endregion

        /// <summary>
        /// A presence flag stays false until the matching setter runs. An unset field is never
        /// written, but a field explicitly set to an empty string is written as a tag plus a zero
        /// length, 2 bytes.
        /// </summary>
        private bool hasAddress;
        private string address_ = string.Empty;
        private bool hasHostname;
        private string hostname_ = string.Empty;
        private bool hasRoomID;
        private string roomID_ = string.Empty;
        /// <summary>
        /// This holds the size computed by SerializedSize until a setter resets it to -1.
        /// </summary>
        private int memoizedSerializedSize = -1;

        public ArenaRoomInfo() { }

        /// <summary>
        /// 连接地址
        /// </summary>
        public bool have_ip { get { return HasAddress; } }
        public bool HasAddress
        {
            get { return hasAddress; }
        }
        public string ip { get { return Address; } set { Address = value; } }
        public string Address
        {
            get { return address_; }
            set { SetAddress(value); }
        }
        public void SetAddress(string value)
        {
            hasAddress = true;
            memoizedSerializedSize = -1;
            address_ = value;
        }
        /// <summary>
        /// 房主名
        /// </summary>
        public bool have_host { get { return HasHostname; } }
        public bool HasHostname
        {
            get { return hasHostname; }
        }
        public string host { get { return Hostname; } set { Hostname = value; } }
        public string Hostname
        {
            get { return hostname_; }
            set { SetHostname(value); }
        }
        public void SetHostname(string value)
        {
            hasHostname = true;
            memoizedSerializedSize = -1;
            hostname_ = value;
        }
        /// <summary>
        /// 房间的唯一ID
        /// </summary>
        public bool HasRoomID
        {
            get { return hasRoomID; }
        }
        public string roomID { get { return RoomID; } set { RoomID = value; } }
        public string RoomID
        {
            get { return roomID_; }
            set { SetRoomID(value); }
        }
        public void SetRoomID(string value)
        {
            hasRoomID = true;
            memoizedSerializedSize = -1;
            roomID_ = value;
        }
        /// <summary>
        /// The cache holds -1 until computed, and any setter puts it back to -1, so the sum below
        /// reruns only after a change. Example: with only Address "abc" set, ComputeStringSize(1,
        /// "abc") gives one tag byte, one length byte and three UTF-8 bytes, 5 in all.
        /// </summary>
        public override int SerializedSize()
        {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            size = 0;
            if (HasAddress)
            {
                size += pb::CodedOutputStream.ComputeStringSize(1, Address);
            }
            if (HasHostname)
            {
                size += pb::CodedOutputStream.ComputeStringSize(2, Hostname);
            }
            if (HasRoomID)
            {
                size += pb::CodedOutputStream.ComputeStringSize(3, RoomID);
            }
            memoizedSerializedSize = size;
            return size;
        }
        /// <summary>
        /// Fields go out in the same order and under the same presence checks that SerializedSize
        /// counts, so the size it reports matches the bytes written here.
        /// </summary>
        public override void WriteTo(pb::CodedOutputStream output)
        {
            int size = SerializedSize();
            if (HasAddress)
            {
                output.WriteString(1, Address);
            }
            if (HasHostname)
            {
                output.WriteString(2, Hostname);
            }
            if (HasRoomID)
            {
                output.WriteString(3, RoomID);
            }
        }
        /// <summary>
        /// Decodes into the passed instance, which must be an ArenaRoomInfo or the cast throws
        /// InvalidCastException. A field that appears twice keeps its last value, and a field
        /// absent from the input keeps whatever it held before.
        /// </summary>
        public override global::PacketDistributed MergeFrom(pb::CodedInputStream input, global::PacketDistributed p)
        {
            global::com.elvitix.mo.message.ArenaRoomInfo result = (global::com.elvitix.mo.message.ArenaRoomInfo)p;
            while (true)
            {
                uint tag = input.ReadTag();
                switch (tag)
                {
                    // ReadTag yields 0 once the input is exhausted, which ends the loop.
                    case 0:
                        {
                            return result;
                        }
                    default:
                        {
                            // Unknown tags are skipped rather than rejected, so input carrying
                            // extra fields still decodes.
                            input.SkipField(tag);
                            break;
                        }
                    // A tag is the field number shifted left three bits, with the wire type in the
                    // low bits. So 10 is field 1 with wire type 2 (length-delimited), 18 is field
                    // 2 and 26 is field 3.
                    case 10:
                        {
                            result.Address = input.ReadString();
                            break;
                        }
                    case 18:
                        {
                            result.Hostname = input.ReadString();
                            break;
                        }
                    case 26:
                        {
                            result.RoomID = input.ReadString();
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
