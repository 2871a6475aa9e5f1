/*
 * Carries the reply to a gang command: a result code, the command id, a text payload, a uid and a
 * repeated list of AttStruct messages (fields 1 to 5). The scalar fields follow the presence-flag
 * pattern, where setters raise the flag and clear the cached size. List items are added only
 * through AddAtts, which also clears that cache, because Atts hands out a read-only view.
 * SerializedSize and WriteTo walk the same fields in the same order, and each AttStruct is framed
 * as a length-delimited nested message. IsInitialized depends on the AttStruct items.
 */
namespace com.elvitix.mo.message
{
    using Google.ProtocolBuffers;
    using Google.ProtocolBuffers.Collections;
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class GangCMDResult : PacketDistributed
    {
        public const int kResultFieldNumber = 1;
        public const int kIdFieldNumber = 2;
        public const int kParamJsonFieldNumber = 3;
        public const int kUidFieldNumber = 4;
        public const int kAttsFieldNumber = 5;
        private bool _hasResult;
        private int _result;
        private bool _hasId;
        private int _id;
        private bool _hasParamJson;
        private bool _hasUid;
        private int _uid;
        private string _paramJson = string.Empty;
        /// <summary>
        /// Backing list for field 5. Items keep the order in which they were added or decoded.
        /// </summary>
        private PopsicleList<AttStruct> _atts = new PopsicleList<AttStruct>();
        private int _memoizedSerializedSize = -1;

        /// <summary>
        /// Returns false at the first AttStruct that reports itself not initialized. With an empty
        /// list it returns true.
        /// </summary>
        public override bool IsInitialized()
        {
            using (IEnumerator<AttStruct> enumerator = this.Atts.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    if (!enumerator.Current.IsInitialized())
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public override int SerializedSize()
        {
            // The cached size includes the list. Adding to Atts resets it.
            int memoizedSerializedSize = _memoizedSerializedSize;
            if (memoizedSerializedSize != -1)
            {
                return memoizedSerializedSize;
            }
            int num = 0;
            if (hasResult)
            {
                // Plain assignment gives the same total as += here because num is still 0 at this
                // point.
                num = CodedOutputStream.ComputeInt32Size(1, this.result) + 0;
            }
            if (hasId)
            {
                num += CodedOutputStream.ComputeInt32Size(2, id);
            }
            if (hasParamJson)
            {
                num += CodedOutputStream.ComputeStringSize(3, this.ParamJson);
            }
            if (hasUid)
            {
                num += CodedOutputStream.ComputeInt32Size(4, uid);
            }
            foreach (AttStruct struct2 in this.Atts)
            {
                int serializedSize = struct2.SerializedSize();
                // Each item costs its tag (1 byte for field 5), a varint of its length and its
                // bytes. A 10-byte item adds 12, and a 200-byte item adds 1 + 2 + 200 = 203.
                num += (CodedOutputStream.ComputeTagSize(5) + CodedOutputStream.ComputeRawVarint32Size((uint) serializedSize)) + serializedSize;
            }
            _memoizedSerializedSize = num;
            return num;
        }

        public void SetId(int value)
        {
            _id = value;
            _hasId = true;
            _memoizedSerializedSize = -1;
        }

        public void SetParamJson(string value)
        {
            _paramJson = value;
            _hasParamJson = true;
            _memoizedSerializedSize = -1;
        }

        public void SetResult(int value)
        {
            _hasResult = true;
            _memoizedSerializedSize = -1;
            _result = value;
        }

        public void SetUid(int value)
        {
            _hasUid = true;
            _memoizedSerializedSize = -1;
            _uid = value;
        }

        /// <summary>
        /// index must be from 0 to AttsCount - 1.
        /// </summary>
        public AttStruct GetAtts(int index)
        {
            return _atts[index];
        }

        /// <summary>
        /// The only way shown to grow the list. It clears the cached size so the next
        /// SerializedSize counts the new item.
        /// </summary>
        public void AddAtts(AttStruct value)
        {
            _atts.Add(value);
            _memoizedSerializedSize = -1;
        }

        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed _result)
        {
            GangCMDResult result = (GangCMDResult) _result;
            while (true)
            {
                uint num = input.ReadTag();
                // 0x1a is field 3 as a string, 0x20 is field 4 as a varint, and 0x2a is field 5 as
                // a nested message.
                switch (num)
                {
                    case 0:
                        return result;

                    case 8:
                        result.result = input.ReadInt32();
                        break;

                    case 0x10:
                        result.id = input.ReadInt32();
                        break;

                    case 0x1a:
                        result.ParamJson = input.ReadString();
                        break;

                    case 0x20:
                        result.uid = input.ReadInt32();
                        break;

                    case 0x2a:
                        // Each field-5 occurrence yields a new AttStruct appended to the list, so
                        // repeated entries accumulate instead of replacing each other. ReadMessage
                        // reads the length prefix and fills the new instance from that many bytes.
                        AttStruct message = new AttStruct();
                        input.ReadMessage(message);
                        result.AddAtts(message);
                        break;
                    default: { input.SkipField(num); break; }
                }
            }
        }

        public override void WriteTo(CodedOutputStream output)
        {
            int num = this.SerializedSize();
            if (hasResult)
            {
                output.WriteInt32(1, this.result);
            }
            if (hasId)
            {
                output.WriteInt32(2, id);
            }
            if (hasParamJson)
            {
                output.WriteString(3, this.ParamJson);
            }
            if (hasUid)
            {
                output.WriteInt32(4, uid);
            }
            foreach (AttStruct struct2 in this.Atts)
            {
                // The length written here must equal the bytes AttStruct.WriteTo produces, since a
                // reader uses it to know where the item ends.
                output.WriteTag(5, WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) struct2.SerializedSize());
                struct2.WriteTo(output);
            }
        }

        /// <summary>
        /// att is a second name for the same read-only view. Changes must go through AddAtts.
        /// </summary>
        public IList<AttStruct> att { get { return Atts; } }
        public IList<AttStruct> Atts
        {
            get => 
                Google.ProtocolBuffers.Collections.Lists.AsReadOnly<AttStruct>(_atts);
        }

        /// <summary>
        /// count aliases AttsCount, the number of items in field 5.
        /// </summary>
        public int count { get { return AttsCount; } }
        public int AttsCount
        {
            get => 
                _atts.Count;
        }

        /// <summary>
        /// cmd aliases id, field 2.
        /// </summary>
        public int cmd { get { return id; } set { id = value; } }
        public int id
        {
            get => 
                _id;
            set
            {
                this.SetId(value);
            }
        }

        public bool hasId
        {
            get => 
                _hasId;
        }

        public bool hasParamJson
        {
            get => 
                _hasParamJson;
        }

        /// <summary>
        /// data aliases ParamJson, field 3.
        /// </summary>
        public string data { get { return ParamJson; } set { ParamJson = value; } }
        public string ParamJson
        {
            get => 
                _paramJson;
            set
            {
                this.SetParamJson(value);
            }
        }

        public bool hasResult
        {
            get => 
                _hasResult;
        }

        /// <summary>
        /// ret aliases result, field 1.
        /// </summary>
        public int ret { get { return result; } set { result = value; } }
        public int result
        {
            get => 
                _result;
            set
            {
                this.SetResult(value);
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
