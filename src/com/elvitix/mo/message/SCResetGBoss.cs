/*
 * Carries a required 32-bit RetCode as protocol buffer field 1 and converts it to and from wire
 * format. The RetCode setter goes through SetRetCode, which marks presence and clears the cached
 * size. SerializedSize fills that cache, and WriteTo writes the field only once set. MergeFrom
 * reads into a caller-supplied instance until the input ends, and IsInitialized is false until
 * RetCode is present.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using proto = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
    [Serializable]
    public class SCResetGBoss : PacketDistributed {
        #region Fields

        public const int RetCodeFieldNumber = 1;
        #endregion

        bool hasRetCode;int retCode_ = 0;

        /// <summary>
        /// Holds the encoded length once computed, or -1; SetRetCode puts it back to -1.
        /// </summary>
        int memoizedSerializedSize = -1;
    
    #region Members / Methods

    public bool HasRetCode
    {
        get { return hasRetCode;}
    }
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
                    // A negative RetCode is sign-extended to ten varint bytes, so -1 encodes in 1
                    // + 10 = 11 bytes.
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
            SCResetGBoss other = (SCResetGBoss)extensionRegistry;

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
            // RetCode must be present for the instance to count as initialized, whatever its
            // value.
            if(!hasRetCode)return false;
            return true;
        }
    }

}
