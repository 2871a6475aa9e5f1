/*
 * Carries one gang command: an integer command id (field 1), a text payload (field 2) and an
 * integer uid (field 3). Presence flags decide what SerializedSize and WriteTo include. The
 * setters raise the flag and clear the cached size. MergeFrom reads tags until input ends and
 * assigns through the properties, so decoded values mark fields present the same way. type, cmd,
 * command and optorType are aliases of id; param, body and strValue are aliases of ParamJson; and
 * uniqueID is an alias of uid.
 */
namespace com.elvitix.mo.message
{
    using Google.ProtocolBuffers;
    using System;

    [Serializable]
    public class GangCMD : PacketDistributed
    {
        public const int kIdFieldNumber = 1;
        public const int kParamJsonFieldNumber = 2;
        public const int kUidFieldNumber = 3;
        private bool _hasId;
        private int _id;
        private bool _hasParamJson;
        private bool _hasUid;
        private int _uid;
        /// <summary>
        /// Starts empty, so ParamJson reads "" before it is set while hasParamJson stays false.
        /// </summary>
        private string _paramJson = string.Empty;
        /// <summary>
        /// -1 means the size has not been computed yet. It is cached after the first SerializedSize
        /// call and reset by the setters.
        /// </summary>
        private int _memoizedSerializedSize = -1;

        public override bool IsInitialized() => 
            true;

        public override int SerializedSize()
        {
            // The cached value is returned as-is; the setters of id, ParamJson and uid reset it.
            int memoizedSerializedSize = _memoizedSerializedSize;
            if (memoizedSerializedSize != -1)
            {
                return memoizedSerializedSize;
            }
            int num = 0;
            if (hasId)
            {
                num += CodedOutputStream.ComputeInt32Size(1, id);
            }
            if (hasParamJson)
            {
                // A payload of "{}" costs 1 tag byte + 1 length byte + 2 bytes = 4. A payload of
                // 128 or more UTF-8 bytes needs a two-byte length.
                num += CodedOutputStream.ComputeStringSize(2, this.ParamJson);
            }
            if (hasUid)
            {
                num += CodedOutputStream.ComputeInt32Size(3, uid);
            }
            _memoizedSerializedSize = num;
            return num;
        }

        public void SetId(int value)
        {
            _hasId = true;
            _memoizedSerializedSize = -1;
            _id = value;
        }

        public void SetParamJson(string value)
        {
            _paramJson = value;
            _hasParamJson = true;
            _memoizedSerializedSize = -1;
        }

        public void SetUid(int value)
        {
            _hasUid = true;
            _memoizedSerializedSize = -1;
            _uid = value;
        }

        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed _result)
        {
            GangCMD rcmd = (GangCMD) _result;
            while (true)
            {
                uint num = input.ReadTag();
                // 8, 0x12 and 0x18 are fields 1, 2 and 3, encoded as varint, length-delimited and
                // varint respectively. A tag of 0 means the input has ended.
                switch (num)
                {
                    case 0:
                        return rcmd;

                    case 8:
                        rcmd.id = input.ReadInt32();
                        break;

                    case 0x12:
                        rcmd.ParamJson = input.ReadString();
                        break;

                    case 0x18:
                        rcmd.uid = input.ReadInt32();
                        break;
                    // Any other tag is skipped and its content discarded.
                    default: { input.SkipField(num); break; }
                }
            }
        }

        public override void WriteTo(CodedOutputStream output)
        {
            int num = this.SerializedSize();
            // Written in field order 1, 2, 3, matching what SerializedSize counts.
            if (hasId)
            {
                output.WriteInt32(1, id);
            }
            if (hasParamJson)
            {
                output.WriteString(2, this.ParamJson);
            }
            if (hasUid)
            {
                output.WriteInt32(3, uid);
            }
        }

        public bool hasId
        {
            get => 
                _hasId;
        }

        /// <summary>
        /// All four aliases share id's value and flag, so setting cmd also makes hasId true.
        /// </summary>
        public int type { get { return id; } set { id = value; } }
        public int cmd { get { return id; } set { id = value; } }
        public int command { get { return id; } set { id = value; } }
        public int optorType { get { return id; } set { id = value; } }
        public int id
        {
            get => 
                _id;
            set
            {
                this.SetId(value);
            }
        }

        public bool hasParamJson
        {
            get => 
                _hasParamJson;
        }

        /// <summary>
        /// param, body and strValue are three names for the same payload string.
        /// </summary>
        public string param { get { return ParamJson; } set { ParamJson = value; } }
        public string body { get { return ParamJson; } set { ParamJson = value; } }
        public string strValue { get { return ParamJson; } set { ParamJson = value; } }
        public string ParamJson
        {
            get => 
                _paramJson;
            set
            {
                this.SetParamJson(value);
            }
        }

        public bool hasUid
        {
            get => 
                _hasUid;
        }

        public int uniqueID { get { return uid; } set { uid = value; } }
        public int uid
        {
            get => 
                _uid;
            set
            {
                this.SetUid(value);
            }
        }
    }
}
