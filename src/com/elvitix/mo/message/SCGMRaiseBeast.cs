/*
 * Carries one optional 32-bit integer, RetCode, as protocol buffer field 1 and converts it to and
 * from wire format. The RetCode setter calls SetRetCode, which marks presence and clears the
 * cached size. SerializedSize recomputes only after such a reset, and WriteTo writes the field
 * only when it is present. MergeFrom fills an instance supplied by the caller until the input
 * ends, and IsInitialized always returns true.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using proto = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
[Serializable]
public class SCGMRaiseBeast : PacketDistributed {
    #region Fields

    public const int RetCodeFieldNumber = 1;
    #endregion

    /// <summary>
    /// hasRetCode separates an explicit 0 from the default, so only a value that was set is
    /// written.
    /// </summary>
    bool hasRetCode;int retCode_ = 0;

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

    /// <summary>
    /// Cached on the first call. A change to RetCode resets it.
    /// </summary>
    public override int SerializedSize() {
                int size = memoizedSerializedSize;
                if (size != -1) return size;

                size = 0;
                if (HasRetCode) {
                    // RetCode 127 still fits a one-byte varint, giving 2 bytes; 128 needs two,
                    // giving 3.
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
            // Fields are written into the passed-in object, which must be an SCGMRaiseBeast or the
            // cast throws.
            SCGMRaiseBeast other = (SCGMRaiseBeast)extensionRegistry;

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
            return true;
        }
    }

}
