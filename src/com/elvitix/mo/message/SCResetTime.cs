/*
 * Carries one optional 32-bit RetCode as protocol buffer field 1 and converts it to and from wire
 * format, with result as a read-only second name for it. SetRetCode marks the field present and
 * clears the size cache that SerializedSize fills. WriteTo writes the field only when it is
 * present. MergeFrom reads into a caller-supplied instance until the input ends.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using proto = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
    [Serializable]
    public class SCResetTime : PacketDistributed {
        #region Fields

        public const int RetCodeFieldNumber = 1;
        #endregion

        bool hasRetCode;int retCode_ = 0;

        int memoizedSerializedSize = -1;
    
    #region Members / Methods

    public bool HasRetCode
    {
        get { return hasRetCode;}
    }
        /// <summary>
        /// result has no setter, so assignment goes through RetCode or SetRetCode, which keeps the
        /// presence flag and cache in step.
        /// </summary>
        public int result { get { return RetCode; } }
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


    #endregion

    public override int SerializedSize() {
                int size = memoizedSerializedSize;
                if (size != -1) return size;

                size = 0;
                if (HasRetCode) {
                    // RetCode 1000 needs a two-byte varint, so the field costs 1 + 2 = 3 bytes.
                    size += proto::CodedOutputStream.ComputeInt32Size(1, RetCode);
                }
                memoizedSerializedSize = size;
                return size;
        }

        public override void WriteTo (proto::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            } 
        }


        public override PacketDistributed MergeFrom(CodedInputStream input ,PacketDistributed extensionRegistry) {
            SCResetTime other = (SCResetTime)extensionRegistry;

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
                    default: { input.SkipField(kindString); break; }
                }
            }
        }

        public override bool IsInitialized() {
            // Always true: there is no required field and no nested message.
            return true;
        }
    }

}
