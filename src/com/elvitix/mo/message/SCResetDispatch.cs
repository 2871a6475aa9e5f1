/*
 * Carries an optional 32-bit RetCode (field 1), a DispatchInfo message (field 2) and a repeated
 * list of DispatchMissionInfo messages (field 3), and converts them to and from protocol buffer
 * wire format. Operate, isChange, timeout, dataList and count forward to RetCode, HasDispatchInfo,
 * DispatchInfo, MissionInfoList and MissionInfoCount. Every setter and AddMissionInfo clears the
 * size cache that SerializedSize fills. WriteTo emits fields 1, 2 and 3 in that order. MergeFrom
 * fills a caller-supplied instance, replacing DispatchInfo and appending missions as they are
 * read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using proto = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
    [Serializable]
    public class SCResetDispatch : PacketDistributed {
        #region Fields

        public const int RetCodeFieldNumber = 1;
        public const int DispatchInfoFieldNumber = 2;
        public const int MissionInfoFieldNumber = 3;
        #endregion

        bool hasRetCode;int retCode_ = 0;

        /// <summary>
        /// dispatchInfo_ starts as a new DispatchInfo, so DispatchInfo is never null before a set.
        /// Field 2 is sized and written from it even while HasDispatchInfo is false.
        /// </summary>
        bool hasDispatchInfo;DispatchInfo dispatchInfo_ = new DispatchInfo();

        PopsicleList<DispatchMissionInfo> missionInfo_ = new PopsicleList<DispatchMissionInfo>();

        int memoizedSerializedSize = -1;
    
    #region Members / Methods

    public bool HasRetCode
    {
        get { return hasRetCode;}
    }
        public int Operate { get { return RetCode; } set { RetCode = value; } }
        public int RetCode
        {
            get { return retCode_;}
            set { SetRetCode(value); }
        }
    public void SetRetCode(int value) {
        hasRetCode = true;
        memoizedSerializedSize = -1;
        retCode_ = value;
    }

    /// <summary>
    /// isChange reports only whether DispatchInfo was assigned, not whether its contents differ
    /// from anything.
    /// </summary>
    public bool isChange { get { return HasDispatchInfo; } }
    public bool HasDispatchInfo
    {
        get { return hasDispatchInfo;}
    }
        public DispatchInfo timeout { get { return DispatchInfo; } set { DispatchInfo = value; } }
        public DispatchInfo DispatchInfo
        {
            get { return dispatchInfo_;}
            set { SetDispatchInfo(value); }
        }
    public void SetDispatchInfo(DispatchInfo value) {
        hasDispatchInfo = true;
        memoizedSerializedSize = -1;
        dispatchInfo_ = value;
    }

    public IList<DispatchMissionInfo> dataList { get { return MissionInfoList; } }
    public IList<DispatchMissionInfo> MissionInfoList
    {
        get { return Lists.AsReadOnly(missionInfo_); }
    }
    public int count { get { return MissionInfoCount; } }
    public int MissionInfoCount {
            get { return missionInfo_.Count; }
    }
    public DispatchMissionInfo GetMissionInfo (int index) {
        return missionInfo_ [index];
    }
    public void AddMissionInfo (DispatchMissionInfo value) {
        missionInfo_.Add (value);
        // Clearing the cache here keeps the next SerializedSize from returning a total that lacks
        // the new mission.
        memoizedSerializedSize = -1;
    }
    #endregion

    /// <summary>
    /// The total is cached. Changes to RetCode, DispatchInfo or the mission list reset it.
    /// </summary>
    public override int SerializedSize() {
                int size = memoizedSerializedSize;
                if (size != -1) return size;

                size = 0;
                if (HasRetCode) {
                    size += proto::CodedOutputStream.ComputeInt32Size(1, RetCode);
                }
                int messageSizeDispatchInfo = DispatchInfo.SerializedSize();
                // Field 2 is counted every time as a tag byte, a varint length and the body: a
                // 30-byte DispatchInfo adds 1 + 1 + 30 = 32.
                size += proto::CodedOutputStream.ComputeTagSize(2) + proto::CodedOutputStream.ComputeRawVarint32Size((uint) messageSizeDispatchInfo) + messageSizeDispatchInfo;

                foreach(DispatchMissionInfo element in MissionInfoList)
                {
                    int messageSize = element.SerializedSize();
                    // Field 3 entries use tag 3; with two 5-byte missions this loop adds 2 × (1 +
                    // 1 + 5) = 14.
                    size += proto::CodedOutputStream.ComputeTagSize(3) + proto::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize; 
                }
                memoizedSerializedSize = size;
                return size;
        }

        public override void WriteTo (proto::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            } 
            output.WriteTag (2, proto::WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32 ((uint)DispatchInfo.SerializedSize());
            DispatchInfo.WriteTo (output);
            // Missions go out after DispatchInfo and in list order, the same order in which
            // SerializedSize summed them.
            foreach (DispatchMissionInfo element in MissionInfoList) {
                output.WriteTag (3, proto::WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32 ((uint) element.SerializedSize());
                element.WriteTo (output);
            }
        }


        public override PacketDistributed MergeFrom(CodedInputStream input ,PacketDistributed extensionRegistry) {
            SCResetDispatch other = (SCResetDispatch)extensionRegistry;

            while (true) {
                uint kindString = input.ReadTag();
                
                switch (kindString) {
                    case 0:
                        {
                            return other;
                        }
                    case 8:
                        {
                            other.RetCode = input.ReadInt32();
                            break;
                        }
                    case 18:
                        {
                            DispatchInfo subBuilder = new DispatchInfo();
                            input.ReadMessage(subBuilder);
                            other.DispatchInfo = subBuilder;
                            break;
                        }
                    // Tag 26 is field 3, length-delimited: (3 << 3) | 2. Each entry becomes a
                    // fresh DispatchMissionInfo appended to the list.
                    case 26:
                        {
                            DispatchMissionInfo subBuilder = new DispatchMissionInfo();
                            input.ReadMessage(subBuilder);
                            other.AddMissionInfo(subBuilder);
                            break;
                        }
                    default: { input.SkipField(kindString); break; }
                }
            }
        }

        public override bool IsInitialized() {

            // RetCode is not required here; only nested messages are checked, DispatchInfo when it
            // was set and every mission.
            if(HasDispatchInfo && !DispatchInfo.IsInitialized())return false;

            foreach (DispatchMissionInfo element in MissionInfoList) {
                if (!element.IsInitialized()) return false;
            }
            return true;
        }
    }

}
