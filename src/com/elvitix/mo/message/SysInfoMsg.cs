/*
 * Defines one system info entry with four optional fields, an int id, an int32 value, an int64
 * value and a string value; SCGetSysInfo carries these entries in its list. The aliases infoType
 * and timeValue read the id and the int64 value. Setters mark presence and clear the cached size,
 * SerializedSize and WriteTo cover only the present fields in field order, and MergeFrom fills the
 * passed object until the end marker.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using UModule.Net;
using com.elvitix.mo.message;

namespace com.elvitix.mo.message
{
    [Serializable]
    public class SysInfoMsg : PacketDistributed
    {

        public const int ID_FIELD_NUMBER = 1;
        /// <summary>
        /// Presence flags decide what is written: an entry with only Id set to 3 serializes to 2
        /// bytes.
        /// </summary>
        private bool hasId;
        private int id_ = 0;
        public bool HasId
        {
            get { return hasId; }
        }
        public int infoType { get { return Id; } }
        public int Id
        {
            get { return id_; }
            set { SetId(value); }
        }
        public void SetId(int value)
        {
            hasId = true;
            mSerializedSize = -1;
            id_ = value;
        }
        public const int INT32VALUE_FIELD_NUMBER = 2;
        private bool hasInt32Value;
        private int int32Value_ = 0;
        public bool HasInt32Value
        {
            get { return hasInt32Value; }
        }
        public int Int32Value
        {
            get { return int32Value_; }
            set { SetInt32Value(value); }
        }
        public void SetInt32Value(int value)
        {
            hasInt32Value = true;
            mSerializedSize = -1;
            int32Value_ = value;
        }
        public const int INT64VALUE_FIELD_NUMBER = 3;
        private bool hasInt64Value;
        /// <summary>
        /// Defaults to 0 and, unlike the int32 fields, is sized with ComputeInt64Size and read with
        /// ReadInt64.
        /// </summary>
        private long int64Value_ = 0;
        public bool HasInt64Value
        {
            get { return hasInt64Value; }
        }
        /// <summary>
        /// A read-only alias with no setter, so assignments must use Int64Value or SetInt64Value.
        /// </summary>
        public long timeValue { get { return Int64Value; } }
        public long Int64Value
        {
            get { return int64Value_; }
            set { SetInt64Value(value); }
        }
        public void SetInt64Value(long value)
        {
            hasInt64Value = true;
            mSerializedSize = -1;
            int64Value_ = value;
        }
        public const int STRVALUE_FIELD_NUMBER = 4;
        private bool hasStrValue;
        private string strValue_ = string.Empty;
        public bool HasStrValue
        {
            get { return hasStrValue; }
        }
        public string StrValue
        {
            get { return strValue_; }
            set { SetStrValue(value); }
        }
        public void SetStrValue(string value)
        {
            hasStrValue = true;
            mSerializedSize = -1;
            strValue_ = value;
        }

        /// <summary>
        /// The size is computed once and cached, and the setters reset it.
        /// </summary>
        private int mSerializedSize = -1;
        public override int SerializedSize()
        {
            int size = mSerializedSize;
            if (size != -1)
                return size;

            size = 0;
            if (HasId)
            {
                size += CodedOutputStream.ComputeInt32Size(1, Id);
            }
            if (HasInt32Value)
            {
                size += CodedOutputStream.ComputeInt32Size(2, Int32Value);
            }
            if (HasInt64Value)
            {
                // An int64 field costs a tag byte plus its varint: 1000 takes 3 bytes, and a value
                // of 2^35 or more takes at least 7.
                size += CodedOutputStream.ComputeInt64Size(3, Int64Value);
            }
            if (HasStrValue)
            {
                // The value "hi" adds 1 + 1 + 2 = 4 bytes.
                size += CodedOutputStream.ComputeStringSize(4, StrValue);
            }

            mSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output)
        {
            // Fills the cache first; the fields then follow in order 1 to 4 under the flags
            // counted above.
            int size = SerializedSize();
            if (HasId)
            {
                output.WriteInt32(1, Id);
            }
            if (HasInt32Value)
            {
                output.WriteInt32(2, Int32Value);
            }
            if (HasInt64Value)
            {
                output.WriteInt64(3, Int64Value);
            }
            if (HasStrValue)
            {
                output.WriteString(4, StrValue);
            }
        }
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed extensionRegistry)
        {
            SysInfoMsg obj = (SysInfoMsg)extensionRegistry;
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
                            obj.Id = input.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            obj.Int32Value = input.ReadInt32();
                            break;
                        }
                    // Tag 24 is field 3 encoded as a varint and read as a 64-bit value.
                    case 24:
                        {
                            obj.Int64Value = input.ReadInt64();
                            break;
                        }
                    // Tag 34 is field 4 in the length-delimited form.
                    case 34:
                        {
                            obj.StrValue = input.ReadString();
                            break;
                        }
                }
            }
        }
        public override bool IsInitialized()
        {
            // None of the fields is required, so this always returns true.
            return true;
        }
    }
}
