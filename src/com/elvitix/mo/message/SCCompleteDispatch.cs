/*
 * Carries an optional 32-bit RetCode as field 1 and a repeated list of DispatchMissionInfo
 * messages as field 2, and converts them to and from protocol buffer wire format. Operate and
 * dataList are other names for RetCode and MissionInfoList. SetRetCode and AddMissionInfo both
 * clear the cached size that SerializedSize fills. WriteTo writes elements in list order, each
 * framed by a tag and a length. MergeFrom appends each field-2 entry it reads to a caller-supplied
 * instance, so a merge adds to any missions already held.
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
public class SCCompleteDispatch : PacketDistributed {
    #region Fields

    public const int RetCodeFieldNumber = 1;
    public const int MissionInfoFieldNumber = 2;
    #endregion

    bool hasRetCode;int retCode_ = 0;
    
    /// <summary>
    /// Missions are kept in insertion order. Outside code sees them only through the read-only
    /// MissionInfoList, so AddMissionInfo is the way to add one and keep the size cache correct.
    /// </summary>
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

    public IList<DispatchMissionInfo> dataList { get { return MissionInfoList; } }
    public IList<DispatchMissionInfo> MissionInfoList
    {
        get { return Lists.AsReadOnly(missionInfo_); }
    }
    public int MissionInfoCount {
            get { return missionInfo_.Count; }
    }
    public DispatchMissionInfo GetMissionInfo (int index) {
        return missionInfo_ [index];
    }
    public void AddMissionInfo (DispatchMissionInfo value) {
        missionInfo_.Add (value);
        // The cache is reset only here and in SetRetCode, so a change made inside an element
        // already in the list is not seen by a total computed earlier.
        memoizedSerializedSize = -1;
    }
    #endregion

    /// <summary>
    /// Cached after the first call. Additions to the list or changes to RetCode reset it.
    /// </summary>
    public override int SerializedSize() {
                int size = memoizedSerializedSize;
                if (size != -1) return size;

                size = 0;
                if (HasRetCode) {
                    size += proto::CodedOutputStream.ComputeInt32Size(1, RetCode);
                }

                foreach(DispatchMissionInfo element in MissionInfoList)
                {
                    int messageSize = element.SerializedSize();
                    // Each element costs its tag byte, a varint length and its body: a 10-byte
                    // element adds 1 + 1 + 10 = 12, and a 200-byte one adds 1 + 2 + 200 = 203.
                    size += proto::CodedOutputStream.ComputeTagSize(2) + proto::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize; 
                }
                memoizedSerializedSize = size;
                return size;
        }

        public override void WriteTo (proto::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            } 
            foreach (DispatchMissionInfo element in MissionInfoList) {
                output.WriteTag (2, proto::WireFormat.WireType.LengthDelimited);
                // The length prefix comes from the element's own SerializedSize, which has to
                // match what its WriteTo emits next.
                output.WriteRawVarint32 ((uint) element.SerializedSize());
                element.WriteTo (output);
            }
        }


        public override PacketDistributed MergeFrom(CodedInputStream input ,PacketDistributed extensionRegistry) {
            SCCompleteDispatch other = (SCCompleteDispatch)extensionRegistry;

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
                    // Tag 18 is field 2 with wire type 2 (length-delimited), that is (2 << 3) | 2.
                    case 18:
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
            foreach (DispatchMissionInfo element in MissionInfoList) {
                if (!element.IsInitialized()) return false;
            }
            return true;
        }
}

}
