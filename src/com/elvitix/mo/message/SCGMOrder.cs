/*
 * Carries an optional 32-bit RetCode as field 1 and an OrderForm message as field 2, and converts
 * both to and from protocol buffer wire format. Each setter marks its field present and clears the
 * size cache that SerializedSize fills. order_ starts as an empty OrderForm, and SerializedSize
 * and WriteTo include field 2 whether or not HasOrder is set. MergeFrom builds a new OrderForm for
 * each field-2 entry and assigns it to a caller-supplied instance. IsInitialized requires RetCode,
 * and a valid Order when one was set.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using proto = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
[Serializable]
public class SCGMOrder : PacketDistributed {
    #region Fields

    public const int RetCodeFieldNumber = 1;
    public const int OrderFieldNumber = 2;
    #endregion

    bool hasRetCode;int retCode_ = 0;
    
    /// <summary>
    /// Starting from a new OrderForm keeps Order non-null, which the unconditional size and write
    /// steps depend on.
    /// </summary>
    bool hasOrder;OrderForm order_ = new OrderForm();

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

    public bool HasOrder
    {
        get { return hasOrder;}
    }
    public OrderForm Order
    {
        get { return order_;}
        set { SetOrder(value); }
    }
    public void SetOrder(OrderForm value) {
        hasOrder = true;
        memoizedSerializedSize = -1;
        order_ = value;
    }


    #endregion

    public override int SerializedSize() {
                int size = memoizedSerializedSize;
                if (size != -1) return size;

                size = 0;
                if (HasRetCode) {
                    size += proto::CodedOutputStream.ComputeInt32Size(1, RetCode);
                }
                int messageSizeOrder = Order.SerializedSize();
                // If Order encodes to 0 bytes, field 2 still adds 1 tag byte plus 1 length byte, 2
                // in all.
                size += proto::CodedOutputStream.ComputeTagSize(2) + proto::CodedOutputStream.ComputeRawVarint32Size((uint) messageSizeOrder) + messageSizeOrder;
                memoizedSerializedSize = size;
                return size;
        }

        public override void WriteTo (proto::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            } 
            // Tag, length and body are written in that order, so the length is taken from
            // Order.SerializedSize before Order.WriteTo emits the body.
            output.WriteTag (2, proto::WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32 ((uint)Order.SerializedSize());
            Order.WriteTo (output);

        }


        public override PacketDistributed MergeFrom(CodedInputStream input ,PacketDistributed extensionRegistry) {
            SCGMOrder other = (SCGMOrder)extensionRegistry;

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
                            OrderForm subBuilder = new OrderForm();
                            input.ReadMessage(subBuilder);
                            // A later field-2 entry replaces the earlier OrderForm rather than
                            // merging into it.
                            other.Order = subBuilder;
                            break;
                        }
                    default: { input.SkipField(kindString); break; }
                }
            }
        }

        public override bool IsInitialized() {
            if(!hasRetCode)return false;

            if(HasOrder && !Order.IsInitialized())return false;

            return true;
        }
    }

}
