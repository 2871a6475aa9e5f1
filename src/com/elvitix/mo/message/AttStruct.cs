/*
 * Encodes and decodes a generic attribute record in the protocol buffer wire format. It holds an
 * int32 key in field 1 and a value given as an int32 (field 2), a string (field 3) or raw bytes
 * (field 4), each with its own presence flag. All alias properties route through SetX methods,
 * which raise the flag and clear the cached size. SerializedSize and WriteTo cover the present
 * fields in field-number order, and MergeFrom reads a stream into a given instance. IsInitialized
 * reports the record incomplete until field 1 is set.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using System;
using pb = global::Google.ProtocolBuffers;
namespace com.elvitix.mo.message
{
    /// <summary>
    /// 属性数据结构
    /// </summary>
    [global::System.Serializable]
    public class AttStruct : PacketDistributed
    {
        #region Field numbers

        public const int IdFieldNumber = 1;
        public const int IntValueFieldNumber = 2;
        public const int StrValueFieldNumber = 3;
        public const int BytesValueFieldNumber = 4;
        #endregion
        private bool hasId;
        private int id_;
        private bool hasIntValue;
        private int intValue_;
        private bool hasStrValue;
        private string strValue_ = string.Empty;
        private bool hasBytesValue;
        /// <summary>
        /// The bytes field starts as the library's empty ByteString rather than null, so the getter
        /// has a value to return before any set.
        /// </summary>
        private pb::ByteString bytesValue_ = pb::ByteString.Empty;
        /// <summary>
        /// The size cache is filled once computed, and a field set later resets it.
        /// </summary>
        private int memoizedSerializedSize = -1;
        public AttStruct()
        {
        }
        /// <summary>
        /// 唯一标志字段类型
        /// </summary>
        public bool HasId
        {
            get { return hasId; }
        }
        /// <summary>
        /// These six properties all read and write the single Id field. Writing through any of them
        /// overwrites the rest and marks field 1 present.
        /// </summary>
        public int type { get { return Id; } set { Id = value; } }
        public int att { get { return Id; } set { Id = value; } }
        public int attId { get { return Id; } set { Id = value; } }
        public int id { get { return Id; } set { Id = value; } }
        public int _mAttType { get { return Id; } set { Id = value; } }
        public int sessionId { get { return Id; } set { Id = value; } }
        public int Id
        {
            get { return id_; }
            set { SetId(value); }
        }
        public void SetId(int value)
        {
            hasId = true;
            memoizedSerializedSize = -1;
            id_ = value;
        }
        /// <summary>
        /// int值
        /// </summary>
        public bool HasIntValue
        {
            get { return hasIntValue; }
        }
        /// <summary>
        /// These eight names are one stored value, field 2, so setting point also changes what
        /// value, number and the others return.
        /// </summary>
        public int intValue { get { return IntValue; } set { IntValue = value; } }
        public int value { get { return IntValue; } set { IntValue = value; } }
        public int value1 { get { return IntValue; } set { IntValue = value; } }
        public int point { get { return IntValue; } set { IntValue = value; } }
        public int _mValue { get { return IntValue; } set { IntValue = value; } }
        public int uniqueId { get { return IntValue; } set { IntValue = value; } }
        public int headsValue { get { return IntValue; } set { IntValue = value; } }
        public int number { get { return IntValue; } set { IntValue = value; } }
        public int IntValue
        {
            get { return intValue_; }
            set { SetIntValue(value); }
        }
        public void SetIntValue(int value)
        {
            hasIntValue = true;
            memoizedSerializedSize = -1;
            intValue_ = value;
        }
        /// <summary>
        /// str值
        /// </summary>
        public bool HasStrValue
        {
            get { return hasStrValue; }
        }
        /// <summary>
        /// The three string properties share field 3, and the two ByteString properties further
        /// down share field 4.
        /// </summary>
        public string strValue { get { return StrValue; } set { StrValue = value; } }
        public string str { get { return StrValue; } set { StrValue = value; } }
        public string extra_datas { get { return StrValue; } set { StrValue = value; } }
        public string StrValue
        {
            get { return strValue_; }
            set { SetStrValue(value); }
        }
        public void SetStrValue(string value)
        {
            hasStrValue = true;
            memoizedSerializedSize = -1;
            strValue_ = value;
        }
        /// <summary>
        /// bytes值
        /// </summary>
        public bool HasBytesValue
        {
            get { return hasBytesValue; }
        }
        public pb::ByteString bytesValue { get { return BytesValue; } set { BytesValue = value; } }
        public pb::ByteString IntegerData { get { return BytesValue; } set { BytesValue = value; } }
        public pb::ByteString BytesValue
        {
            get { return bytesValue_; }
            set { SetBytesValue(value); }
        }
        public void SetBytesValue(pb::ByteString value)
        {
            hasBytesValue = true;
            memoizedSerializedSize = -1;
            bytesValue_ = value;
        }
        /// <summary>
        /// Example: with Id 7 and StrValue "hp" set, field 1 costs 2 bytes (tag and a one-byte
        /// varint) and field 3 costs 4 (tag, length, two bytes), 6 in total. BytesValue is counted
        /// like a string: tag, length prefix, then content.
        /// </summary>
        public override int SerializedSize()
        {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            size = 0;
            if (HasId)
            {
                size += pb::CodedOutputStream.ComputeInt32Size(1, Id);
            }
            if (HasIntValue)
            {
                size += pb::CodedOutputStream.ComputeInt32Size(2, IntValue);
            }
            if (HasStrValue)
            {
                size += pb::CodedOutputStream.ComputeStringSize(3, StrValue);
            }
            if (HasBytesValue)
            {
                size += pb::CodedOutputStream.ComputeBytesSize(4, BytesValue);
            }
            memoizedSerializedSize = size;
            return size;
        }
        /// <summary>
        /// The write order matches the counting order in SerializedSize, field 1 through field 4,
        /// each only when flagged.
        /// </summary>
        public override void WriteTo(pb::CodedOutputStream output)
        {
            int size = SerializedSize();
            if (HasId)
            {
                output.WriteInt32(1, Id);
            }
            if (HasIntValue)
            {
                output.WriteInt32(2, IntValue);
            }
            if (HasStrValue)
            {
                output.WriteString(3, StrValue);
            }
            if (HasBytesValue)
            {
                output.WriteBytes(4, BytesValue);
            }
        }
        /// <summary>
        /// Each case assigns through a property whose setter clears the size cache, so nothing
        /// needs resetting here. A repeated field overwrites the earlier value, and fields absent
        /// from the input are left as they were.
        /// </summary>
        public override global::PacketDistributed MergeFrom(pb::CodedInputStream input, global::PacketDistributed p)
        {
            com.elvitix.mo.message.AttStruct result = (com.elvitix.mo.message.AttStruct)p;
            while (true)
            {
                uint tag = input.ReadTag();
                switch (tag)
                {
                    case 0:
                        {
                            return result;
                        }
                    default:
                        {
                            input.SkipField(tag);
                            break;
                        }
                    // Tags 8 and 16 are varint fields 1 and 2, while 26 and 34 are
                    // length-delimited fields 3 and 4.
                    case 8:
                        {
                            result.Id = input.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            result.IntValue = input.ReadInt32();
                            break;
                        }
                    case 26:
                        {
                            result.StrValue = input.ReadString();
                            break;
                        }
                    case 34:
                        {
                            result.BytesValue = input.ReadBytes();
                            break;
                        }
                }
            }
        }
        /// <summary>
        /// Field 1 is the only requirement. A record holding a value but no Id reports false, and
        /// one holding only an Id reports true.
        /// </summary>
        public override bool IsInitialized()
        {
            if (!hasId) return false;
            return true;
        }
    }

}
