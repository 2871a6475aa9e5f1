/*
 * Carries an optional 32-bit RetCode (field 1), a SaleInfo message (field 2) and an optional
 * 32-bit Flag (field 3), and converts them to and from protocol buffer wire format. retCode,
 * saleInfo and rewardState forward to RetCode, SaleInfo and Flag. Each setter marks its field
 * present and clears the cache that SerializedSize fills. WriteTo writes the fields in number
 * order, with SaleInfo included whether or not it was set. MergeFrom fills a caller-supplied
 * instance, and IsInitialized checks only SaleInfo, and only when it was assigned.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using proto = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
    [Serializable]
    public class SCResetSale : PacketDistributed {
        #region Fields

        public const int RetCodeFieldNumber = 1;
        public const int SaleInfoFieldNumber = 2;
        public const int FlagFieldNumber = 3;
        #endregion

        bool hasRetCode;int retCode_ = 0;

        /// <summary>
        /// saleInfo_ starts as a new SaleInfo, so the unconditional field-2 steps in SerializedSize
        /// and WriteTo always have an object to read.
        /// </summary>
        bool hasSaleInfo;SaleInfo saleInfo_ = new SaleInfo();

        /// <summary>
        /// hasFlag separates a Flag of 0 that was set from the default; only a set Flag is written.
        /// </summary>
        bool hasFlag;int flag_ = 0;

        int memoizedSerializedSize = -1;
    
    #region Members / Methods

    public bool HasRetCode
    {
        get { return hasRetCode;}
    }
        public int retCode { get { return RetCode; } set { RetCode = value; } }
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

    public bool HasSaleInfo
    {
        get { return hasSaleInfo;}
    }
        public SaleInfo saleInfo { get { return SaleInfo; } set { SaleInfo = value; } }
        public SaleInfo SaleInfo
        {
            get { return saleInfo_;}
            set { SetSaleInfo(value); }
        }
    public void SetSaleInfo(SaleInfo value) {
        hasSaleInfo = true;
        memoizedSerializedSize = -1;
        saleInfo_ = value;
    }

    public bool HasFlag
    {
        get { return hasFlag;}
    }
        /// <summary>
        /// rewardState reads and writes Flag, so setting it also marks Flag present and clears the
        /// size cache.
        /// </summary>
        public int rewardState { get { return Flag; } set { Flag = value; } }
        public int Flag
        {
            get { return flag_;}
            set { SetFlag(value); }
        }
    public void SetFlag(int value) {
        hasFlag = true;
        memoizedSerializedSize = -1;
        flag_ = value;
    }


    #endregion

    /// <summary>
    /// Cached after the first call. Changing any field resets the cached total.
    /// </summary>
    public override int SerializedSize() {
                int size = memoizedSerializedSize;
                if (size != -1) return size;

                size = 0;
                if (HasRetCode) {
                    size += proto::CodedOutputStream.ComputeInt32Size(1, RetCode);
                }
                int messageSizeSaleInfo = SaleInfo.SerializedSize();
                // A 12-byte SaleInfo adds 1 + 1 + 12 = 14; with RetCode 0 and Flag 1 also set, the
                // total is 2 + 14 + 2 = 18.
                size += proto::CodedOutputStream.ComputeTagSize(2) + proto::CodedOutputStream.ComputeRawVarint32Size((uint) messageSizeSaleInfo) + messageSizeSaleInfo;
                if (HasFlag) {
                    size += proto::CodedOutputStream.ComputeInt32Size(3, Flag);
                }
                memoizedSerializedSize = size;
                return size;
        }

        public override void WriteTo (proto::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            } 
            // Field 2 comes between fields 1 and 3 so the output follows field-number order,
            // matching the sum in SerializedSize.
            output.WriteTag (2, proto::WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32 ((uint)SaleInfo.SerializedSize());
            SaleInfo.WriteTo (output);
            if (HasFlag) {
                output.WriteInt32(3, Flag);
            } 
        }


        public override PacketDistributed MergeFrom(CodedInputStream input ,PacketDistributed extensionRegistry) {
            SCResetSale other = (SCResetSale)extensionRegistry;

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
                            SaleInfo subBuilder = new SaleInfo();
                            input.ReadMessage(subBuilder);
                            // Each field-2 entry replaces SaleInfo with a newly read object.
                            other.SaleInfo = subBuilder;
                            break;
                        }
                    // Tag 24 is field 3 as a varint: (3 << 3) | 0.
                    case 24:
                        {
                            other.Flag = input.ReadInt32();
                            break;
                        }
                    default: { input.SkipField(kindString); break; }
                }
            }
        }

        public override bool IsInitialized() {

            if(HasSaleInfo && !SaleInfo.IsInitialized())return false;

            return true;
        }
    }

}
