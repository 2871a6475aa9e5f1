/*
 * Frames protocol messages: each frame is a marshalled PacketHeader with big-endian fields, a body
 * from PacketDistributed serialization, and a 4-byte trailer. Packet holds one message and its
 * header and hands the work to ProtobufFormatter. The formatter builds the header bytes and
 * appends the body. With encryption on, it writes a check made from the MD5 of header and body and
 * passed through Cipher. Decoding reverses this and checks the length and the trailer, marking a
 * rejected frame with ErrorID -2 and MessageID 0 so its body is not parsed. Split walks a buffer
 * of several frames using FrameLength.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Security.Cryptography;
using System.Net;

using com.elvitix.mo.message;

namespace UModule.Net
{
    public class Packet
    {
        public object Message;
        public PacketHeader Header;
        public byte[] MessageBytes;
        public byte[] Data;

        /// <summary>
        /// Created by the constructor; PacketEncode and PacketDecode do nothing while it is null.
        /// </summary>
        public ProtobufFormatter Formatter;

        // The handlers read the decoded message and the header under these names.
        public object msg { get { return Message; } }
        public object message { get { return Message; } }
        public object body { get { return Message; } }
        public object Body { get { return Message; } }
        public object data { get { return Message; } }
        public object p { get { return Message; } }
        public object mRoot { get { return Message; } }
        public PacketHeader header { get { return Header; } }
        public PacketHeader headInfo { get { return Header; } }
        /// <summary>
        /// Null when Message is not a PacketDistributed, for example before a successful decode.
        /// </summary>
        public PacketDistributed m_message { get { return Message as PacketDistributed; } }
        public byte[] mBuffer { get { return MessageBytes; } }
        public byte[] Auther { get { return Data; } }

        public Packet()
        {
            // Header is a struct field, so it can be set in place here without being created
            // first.
            Header.ErrorID = 0;
            Formatter = new ProtobufFormatter();
        }

        public void PacketEncode(Int32 messageID, object message, bool encrypt = true, Int32 sessionID = 0)
        {
            // Only a starting value: encode overwrites PacketLength with the body length, and puts
            // the current DateTime.Now.Ticks on the wire instead of this zero Timestamp.
            Header.PacketLength = 0;
            Header.MessageID = messageID;
            Header.Timestamp = 0;
            Header.ErrorID = 0;
            Header.SessionID = sessionID;
            Message = message;

            if (Formatter != null)
            {
                MessageBytes = Formatter.encode(this, encrypt);
            }
        }

        public void PacketDecode(Byte[] msg, bool decrypt = true)
        {
            if (Formatter != null)
            {
                Formatter.decode(this, msg, decrypt);
            }
        }

        /// <summary>
        /// Bytes of the whole frame whose header starts at offset: header, body and the 4-byte
        /// check; 0 while the header is not all there.
        /// </summary>
        public static int FrameLength(Byte[] bytes, int offset, int count)
        {
            // The header is 24 bytes (two ints, a long, two ints, laid out in sequence), so fewer
            // bytes than that cannot give a length.
            if (count < PacketHeader.Size)
            {
                return 0;
            }
            // The first header field is the body length in network order. For a 10-byte body this
            // gives 24 + 10 + 4 = 38.
            return PacketHeader.Size + IPAddress.NetworkToHostOrder(BitConverter.ToInt32(bytes, offset)) + 4;
        }

        /// <summary>
        /// Decodes each frame of a reply that holds several; a frame that does not fit is decoded
        /// as it is, which marks it broken (ErrorID -2), and ends the list.
        /// </summary>
        public static System.Collections.Generic.List<Packet> Split(Byte[] bytes)
        {
            System.Collections.Generic.List<Packet> packets = new System.Collections.Generic.List<Packet>();
            int offset = 0;
            while (offset < bytes.Length)
            {
                int length = FrameLength(bytes, offset, bytes.Length - offset);
                // A length of Size or less comes from a body length of -4 or below, or from the 0
                // returned for a short tail. In that case, or when the frame runs past the end,
                // the rest of the buffer is taken and decode rejects it.
                if (length <= PacketHeader.Size || length > bytes.Length - offset)
                {
                    length = bytes.Length - offset;
                }
                Byte[] frame = new Byte[length];
                Array.Copy(bytes, offset, frame, 0, length);
                Packet packet = new Packet();
                packet.PacketDecode(frame);
                packets.Add(packet);
                // A frame whose header carries -2 from the sender also stops the loop here.
                if (packet.Header.ErrorID == -2)
                {
                    break;
                }
                offset += length;
            }
            return packets;
        }

        public static void WriteToFile(Byte[] Protobuf)
        {
            // Creates or overwrites the file at a fixed path; ReadFromFile reads that same path
            // back in full.
            FileStream stream = new FileStream("d:\\test.txt", FileMode.Create, FileAccess.Write);
            stream.Write(Protobuf, 0, Protobuf.Length);
            stream.Close();
        }

        public static Byte[] ReadFromFile()
        {
            FileStream stream = new FileStream("d:\\test.txt", FileMode.Open, FileAccess.Read);
            Byte[] Protobuf = new byte[stream.Length];
            stream.Read(Protobuf, 0, Protobuf.Length);
            stream.Close();

            return Protobuf;
        }

    }

    public class ProtobufFormatter
    {
        public ProtobufFormatter()
        {

        }
        public Byte[] encode(Packet packet, bool encrypt)
        {
            Byte[] messageByte = _encode(packet);

            Int32 length = messageByte == null ? 0 : messageByte.Length;

            // After encode, PacketLength holds the body length only, whereas decode leaves header
            // plus body there.
            packet.Header.PacketLength = length;
            Byte[] headBytes = StructToBytes(new PacketHeader{
                PacketLength = IPAddress.HostToNetworkOrder(packet.Header.PacketLength),
                MessageID = IPAddress.HostToNetworkOrder(packet.Header.MessageID),
                Timestamp = IPAddress.HostToNetworkOrder(DateTime.Now.Ticks),
                ErrorID = IPAddress.HostToNetworkOrder(packet.Header.ErrorID),
                SessionID = IPAddress.HostToNetworkOrder(packet.Header.SessionID)});

            // The 4 trailer bytes are always reserved; without encryption they stay zero.
            Byte[] sendBytes = new Byte[headBytes.Length + length + 4];
            Array.Copy(headBytes, 0, sendBytes, 0, headBytes.Length);
            if (messageByte != null)
            {
                Array.Copy(messageByte, 0, sendBytes, headBytes.Length, length);
            }

            Byte[] code;
            if (encrypt)
            {
                code = new Byte[4];
                // The check covers the header bytes as sent, timestamp included, plus the body, so
                // decode must hash the raw received bytes the same way.
                code = GetEndMD5(sendBytes, headBytes.Length + length);

                // The check is then copied as it stands into the last 4 bytes, after the header
                // and body.
                Cipher.NativeEncrypt(code, code.Length, false);
                
                Array.Copy(code, 0, sendBytes, headBytes.Length + length, code.Length);
            }

            return sendBytes;
        }

        public void decode(Packet packet, Byte[] bytes, bool decrypt)
        {
            if (bytes == null || bytes.Length < PacketHeader.Size)
            {
                packet.Header.MessageID = 0;
                packet.Header.ErrorID = -2;
                return;
            }

            packet.Header = BytesToStruct(bytes);
            Int32 bodyLength = IPAddress.NetworkToHostOrder(packet.Header.PacketLength);
            // With decrypt on, 4 trailer bytes must follow the body. A 38-byte frame allows a body
            // of at most 38 - 24 - 4 = 10.
            if (bodyLength < 0 || bodyLength > bytes.Length - PacketHeader.Size - (decrypt ? 4 : 0))
            {
                // Here Header still holds the raw network-order fields, apart from the two set
                // below.
                packet.Header.MessageID = 0;
                packet.Header.ErrorID = -2;
                return;
            }
            // From here PacketLength is the offset where the trailer starts, header plus body.
            packet.Header.PacketLength = bodyLength + PacketHeader.Size;
            packet.Header.MessageID = IPAddress.NetworkToHostOrder(packet.Header.MessageID);
            packet.Header.Timestamp = IPAddress.NetworkToHostOrder(packet.Header.Timestamp);
            packet.Header.ErrorID = IPAddress.NetworkToHostOrder(packet.Header.ErrorID);
            packet.Header.SessionID = IPAddress.NetworkToHostOrder(packet.Header.SessionID);

            packet.Data = new Byte[packet.Header.PacketLength - PacketHeader.Size];
            Array.Copy(bytes, PacketHeader.Size, packet.Data, 0, packet.Data.Length);

            if (decrypt)
            {
                Byte[] code = new Byte[4];
                // The received trailer goes through Cipher.NativeDecrypt and is then compared byte
                // by byte with the check recomputed over the same header and body bytes.
                Array.Copy(bytes, packet.Header.PacketLength, code, 0, code.Length);

                Cipher.NativeDecrypt(code, code.Length, false);

                Byte[] endCode = new Byte[4];
                endCode = GetEndMD5(bytes, packet.Header.PacketLength);

                for (int i = 0; i < 4; ++i)
                {
                    if (code[i] != endCode[i])
                    {
                        packet.Header.MessageID = 0;
                        packet.Header.ErrorID = -2;
                        return;
                    }
                }
            }

            // Data is filled even for a frame rejected by the trailer check, but the message is
            // parsed only when ErrorID is 0.
            _decode(packet);
        }

        static public Byte[] GetEndMD5(Byte[] bytes, int count)
        {
            MD5CryptoServiceProvider md5csp = new MD5CryptoServiceProvider();
            Byte[] md5code = md5csp.ComputeHash(bytes, 0, count);
            md5csp.Clear();

            string str = string.Empty;
            // Only the last 2 hash bytes are used. Each is written as two uppercase hex digits, so
            // bytes 0x0A and 0xF3 give "0AF3" and then 4 bytes in the trailer.
            for (int i = md5code.Length - 2; i < md5code.Length; ++i)
            {
                str += md5code[i].ToString("X").PadLeft(2, '0');
            }

            Byte[] trailerBytes = System.Text.Encoding.Default.GetBytes(str);

            return trailerBytes;
        }

        public Byte[] _encode(Packet packet)
        {
            PacketDistributed message = packet.Message as PacketDistributed;

            return message == null ? null : message.ToByteArray();
        }

        public void _decode(Packet packet)
        {
            // A frame carrying a nonzero error code from the sender keeps its header, but Message
            // is left as it was.
            if (packet.Header.ErrorID == 0)
            {
                // The header's MessageID picks which PacketDistributed to create before its body
                // is parsed from Data.
                PacketDistributed msg = PacketDistributed.CreatePacket((MessageID)packet.Header.MessageID);
                msg.ParseFrom(packet.Data);
                packet.Message = msg;
            }
        }

        protected static Byte[] StructToBytes(PacketHeader bagHead)
        {
            // The header is marshalled through an unmanaged buffer of exactly Size bytes, which is
            // freed in finally even if marshalling throws.
            IntPtr P = Marshal.AllocHGlobal(PacketHeader.Size);

            try
            {
                Marshal.StructureToPtr(bagHead, P, false);

                Byte[] bytes = new Byte[PacketHeader.Size];

                Marshal.Copy(P, bytes, 0, PacketHeader.Size);

                return bytes;
            }
            finally
            {
                Marshal.FreeHGlobal(P);
            }
        }

        static public PacketHeader BytesToStruct(Byte[] bytes)
        {
            IntPtr P = Marshal.AllocHGlobal(PacketHeader.Size);
            try
            {
                // Reads only the first Size bytes, so the caller must pass at least that many;
                // decode checks this first.
                Marshal.Copy(bytes, 0, P, PacketHeader.Size);
                PacketHeader Node = (PacketHeader)Marshal.PtrToStructure(P, typeof(PacketHeader));
                return Node;
            }
            finally
            {
                Marshal.FreeHGlobal(P);
            }
        }

    }

    [StructLayout(LayoutKind.Sequential)]
    public struct PacketHeader
    {
        int packet_length;
        int message_id;
        long timestamp;
        int error_id;
        int session_id;

        /// <summary>
        /// Worked out once from the sequential layout and used as the header length on the wire.
        /// </summary>
        public static int Size = Marshal.SizeOf(typeof(PacketHeader));

        public int PacketLength { get { return packet_length; } set { packet_length = value; } }
        public int MessageID { get { return message_id; } set { message_id = value; } }
        public long Timestamp { get { return timestamp; } set { timestamp = value; } }
        public int ErrorID { get { return error_id; } set { error_id = value; } }
        public int SessionID { get { return session_id; } set { session_id = value; } }

        // NetworkManager and ErrorHandler read the result code, the id and the session flag under
        // these names.
        public int result { get { return error_id; } }
        public int packetId { get { return message_id; } }
        public int m_retCode { get { return error_id; } }
        public int m_flag { get { return session_id; } }
    }
}
