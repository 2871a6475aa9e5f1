/*
 * Encodes a sync reply as a protocol buffer message holding a result code (field 1) and a repeated
 * list of nested goods messages (field 3). The setter and AddGoods mark data present and clear the
 * cached byte count that SerializedSize refills. WriteTo writes the code when it is set, then each
 * entry with a length prefix. MergeFrom decodes a tag stream into the builder it is given.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
    [Serializable()]
    public class SCSyncPromotionAttr : PacketDistributed {
        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }
        public int ret { get { return RetCode; } set { RetCode = value; } }
        /// <summary>
        /// ret and reason are both other names for RetCode, field 1.
        /// </summary>
        public int reason { get { return RetCode; } set { RetCode = value; } }
        public int RetCode {
            get { return retCode_; }
            set { SetRetCode (value); }
        }
    #region Message field and accessors
        public const int RETCODE_FIELD_NUMBER = 1;
        private bool hasRetCode;
        private int retCode_;
        public bool HasRetCode {
            get { return hasRetCode; }
        }
        
        /// <summary>
        /// Field number 3 follows 1 directly; no field 2 is defined here, so a field 2 in the input
        /// falls to the default case and is skipped.
        /// </summary>
        public const int GOODS_FIELD_NUMBER = 3;
        private PopsicleList<PromotionGoods> goods_ = new PopsicleList<PromotionGoods>();
        public IList<PromotionGoods> goods { get { return GoodsList; } }
        public IList<PromotionGoods> GoodsList {
            // Read-only view; entries are added only through AddGoods.
            get { return Lists.AsReadOnly(goods_); }
        }
        public int goodsCount { get { return GoodsCount; } }
        public int GoodsCount {
            get { return goods_.Count; }
        }
        public PromotionGoods GetGoods(int index) {
            return goods_[index];
        }
        public void AddGoods(PromotionGoods value) {
            goods_.Add(value);
            memoizedSerializedSize = -1;
        }
        
    #endregion
        
    #region Standard Message Methods
        
        private int memoizedSerializedSize = -1;
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            
            size = 0;
            if (HasRetCode) {
                size += CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            foreach (PromotionGoods element in GoodsList) {
                int msgSize = element.SerializedSize();
                // Two goods entries of 6 bytes each add 2 × (1 tag + 1 length + 6) = 16 bytes.
                size += CodedOutputStream.ComputeTagSize(3) + CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
            }
            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output) {
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            }
            foreach (PromotionGoods element in GoodsList) {
                output.WriteTag(3, WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
        }
        
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed builder) {
            SCSyncPromotionAttr thisBuilder = (SCSyncPromotionAttr) builder;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                case 0: 
                    // ReadTag gives 0 at the end of the input, which ends the loop and returns the
                    // filled builder.
                    return thisBuilder;
                case 8: {
                    thisBuilder.RetCode = input.ReadInt32();
                    break;
                }
                // 26 is (3 << 3) | 2, field 3 length-delimited; each occurrence appends one goods
                // entry.
                case 26: {
                    PromotionGoods subBuilder = new PromotionGoods();
                    input.ReadMessage(subBuilder);
                    thisBuilder.AddGoods(subBuilder);
                    break;
                }
                default: { input.SkipField(tag); break; }
                }
            }
        }
        
        public override bool IsInitialized() {
            // Field 1 is required: a message without a result code is not initialized, even when
            // its goods are valid.
            if (!HasRetCode) return false;
            foreach (PromotionGoods element in GoodsList) {
                if (!element.IsInitialized()) return false;
            }
            return true;
        }
    #endregion
        
    }
}
