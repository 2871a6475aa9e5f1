/*
 * Carries a required 32-bit RetCode as protocol buffer field 1 and converts it to and from wire
 * format. SetRetCode, also reached through the RetCode setter, marks the field present and resets
 * the cached size. SerializedSize recomputes only when that cache is -1, and WriteTo writes the
 * field only when it is present. MergeFrom fills a caller-supplied instance until the input ends,
 * and IsInitialized requires RetCode.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using proto = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
[Serializable]
public class SCResetMGrave : PacketDistributed {
    #region Fields

    public const int RetCodeFieldNumber = 1;
    #endregion

    bool hasRetCode;int retCode_ = 0;

    /// <summary>
    /// -1 marks the size as not yet computed; it is kept after a computation until a setter resets
    /// it.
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
                    // RetCode 0 is still written when set, costing 2 bytes: a tag byte and a
                    // one-byte varint.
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
            SCResetMGrave other = (SCResetMGrave)extensionRegistry;

            while (true) {
                uint kindString = input.ReadTag();
                
                // 0 from ReadTag marks the end of input. Other tags are matched exactly, so field
                // 1 arriving with another wire type goes to SkipField.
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
            // Presence alone decides; the stored value is not checked.
            if(!hasRetCode)return false;
            return true;
        }
    }

}
