/*
 * Carries a full-data response in the protocol buffer wire format. It holds an optional int32
 * return code, two repeated int32 lists (fields 2 and 3) and two optional byte blobs (fields 4 and
 * 5). The lists grow only through AddHSData and AddDSData, and the blobs change only through their
 * setters; all of these clear the cached size. Repeated values are encoded one tag per element,
 * and SerializedSize, WriteTo and MergeFrom all follow that layout.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using System;
using System.Collections;
using System.Collections.Generic;
using pb = global::Google.ProtocolBuffers;
namespace com.elvitix.mo.message
{
    /// <summary>
    /// 取全部数据返回消息
    /// </summary>
    [global::System.Serializable]
    public class SCGetDatas : PacketDistributed
    {
        #region Field numbers

        public const int RetCodeFieldNumber = 1;
        public const int HSDataFieldNumber = 2;
        public const int DSDataFieldNumber = 3;
        public const int ACHStateFieldNumber = 4;
        public const int MissionStateFieldNumber = 5;
        #endregion
        private bool hasRetCode;
        private int retCode_;
        /// <summary>
        /// Both lists start empty, keep insertion order and keep duplicate values. The read-only
        /// views below are the only outside access besides the Add and Get methods.
        /// </summary>
        private PopsicleList<int> hsData_ = new PopsicleList<int>();
        private PopsicleList<int> dsData_ = new PopsicleList<int>();
        private bool hasACHState;
        private pb::ByteString aCHState_ = pb::ByteString.Empty;
        private bool hasMissionState;
        private pb::ByteString missionState_ = pb::ByteString.Empty;
        /// <summary>
        /// The size is cached once computed and reset by later Add or Set calls.
        /// </summary>
        private int memoizedSerializedSize = -1;
        public SCGetDatas()
        {
        }
        /// <summary>
        /// 返回码
        /// </summary>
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
            memoizedSerializedSize = -1;
            retCode_ = value;
        }
        public IList<int> HSDataList
        {
            get { return Lists.AsReadOnly(hsData_); }
        }
        public int HSDataCount
        {
            get { return hsData_.Count; }
        }
        public int GetHSData(int index)
        {
            return hsData_[index];
        }
        public void AddHSData(int value)
        {
            hsData_.Add(value);
            memoizedSerializedSize = -1;
        }
        public IList<int> DSDataList
        {
            get { return Lists.AsReadOnly(dsData_); }
        }
        public int DSDataCount
        {
            get { return dsData_.Count; }
        }
        public int GetDSData(int index)
        {
            return dsData_[index];
        }
        public void AddDSData(int value)
        {
            dsData_.Add(value);
            memoizedSerializedSize = -1;
        }
        /// <summary>
        /// 成就状态数据
        /// </summary>
        public bool HasACHState
        {
            get { return hasACHState; }
        }
        public pb::ByteString ACHState
        {
            get { return aCHState_; }
            set { SetACHState(value); }
        }
        public void SetACHState(pb::ByteString value)
        {
            hasACHState = true;
            memoizedSerializedSize = -1;
            aCHState_ = value;
        }
        /// <summary>
        /// 任务状态数据
        /// </summary>
        public bool HasMissionState
        {
            get { return hasMissionState; }
        }
        public pb::ByteString MissionState
        {
            get { return missionState_; }
            set { SetMissionState(value); }
        }
        public void SetMissionState(pb::ByteString value)
        {
            hasMissionState = true;
            memoizedSerializedSize = -1;
            missionState_ = value;
        }
        public override int SerializedSize()
        {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            size = 0;
            if (HasRetCode)
            {
                size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            {
                // Example: HSData [5, 300] gives data bytes of 1 + 2 = 3. Adding one tag byte per
                // element below makes 5. A negative element takes 10 data bytes.
                int dataSize = 0;
                foreach (int element in HSDataList)
                {
                    dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
                }
                size += dataSize;
                // Fields 2 and 3 fit in a one-byte tag, so each element adds exactly one byte.
                // This matches the separate WriteInt32 per element in WriteTo.
                size += 1 * hsData_.Count;
            }
            {
                int dataSize = 0;
                foreach (int element in DSDataList)
                {
                    dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
                }
                size += dataSize;
                size += 1 * dsData_.Count;
            }
            // Each blob costs a tag, a length varint and its content. A 100-byte blob gives 102,
            // and a 200-byte blob gives 1 + 2 + 200 = 203.
            if (HasACHState)
            {
                size += pb::CodedOutputStream.ComputeBytesSize(4, ACHState);
            }
            if (HasMissionState)
            {
                size += pb::CodedOutputStream.ComputeBytesSize(5, MissionState);
            }
            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(pb::CodedOutputStream output)
        {
            int size = SerializedSize();
            if (HasRetCode)
            {
                output.WriteInt32(1, RetCode);
            }
            // An empty list writes nothing at all, matching the zero it adds to the size.
            if (hsData_.Count > 0)
            {
                foreach (int element in HSDataList)
                {
                    output.WriteInt32(2, element);
                }
            }
            if (dsData_.Count > 0)
            {
                foreach (int element in DSDataList)
                {
                    output.WriteInt32(3, element);
                }
            }
            if (HasACHState)
            {
                output.WriteBytes(4, ACHState);
            }
            if (HasMissionState)
            {
                output.WriteBytes(5, MissionState);
            }
        }
        public override global::PacketDistributed MergeFrom(pb::CodedInputStream input, global::PacketDistributed p)
        {
            com.elvitix.mo.message.SCGetDatas result = (com.elvitix.mo.message.SCGetDatas)p;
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
                    case 8:
                        {
                            result.RetCode = input.ReadInt32();
                            break;
                        }
                    // Each tag 16 or 24 carries one varint and appends it, so a list arrives as a
                    // run of tags and is rebuilt in the order read. Values already in the instance
                    // stay in front.
                    case 16:
                        {
                            result.AddHSData(input.ReadInt32());
                            break;
                        }
                    case 24:
                        {
                            result.AddDSData(input.ReadInt32());
                            break;
                        }
                    // 34 and 42 are length-delimited fields 4 and 5. ReadBytes returns the content
                    // without its prefix, and a second occurrence replaces the first.
                    case 34:
                        {
                            result.ACHState = input.ReadBytes();
                            break;
                        }
                    case 42:
                        {
                            result.MissionState = input.ReadBytes();
                            break;
                        }
                }
            }
        }
        /// <summary>
        /// No field is required, and the lists hold plain ints, so there is nothing nested to
        /// check.
        /// </summary>
        public override bool IsInitialized()
        {
            return true;
        }
    }

}
