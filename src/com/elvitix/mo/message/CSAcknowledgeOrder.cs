/*
 * Carries one optional string, field 1, as a protocol buffer message. Setting it marks it present
 * and drops the cached size, SerializedSize computes and caches the encoded length, WriteTo emits
 * the field only when present, and MergeFrom reads it back into a given builder.
 */
using System;
using Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
    [Serializable()]
    public class CSAcknowledgeOrder : PacketDistributed {
        public void SetOrderId(string value) {
            hasOrderId = true;
            // Clearing the cache makes the next SerializedSize recount, since the new string may
            // have a different byte length.
            memoizedSerializedSize = -1;
            orderId_ = value;
        }
        public string orderId { get { return OrderId; } set { OrderId = value; } }
        public string OrderId {
            get { return orderId_; }
            set { SetOrderId (value); }
        }
    #region Message field and accessors
        public const int ORDERID_FIELD_NUMBER = 1;
        private bool hasOrderId;
        private string orderId_ = string.Empty;
        public bool HasOrderId {
            get { return hasOrderId; }
        }
        
    #endregion
        
    #region Standard Message Methods
        
        private int memoizedSerializedSize = -1;
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            
            size = 0;
            if (HasOrderId) {
                // The size is a tag byte, a length varint and the UTF-8 bytes: "A1" counts 1 + 1 +
                // 2 = 4, and an empty string that was set still counts 2.
                size += CodedOutputStream.ComputeStringSize(1, OrderId);
            }
            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output) {
            int size = SerializedSize();
            if (HasOrderId) {
                output.WriteString(1, OrderId);
            }
        }
        
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed builder) {
            CSAcknowledgeOrder thisBuilder = (CSAcknowledgeOrder) builder;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                case 0: 
                    return thisBuilder;
                // Tag 10 is field 1 with wire type 2 (length-delimited), since (1 << 3) | 2 = 10.
                case 10: {
                    thisBuilder.OrderId = input.ReadString();
                    break;
                }
                default: { input.SkipField(tag); break; }
                }
            }
        }
        
        public override bool IsInitialized() {
            return true;
        }
    #endregion
        
    }
}
