/*
 * Defines protocol-buffer messages for order and product requests and replies. Each message sizes
 * itself, writes itself to a CodedOutputStream and fills itself from a CodedInputStream through
 * the PacketDistributed overrides. Each scalar field pairs a value with a has-flag that its setter
 * raises, and only flagged fields are counted and written; the two nested fields of
 * SCAcknowledgeOrder are the exception and are always written. Each message caches its byte size
 * in memoizedSerializedSize, and setters and Add methods reset it to -1. WriteTo computes the size
 * before writing, so the length prefixes of nested OrderForm and ProductInfo entries match the
 * bytes that follow them.
 */
namespace com.elvitix.mo.message
{
    using global::System;
    using global::System.Collections.Generic;
    using Google.ProtocolBuffers;
    using Google.ProtocolBuffers.Collections;

    /// <summary>
    /// A request with four optional fields: state (1, int32), startTime (2, int64), orderId (3,
    /// string) and type (4, int32). A field is sent only after something assigns it, even when the
    /// value assigned is the type's default.
    /// </summary>
    [Serializable]
    public class CSGetOrders : PacketDistributed
    {
        /// <summary>
        /// The field numbers are the keys that SerializedSize, WriteTo and MergeFrom use. As a
        /// varint, field 1 has the tag 1 &lt;&lt; 3 | 0 = 8, which is case 8 in MergeFrom.
        /// </summary>
        public const int STATE_FIELD_NUMBER = 1;
        /// <summary>
        /// Only SetStates raises this flag and no member here lowers it. Once state is assigned,
        /// even to 0, it is counted and written on every later call.
        /// </summary>
        private bool hasState_;
        private int state_;
        public const int STARTTIME_FIELD_NUMBER = 2;
        private bool hasStartTime_;
        private long startTime_;
        public const int ORDERID_FIELD_NUMBER = 3;
        private bool hasOrderId_;
        /// <summary>
        /// Starts as an empty string rather than null, so orderId reads as empty until set;
        /// hasOrderId_ still tells an unset field from one set to the empty string.
        /// </summary>
        private string orderId_ = string.Empty;
        /// <summary>
        /// -1 marks "not yet computed". The setters reset it.
        /// </summary>
        private int memoizedSerializedSize = -1;

        public bool hasState
        {
            get
            {
                return this.hasState_;
            }
        }

        /// <summary>
        /// filterBits goes through state, so assigning it also raises hasState_ and resets the
        /// cached size, exactly like assigning state.
        /// </summary>
        public int filterBits { get { return state; } set { state = value; } }
        public int state
        {
            get
            {
                return this.state_;
            }
            set
            {
                this.SetStates(value);
            }
        }

        /// <summary>
        /// The flag and the cache reset go together. Without the reset, SerializedSize would keep
        /// returning a total computed before this field was set or before its value changed.
        /// </summary>
        public void SetStates(int value)
        {
            this.hasState_ = true;
            memoizedSerializedSize = -1;
            this.state_ = value;
        }

        public bool hasStartTime
        {
            get
            {
                return this.hasStartTime_;
            }
        }

        /// <summary>
        /// minTimeStamp goes through startTime, so it shares startTime_, its has-flag and the cache
        /// reset.
        /// </summary>
        public long minTimeStamp { get { return startTime; } set { startTime = value; } }
        public long startTime
        {
            get
            {
                return this.startTime_;
            }
            set
            {
                this.SetStartTime(value);
            }
        }

        /// <summary>
        /// Any long is accepted. An int64 varint takes from 1 to 10 bytes, so a new value can
        /// change the size, and that is why the cache is cleared here.
        /// </summary>
        public void SetStartTime(long value)
        {
            this.hasStartTime_ = true;
            memoizedSerializedSize = -1;
            this.startTime_ = value;
        }

        public bool hasOrderId
        {
            get
            {
                return this.hasOrderId_;
            }
        }

        public string orderId
        {
            get
            {
                return this.orderId_;
            }
            set
            {
                this.SetOrderId(value);
            }
        }

        /// <summary>
        /// The string is stored as given. Its UTF-8 byte length, not its character count, decides
        /// what ComputeStringSize later adds.
        /// </summary>
        public void SetOrderId(string value)
        {
            this.hasOrderId_ = true;
            memoizedSerializedSize = -1;
            this.orderId_ = value;
        }

        /// <summary>
        /// type keeps the same flag-and-value pair as the other fields, but its setter is written
        /// inline, and MergeFrom assigns both fields directly instead of going through a setter.
        /// </summary>
        private bool hasType_;
        private int type_;
        /// <summary>Field 4, which the client reads and no other field of this message holds.</summary>
        public int type { get { return type_; } set { hasType_ = true; type_ = value; memoizedSerializedSize = -1; } }
        /// <summary>
        /// The size is cached until a setter resets it. Only fields whose has-flag is set are
        /// counted, which matches what WriteTo emits.
        /// </summary>
        public override int SerializedSize()
        {
            // Worked example: with state = 5, orderId = "ab" and the rest unset,
            // ComputeInt32Size(1, 5) gives 2 (one tag byte, one value byte). ComputeStringSize(3,
            // "ab") gives 4 (tag, length, two bytes), so 6 is cached and returned.
            int num = this.memoizedSerializedSize;
            if (num != -1)
            {
                return num;
            }
            num = 0;
            if (this.hasState)
            {
                // ComputeInt32Size encodes a negative int32 as a ten-byte varint, so state = -1
                // costs 11 bytes, not 2.
                num += CodedOutputStream.ComputeInt32Size(1, this.state);
            }
            if (this.hasStartTime)
            {
                // startTime = 300 needs a two-byte varint (300 is above 127), so this adds 3 bytes
                // with the tag.
                num += CodedOutputStream.ComputeInt64Size(2, this.startTime);
            }
            if (this.hasOrderId)
            {
                num += CodedOutputStream.ComputeStringSize(3, this.orderId);
            }
            // Field 4's tag is 32 and fits in one byte, so type = 1 adds 2 bytes.
            if (hasType_) num += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, type_);
            this.memoizedSerializedSize = num;
            return num;
        }

        public override void WriteTo(CodedOutputStream output)
        {
            // Computing the size first fills the cache. The fields are then written in
            // field-number order under the same has-flag conditions SerializedSize used, so the
            // bytes written match the cached count.
            int num = this.SerializedSize();
            if (this.hasState)
            {
                output.WriteInt32(1, this.state);
            }
            if (this.hasStartTime)
            {
                output.WriteInt64(2, this.startTime);
            }
            if (this.hasOrderId)
            {
                output.WriteString(3, this.orderId);
            }
            if (hasType_) output.WriteInt32(4, type_);
        }

        /// <summary>
        /// Reads tags until tag 0 and assigns each known field through its setter, so each field
        /// read also raises its has-flag. Fields already set on the passed instance that are absent
        /// from the input keep their values.
        /// </summary>
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed this_)
        {
            CSGetOrders result = (CSGetOrders) this_;
            // This reset covers case 32, which writes hasType_ and type_ directly and so never
            // reaches a setter that would clear the cache.
            result.memoizedSerializedSize = -1;
            while (true)
            {
                // Each tag is (field number << 3) | wire type. A tag of 0 means the end of input.
                // A tag not listed has its value skipped by default.
                uint num = input.ReadTag();
                uint num2 = num;
                switch (num2)
                {
                    // A field that appears more than once in the input is assigned again each
                    // time, so the last value read is the one kept.
                    case 0:
                        return result;

                    case 8:
                        result.state = input.ReadInt32();
                        break;

                    case 16:
                        result.startTime = input.ReadInt64();
                        break;

                    case 26:
                        result.orderId = input.ReadString();
                        break;
                    // 32 is field 4 as a varint (4 << 3 | 0). It sets the flag and value directly,
                    // which is why the cache was reset before the loop.
                    case 32: { result.hasType_ = true; result.type_ = input.ReadInt32(); break; }
                    // SkipField uses the wire type in the low three bits of the tag to know how
                    // many bytes to pass over, so later known fields are still read correctly.
                    default: { input.SkipField(num); break; }
                }
            }
        }

        /// <summary>
        /// No field of this message is checked, so any instance, empty ones included, reports true.
        /// </summary>
        public override bool IsInitialized()
        {
            return true;
        }
    }
    /// <summary>
    /// A request with no fields: it sizes to 0, writes nothing and, on reading, skips every field
    /// it finds.
    /// </summary>
    [Serializable]
    public class CSGetProductInfo : PacketDistributed
    {
        /// <summary>
        /// Only ever holds -1 or 0, since no field adds bytes.
        /// </summary>
        private int memoizedSerializedSize = -1;

        public override int SerializedSize()
        {
            int num = this.memoizedSerializedSize;
            if (num != -1)
            {
                return num;
            }
            num = 0;
            // For example, a caller wrapping this message as a submessage writes a length prefix
            // of 0 followed by no body.
            this.memoizedSerializedSize = num;
            return num;
        }

        public override void WriteTo(CodedOutputStream output)
        {
            // With no fields, WriteTo only runs the size computation and puts nothing on output.
            int num = this.SerializedSize();
        }

        /// <summary>
        /// Any nonzero tag is read and its value skipped. The loop exits only on tag 0.
        /// </summary>
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed this_)
        {
            // The cache isn't reset here because the size doesn't depend on anything read; it
            // stays 0.
            CSGetProductInfo result = (CSGetProductInfo) this_;
            while (true)
            {
                uint num = input.ReadTag();
                uint num2 = num;
                if (num2 == 0)
                {
                    return result;
                }
                input.SkipField(num);
            }
        }

        public override bool IsInitialized()
        {
            return true;
        }
    }
    /// <summary>
    /// An order record with orderId (1, string), state (2, int32), productId (3, string),
    /// createTime (4, int64) and thirdOrderId (5, string). It is nested inside SCAcknowledgeOrder
    /// and SCGetOrders, and the has-flag and size-cache rules are the same as in CSGetOrders.
    /// </summary>
    [Serializable]
    public class OrderForm : PacketDistributed
    {
        public const int ORDERID_FIELD_NUMBER = 1;
        private bool hasOrderId_;
        private string orderId_ = string.Empty;
        public const int STATE_FIELD_NUMBER = 2;
        private bool hasState_;
        private int state_;
        public const int PRODUCTID_FIELD_NUMBER = 3;
        private bool hasProductId_;
        private string productId_ = string.Empty;
        public const int CREATETIME_FIELD_NUMBER = 4;
        private bool hasCreateTime_;
        private long createTime_;
        /// <summary>
        /// Outer messages read this value through SerializedSize when they write a length prefix.
        /// That is why each setter below must clear it, or the prefix would disagree with the bytes
        /// that follow.
        /// </summary>
        private int memoizedSerializedSize = -1;

        public bool hasOrderId
        {
            get
            {
                return this.hasOrderId_;
            }
        }

        public string orderId
        {
            get
            {
                return this.orderId_;
            }
            set
            {
                this.SetOrderId(value);
            }
        }

        /// <summary>
        /// Stored as given; a later assignment replaces the old string and the next SerializedSize
        /// recounts it.
        /// </summary>
        public void SetOrderId(string value)
        {
            this.hasOrderId_ = true;
            memoizedSerializedSize = -1;
            this.orderId_ = value;
        }

        public bool hasState
        {
            get
            {
                return this.hasState_;
            }
        }

        public int state
        {
            get
            {
                return this.state_;
            }
            set
            {
                this.SetState(value);
            }
        }

        /// <summary>
        /// The flag stays raised after assignment, so state = 0 is still written as two bytes (tag
        /// 16, value 0).
        /// </summary>
        public void SetState(int value)
        {
            this.hasState_ = true;
            memoizedSerializedSize = -1;
            this.state_ = value;
        }

        public bool hasProductId
        {
            get
            {
                return this.hasProductId_;
            }
        }

        /// <summary>
        /// bundleId here is a second name for productId, which is a string in this message.
        /// ProductInfo instead keeps productId as an int32 and bundleId as a separate string field.
        /// </summary>
        public string bundleId { get { return productId; } set { productId = value; } }
        public string productId
        {
            get
            {
                return this.productId_;
            }
            set
            {
                this.SetProductId(value);
            }
        }

        public void SetProductId(string value)
        {
            this.hasProductId_ = true;
            memoizedSerializedSize = -1;
            this.productId_ = value;
        }

        public bool hasCreateTime
        {
            get
            {
                return this.hasCreateTime_;
            }
        }

        /// <summary>
        /// Values are written as int64 varints with tag 32.
        /// </summary>
        public long createTime
        {
            get
            {
                return this.createTime_;
            }
            set
            {
                this.SetCreateTime(value);
            }
        }

        /// <summary>
        /// A value from 0 to 127 takes one varint byte, larger values take more, and any negative
        /// value takes ten.
        /// </summary>
        public void SetCreateTime(long value)
        {
            this.hasCreateTime_ = true;
            memoizedSerializedSize = -1;
            this.createTime_ = value;
        }

        private bool hasThirdOrderId_;
        private string thirdOrderId_ = string.Empty;
        /// <summary>Field 5, which the client reads and no other field of this message holds.</summary>
        public string thirdOrderId { get { return thirdOrderId_; } set { hasThirdOrderId_ = true; thirdOrderId_ = value; memoizedSerializedSize = -1; } }
        /// <summary>
        /// Worked example: orderId = "A1" gives 4 bytes, state = 2 gives 2, and createTime = 300
        /// gives 3 (tag plus a two-byte varint), so 9 is cached.
        /// </summary>
        public override int SerializedSize()
        {
            int num = this.memoizedSerializedSize;
            if (num != -1)
            {
                return num;
            }
            num = 0;
            if (this.hasOrderId)
            {
                num += CodedOutputStream.ComputeStringSize(1, this.orderId);
            }
            if (this.hasState)
            {
                num += CodedOutputStream.ComputeInt32Size(2, this.state);
            }
            if (this.hasProductId)
            {
                num += CodedOutputStream.ComputeStringSize(3, this.productId);
            }
            if (this.hasCreateTime)
            {
                num += CodedOutputStream.ComputeInt64Size(4, this.createTime);
            }
            // Field 5's tag is 42 (5 << 3 | 2), one byte, so thirdOrderId = "x" adds 3 bytes.
            if (hasThirdOrderId_) num += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(5, thirdOrderId_);
            this.memoizedSerializedSize = num;
            return num;
        }

        public override void WriteTo(CodedOutputStream output)
        {
            // The size is computed first so the cache is current. The writes below follow the same
            // conditions and order as SerializedSize.
            int num = this.SerializedSize();
            if (this.hasOrderId)
            {
                output.WriteString(1, this.orderId);
            }
            if (this.hasState)
            {
                output.WriteInt32(2, this.state);
            }
            if (this.hasProductId)
            {
                output.WriteString(3, this.productId);
            }
            if (this.hasCreateTime)
            {
                output.WriteInt64(4, this.createTime);
            }
            if (hasThirdOrderId_) output.WriteString(5, thirdOrderId_);
        }

        /// <summary>
        /// Tags 10, 16, 26, 0x20 and 42 are fields 1 to 5. The strings use wire type 2 (for example
        /// 1 &lt;&lt; 3 | 2 = 10), and the integers use wire type 0 (2 &lt;&lt; 3 | 0 = 16, 4
        /// &lt;&lt; 3 | 0 = 0x20).
        /// </summary>
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed this_)
        {
            OrderForm result = (OrderForm) this_;
            // Case 42 assigns thirdOrderId_ and its flag directly, bypassing the setter, so the
            // cache is cleared here up front.
            result.memoizedSerializedSize = -1;
            while (true)
            {
                uint num = input.ReadTag();
                uint num2 = num;
                switch (num2)
                {
                    case 0:
                        return result;

                    case 10:
                        result.orderId = input.ReadString();
                        break;

                    case 16:
                        result.state = input.ReadInt32();
                        break;

                    case 26:
                        result.productId = input.ReadString();
                        break;

                    case 0x20:
                        result.createTime = input.ReadInt64();
                        break;
                    // A repeated field 5 is overwritten on each occurrence, so the last string
                    // read is kept.
                    case 42: { result.hasThirdOrderId_ = true; result.thirdOrderId_ = input.ReadString(); break; }
                    default: { input.SkipField(num); break; }
                }
            }
        }

        /// <summary>
        /// With no field checked, this always returns true, and so do the outer messages' checks
        /// that depend on it.
        /// </summary>
        public override bool IsInitialized()
        {
            return true;
        }
    }
    /// <summary>
    /// A product entry with 19 optional fields numbered 1 to 19. bundleId (2), goods_icon (4),
    /// goods_price (5) and attachment (19) are strings, and every other field is an int32. Each
    /// field's has-flag decides whether it is counted and written.
    /// </summary>
    [Serializable]
    public class ProductInfo : PacketDistributed
    {
        public const int PRODUCTID_FIELD_NUMBER = 1;
        private bool hasProductId_;
        private int productId_;

        public bool hasProductId
        {
            get
            {
                return this.hasProductId_;
            }
        }

        /// <summary>
        /// id goes through productId and shares its value, flag and cache reset.
        /// </summary>
        public int id { get { return productId; } set { productId = value; } }
        public int productId
        {
            get
            {
                return this.productId_;
            }
            set
            {
                this.SetProductId(value);
            }
        }

        /// <summary>
        /// productId is an int32, so productId = 1000 costs 3 bytes: one tag byte and a two-byte
        /// varint.
        /// </summary>
        public void SetProductId(int value)
        {
            this.hasProductId_ = true;
            memoizedSerializedSize = -1;
            this.productId_ = value;
        }
        public const int BUNDLEID_FIELD_NUMBER = 2;
        private bool hasBundleId_;
        private string bundleId_ = string.Empty;
        public const int NAME_FIELD_NUMBER = 3;
        private bool hasName_;
        /// <summary>
        /// name is held as an int32, not text.
        /// </summary>
        private int name_;

        public bool hasBundleId
        {
            get
            {
                return this.hasBundleId_;
            }
        }

        public string bundleId
        {
            get
            {
                return this.bundleId_;
            }
            set
            {
                this.SetBundleId(value);
            }
        }

        public void SetBundleId(string value)
        {
            this.hasBundleId_ = true;
            memoizedSerializedSize = -1;
            this.bundleId_ = value;
        }

        public bool hasName
        {
            get
            {
                return this.hasName_;
            }
        }

        /// <summary>
        /// productNameId goes through name, so both read and write the same name_.
        /// </summary>
        public int productNameId { get { return name; } set { name = value; } }
        public int name
        {
            get
            {
                return this.name_;
            }
            set
            {
                this.SetName(value);
            }
        }

        public void SetName(int value)
        {
            this.hasName_ = true;
            memoizedSerializedSize = -1;
            this.name_ = value;
        }
        public const int GOODS_ICON_FIELD_NUMBER = 4;
        private bool hasGoods_icon_;
        private string goods_icon_ = string.Empty;
        public const int GOODS_PRICE_FIELD_NUMBER = 5;
        private bool hasGoods_price_;
        /// <summary>
        /// The price is kept as a string, so its size is its UTF-8 length plus the tag and length
        /// bytes, and nothing here checks it as a number.
        /// </summary>
        private string goods_price_ = string.Empty;
        public const int GOODS_TYPE_FIELD_NUMBER = 6;
        private bool hasGoods_type_;
        private int goods_type_;
        public const int GOODS_AMOUNT_FIELD_NUMBER = 7;
        private bool hasGoods_amount_;
        private int goods_amount_;
        public const int FIRST_GIFT_FIELD_NUMBER = 8;
        private bool hasFirst_gift_;
        private int first_gift_;
        public const int EVERY_GIFT_FIELD_NUMBER = 9;
        private bool hasEvery_gift_;
        private int every_gift_;
        public const int DISC1_FIELD_NUMBER = 10;
        private bool hasDisc1_;
        private int disc1_;
        public const int DISC2_FIELD_NUMBER = 11;
        private bool hasDisc2_;
        private int disc2_;
        public const int SPECIAL_DISPLAY_FIELD_NUMBER = 12;
        private bool hasSpecial_display_;
        private int special_display_;

        public bool hasGoods_icon
        {
            get
            {
                return this.hasGoods_icon_;
            }
        }

        /// <summary>
        /// icon goes through goods_icon and shares goods_icon_ and its has-flag.
        /// </summary>
        public string icon { get { return goods_icon; } set { goods_icon = value; } }
        public string goods_icon
        {
            get
            {
                return this.goods_icon_;
            }
            set
            {
                this.SetGoods_icon(value);
            }
        }

        public void SetGoods_icon(string value)
        {
            this.hasGoods_icon_ = true;
            memoizedSerializedSize = -1;
            this.goods_icon_ = value;
        }

        public bool hasGoods_price
        {
            get
            {
                return this.hasGoods_price_;
            }
        }

        /// <summary>
        /// price goes through goods_price and shares goods_price_ and its has-flag.
        /// </summary>
        public string price { get { return goods_price; } set { goods_price = value; } }
        public string goods_price
        {
            get
            {
                return this.goods_price_;
            }
            set
            {
                this.SetGoods_price(value);
            }
        }

        public void SetGoods_price(string value)
        {
            this.hasGoods_price_ = true;
            memoizedSerializedSize = -1;
            this.goods_price_ = value;
        }

        public bool hasGoods_type
        {
            get
            {
                return this.hasGoods_type_;
            }
        }

        public int goods_type
        {
            get
            {
                return this.goods_type_;
            }
            set
            {
                this.SetGoods_type(value);
            }
        }

        /// <summary>
        /// goods_type, like the other int32 fields here, accepts any int, and a negative value
        /// costs ten varint bytes plus its tag.
        /// </summary>
        public void SetGoods_type(int value)
        {
            this.hasGoods_type_ = true;
            memoizedSerializedSize = -1;
            this.goods_type_ = value;
        }

        public bool hasGoods_amount
        {
            get
            {
                return this.hasGoods_amount_;
            }
        }

        public int goods_amount
        {
            get
            {
                return this.goods_amount_;
            }
            set
            {
                this.SetGoods_amount(value);
            }
        }

        public void SetGoods_amount(int value)
        {
            this.hasGoods_amount_ = true;
            memoizedSerializedSize = -1;
            this.goods_amount_ = value;
        }

        public bool hasFirst_gift
        {
            get
            {
                return this.hasFirst_gift_;
            }
        }

        public int first_gift
        {
            get
            {
                return this.first_gift_;
            }
            set
            {
                this.SetFirst_gift(value);
            }
        }

        public void SetFirst_gift(int value)
        {
            this.hasFirst_gift_ = true;
            memoizedSerializedSize = -1;
            this.first_gift_ = value;
        }

        public bool hasEvery_gift
        {
            get
            {
                return this.hasEvery_gift_;
            }
        }

        public int every_gift
        {
            get
            {
                return this.every_gift_;
            }
            set
            {
                this.SetEvery_gift(value);
            }
        }

        public void SetEvery_gift(int value)
        {
            this.hasEvery_gift_ = true;
            memoizedSerializedSize = -1;
            this.every_gift_ = value;
        }

        public bool hasDisc1
        {
            get
            {
                return this.hasDisc1_;
            }
        }

        public int disc1
        {
            get
            {
                return this.disc1_;
            }
            set
            {
                this.SetDisc1(value);
            }
        }

        public void SetDisc1(int value)
        {
            this.hasDisc1_ = true;
            memoizedSerializedSize = -1;
            this.disc1_ = value;
        }

        public bool hasDisc2
        {
            get
            {
                return this.hasDisc2_;
            }
        }

        public int disc2
        {
            get
            {
                return this.disc2_;
            }
            set
            {
                this.SetDisc2(value);
            }
        }

        public void SetDisc2(int value)
        {
            this.hasDisc2_ = true;
            memoizedSerializedSize = -1;
            this.disc2_ = value;
        }

        public bool hasSpecial_display
        {
            get
            {
                return this.hasSpecial_display_;
            }
        }

        public int special_display
        {
            get
            {
                return this.special_display_;
            }
            set
            {
                this.SetSpecial_display(value);
            }
        }

        public void SetSpecial_display(int value)
        {
            this.hasSpecial_display_ = true;
            memoizedSerializedSize = -1;
            this.special_display_ = value;
        }
        /// <summary>
        /// This cache is declared after the properties but works the same way: -1 until the first
        /// SerializedSize call, and cleared by the setters.
        /// </summary>
        private int memoizedSerializedSize = -1;

        /// <summary>
        /// Fields 13 to 19 each keep their own flag and value with inline setters. MergeFrom
        /// assigns them directly, which is why it clears the cache before its loop.
        /// </summary>
        private bool hasRechargeTag_;
        private int rechargeTag_;
        /// <summary>Field 13, which the client reads and no other field of this message holds.</summary>
        public int rechargeTag { get { return rechargeTag_; } set { hasRechargeTag_ = true; rechargeTag_ = value; memoizedSerializedSize = -1; } }
        private bool hasBuyLimitation_;
        private int buyLimitation_;
        /// <summary>Field 14, which the client reads and no other field of this message holds.</summary>
        public int buyLimitation { get { return buyLimitation_; } set { hasBuyLimitation_ = true; buyLimitation_ = value; memoizedSerializedSize = -1; } }
        private bool hasOrder_;
        private int order_;
        /// <summary>Field 15, which the client reads and no other field of this message holds.</summary>
        public int order { get { return order_; } set { hasOrder_ = true; order_ = value; memoizedSerializedSize = -1; } }
        private bool hasTag_;
        private int tag_;
        /// <summary>Field 16, which the client reads and no other field of this message holds.</summary>
        public int tag { get { return tag_; } set { hasTag_ = true; tag_ = value; memoizedSerializedSize = -1; } }
        private bool hasNotifyIcon_;
        private int notifyIcon_;
        /// <summary>Field 17, which the client reads and no other field of this message holds.</summary>
        public int notifyIcon { get { return notifyIcon_; } set { hasNotifyIcon_ = true; notifyIcon_ = value; memoizedSerializedSize = -1; } }
        private bool hasDescription_;
        private int description_;
        /// <summary>Field 18, which the client reads and no other field of this message holds.</summary>
        public int description { get { return description_; } set { hasDescription_ = true; description_ = value; memoizedSerializedSize = -1; } }
        private bool hasAttachment_;
        private string attachment_ = string.Empty;
        /// <summary>Field 19, which the client reads and no other field of this message holds.</summary>
        public string attachment { get { return attachment_; } set { hasAttachment_ = true; attachment_ = value; memoizedSerializedSize = -1; } }
        /// <summary>
        /// The total is the sum, over flagged fields only, of tag bytes plus value bytes. Fields 1
        /// to 15 have one-byte tags and fields 16 to 19 have two-byte tags.
        /// </summary>
        public override int SerializedSize()
        {
            int num = this.memoizedSerializedSize;
            if (num != -1)
            {
                return num;
            }
            num = 0;
            // Worked example: productId = 1 adds 2 bytes and goods_price = "9.9" adds 5 (tag,
            // length, three bytes), so a message with just those two caches 7.
            if (this.hasProductId)
            {
                num += CodedOutputStream.ComputeInt32Size(1, this.productId);
            }
            if (this.hasBundleId)
            {
                num += CodedOutputStream.ComputeStringSize(2, this.bundleId);
            }
            if (this.hasName)
            {
                num += CodedOutputStream.ComputeInt32Size(3, this.name);
            }
            if (this.hasGoods_icon)
            {
                num += CodedOutputStream.ComputeStringSize(4, this.goods_icon);
            }
            if (this.hasGoods_price)
            {
                num += CodedOutputStream.ComputeStringSize(5, this.goods_price);
            }
            if (this.hasGoods_type)
            {
                num += CodedOutputStream.ComputeInt32Size(6, this.goods_type);
            }
            if (this.hasGoods_amount)
            {
                num += CodedOutputStream.ComputeInt32Size(7, this.goods_amount);
            }
            if (this.hasFirst_gift)
            {
                num += CodedOutputStream.ComputeInt32Size(8, this.first_gift);
            }
            if (this.hasEvery_gift)
            {
                num += CodedOutputStream.ComputeInt32Size(9, this.every_gift);
            }
            if (this.hasDisc1)
            {
                num += CodedOutputStream.ComputeInt32Size(10, this.disc1);
            }
            if (this.hasDisc2)
            {
                num += CodedOutputStream.ComputeInt32Size(11, this.disc2);
            }
            if (this.hasSpecial_display)
            {
                num += CodedOutputStream.ComputeInt32Size(12, this.special_display);
            }
            if (hasRechargeTag_) num += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(13, rechargeTag_);
            if (hasBuyLimitation_) num += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(14, buyLimitation_);
            if (hasOrder_) num += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(15, order_);
            // From field 16 on, the tag doesn't fit in one byte: 16 << 3 = 128 needs a two-byte
            // varint, so tag = 3 adds 3 bytes, not 2.
            if (hasTag_) num += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(16, tag_);
            if (hasNotifyIcon_) num += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(17, notifyIcon_);
            if (hasDescription_) num += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(18, description_);
            if (hasAttachment_) num += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(19, attachment_);
            this.memoizedSerializedSize = num;
            return num;
        }

        public override void WriteTo(CodedOutputStream output)
        {
            // Fields go out in number order and only when flagged, the same rule SerializedSize
            // applied, so the cached total equals the bytes written here.
            int num = this.SerializedSize();
            if (this.hasProductId)
            {
                output.WriteInt32(1, this.productId);
            }
            if (this.hasBundleId)
            {
                output.WriteString(2, this.bundleId);
            }
            if (this.hasName)
            {
                output.WriteInt32(3, this.name);
            }
            if (this.hasGoods_icon)
            {
                output.WriteString(4, this.goods_icon);
            }
            if (this.hasGoods_price)
            {
                output.WriteString(5, this.goods_price);
            }
            if (this.hasGoods_type)
            {
                output.WriteInt32(6, this.goods_type);
            }
            if (this.hasGoods_amount)
            {
                output.WriteInt32(7, this.goods_amount);
            }
            if (this.hasFirst_gift)
            {
                output.WriteInt32(8, this.first_gift);
            }
            if (this.hasEvery_gift)
            {
                output.WriteInt32(9, this.every_gift);
            }
            if (this.hasDisc1)
            {
                output.WriteInt32(10, this.disc1);
            }
            if (this.hasDisc2)
            {
                output.WriteInt32(11, this.disc2);
            }
            if (this.hasSpecial_display)
            {
                output.WriteInt32(12, this.special_display);
            }
            if (hasRechargeTag_) output.WriteInt32(13, rechargeTag_);
            if (hasBuyLimitation_) output.WriteInt32(14, buyLimitation_);
            if (hasOrder_) output.WriteInt32(15, order_);
            if (hasTag_) output.WriteInt32(16, tag_);
            if (hasNotifyIcon_) output.WriteInt32(17, notifyIcon_);
            if (hasDescription_) output.WriteInt32(18, description_);
            if (hasAttachment_) output.WriteString(19, attachment_);
        }

        /// <summary>
        /// Each known tag sets its field, while fields already on the passed instance that are
        /// absent from the input stay as they were. A repeated tag overwrites the earlier value.
        /// </summary>
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed this_)
        {
            ProductInfo result = (ProductInfo) this_;
            // Cases 104 to 154 write fields and flags directly, so the cache is cleared before
            // reading rather than by setters.
            result.memoizedSerializedSize = -1;
            while (true)
            {
                uint num = input.ReadTag();
                uint num2 = num;
                switch (num2)
                {
                    case 0:
                        return result;

                    case 8:
                        result.productId = input.ReadInt32();
                        break;

                    case 18:
                        result.bundleId = input.ReadString();
                        break;

                    // 0x18 is 24 = 3 << 3 | 0, field 3 (name) as a varint. The other hex cases
                    // follow the same rule, for example 0x2a = 42 = 5 << 3 | 2 for the goods_price
                    // string.
                    case 0x18:
                        result.name = input.ReadInt32();
                        break;

                    case 0x22:
                        result.goods_icon = input.ReadString();
                        break;

                    case 0x2a:
                        result.goods_price = input.ReadString();
                        break;

                    case 0x30:
                        result.goods_type = input.ReadInt32();
                        break;

                    case 0x38:
                        result.goods_amount = input.ReadInt32();
                        break;

                    case 0x40:
                        result.first_gift = input.ReadInt32();
                        break;

                    case 0x48:
                        result.every_gift = input.ReadInt32();
                        break;

                    case 80:
                        result.disc1 = input.ReadInt32();
                        break;

                    case 0x58:
                        result.disc2 = input.ReadInt32();
                        break;

                    case 0x60:
                        result.special_display = input.ReadInt32();
                        break;
                    // Cases 104 to 154 are fields 13 to 19. For example 154 = 19 << 3 | 2 is a
                    // length-delimited string, and 128 = 16 << 3 | 0 is the first tag ReadTag
                    // reads from two bytes.
                    case 104: { result.hasRechargeTag_ = true; result.rechargeTag_ = input.ReadInt32(); break; }
                    case 112: { result.hasBuyLimitation_ = true; result.buyLimitation_ = input.ReadInt32(); break; }
                    case 120: { result.hasOrder_ = true; result.order_ = input.ReadInt32(); break; }
                    case 128: { result.hasTag_ = true; result.tag_ = input.ReadInt32(); break; }
                    case 136: { result.hasNotifyIcon_ = true; result.notifyIcon_ = input.ReadInt32(); break; }
                    case 144: { result.hasDescription_ = true; result.description_ = input.ReadInt32(); break; }
                    case 154: { result.hasAttachment_ = true; result.attachment_ = input.ReadString(); break; }
                    default: { input.SkipField(num); break; }
                }
            }
        }

        /// <summary>
        /// No field here is checked, so this returns true for any instance.
        /// </summary>
        public override bool IsInitialized()
        {
            return true;
        }
    }
    /// <summary>
    /// A reply with retCode (1, int32), an OrderForm (2) and a RewardMsg (3) nested as
    /// length-delimited submessages. The two nested fields start as empty instances and are counted
    /// and written whether or not a setter has run; only retCode depends on its has-flag.
    /// </summary>
    [Serializable]
    public class SCAcknowledgeOrder : PacketDistributed
    {
        public const int RETCODE_FIELD_NUMBER = 1;
        private bool hasRetCode_;
        private int retCode_;

        public bool hasRetCode
        {
            get
            {
                return this.hasRetCode_;
            }
        }

        /// <summary>
        /// ret goes through retCode and shares retCode_, its flag and the cache reset.
        /// </summary>
        public int ret { get { return retCode; } set { retCode = value; } }
        public int retCode
        {
            get
            {
                return this.retCode_;
            }
            set
            {
                this.SetRetCode(value);
            }
        }

        public void SetRetCode(int value)
        {
            this.hasRetCode_ = true;
            memoizedSerializedSize = -1;
            this.retCode_ = value;
        }
        public const int ORDERFORM_FIELD_NUMBER = 2;
        private bool hasOrderForm_;
        /// <summary>
        /// Starts as an empty OrderForm, so SerializedSize and WriteTo, which use it even while
        /// hasOrderForm_ is false, send an empty submessage (tag and length 0) instead of failing.
        /// </summary>
        private OrderForm orderForm_ = new OrderForm();
        public const int ITEMS_FIELD_NUMBER = 3;
        private bool hasItems_;
        /// <summary>
        /// Same default pattern for items. RewardMsg is reached only through SerializedSize,
        /// WriteTo, IsInitialized and ReadMessage.
        /// </summary>
        private RewardMsg items_ = new RewardMsg();
        private int memoizedSerializedSize = -1;

        public bool hasOrderForm
        {
            get
            {
                return this.hasOrderForm_;
            }
        }

        /// <summary>
        /// orderInfo goes through orderForm, so assigning it raises hasOrderForm_ and clears the
        /// cache.
        /// </summary>
        public OrderForm orderInfo { get { return orderForm; } set { orderForm = value; } }
        public OrderForm orderForm
        {
            get
            {
                return this.orderForm_;
            }
            set
            {
                this.SetOrderForm(value);
            }
        }

        /// <summary>
        /// Stores the reference given. Later changes made to that OrderForm clear only its own
        /// cache, not this message's stored total, so set it again after such changes. A null value
        /// would make SerializedSize throw when it calls orderForm.SerializedSize().
        /// </summary>
        public void SetOrderForm(OrderForm value)
        {
            this.hasOrderForm_ = true;
            memoizedSerializedSize = -1;
            this.orderForm_ = value;
        }

        public bool hasItems
        {
            get
            {
                return this.hasItems_;
            }
        }

        /// <summary>
        /// rewardList goes through items, with the same flag and cache behavior.
        /// </summary>
        public RewardMsg rewardList { get { return items; } set { items = value; } }
        public RewardMsg items
        {
            get
            {
                return this.items_;
            }
            set
            {
                this.SetItems(value);
            }
        }

        /// <summary>
        /// The reference rule for SetOrderForm applies here too: changing the stored RewardMsg
        /// later doesn't clear this message's cache.
        /// </summary>
        public void SetItems(RewardMsg value)
        {
            this.hasItems_ = true;
            memoizedSerializedSize = -1;
            this.items_ = value;
        }

        /// <summary>
        /// Worked example: retCode = 0 gives 2 bytes, an empty orderForm gives 2 (tag and a zero
        /// length), and an empty items gives 2, so 6 is cached.
        /// </summary>
        public override int SerializedSize()
        {
            int num = this.memoizedSerializedSize;
            if (num != -1)
            {
                return num;
            }
            num = 0;
            if (this.hasRetCode)
            {
                num += CodedOutputStream.ComputeInt32Size(1, this.retCode);
            }
            // Fields 2 and 3 are counted without checking their has-flags, which matches WriteTo
            // writing them unconditionally. An orderForm of 130 bytes costs 1 + 2 + 130 = 133,
            // since 130 needs a two-byte length varint.
            int serializedSize = this.orderForm.SerializedSize();
            num += CodedOutputStream.ComputeTagSize(2) + CodedOutputStream.ComputeRawVarint32Size((uint) serializedSize) + serializedSize;
            int num3 = this.items.SerializedSize();
            num += CodedOutputStream.ComputeTagSize(3) + CodedOutputStream.ComputeRawVarint32Size((uint) num3) + num3;
            this.memoizedSerializedSize = num;
            return num;
        }

        public override void WriteTo(CodedOutputStream output)
        {
            int num = this.SerializedSize();
            if (this.hasRetCode)
            {
                output.WriteInt32(1, this.retCode);
            }
            output.WriteTag(2, WireFormat.WireType.LengthDelimited);
            // The length prefix has to come before the body, and it has to equal the byte count
            // that orderForm.WriteTo then emits; orderForm's setters reset its memoized size, so
            // the two agree after a change.
            output.WriteRawVarint32((uint) this.orderForm.SerializedSize());
            this.orderForm.WriteTo(output);
            // Same pattern for items: the tag 3 with LengthDelimited (byte 0x1a), then its size as
            // a varint, then its body.
            output.WriteTag(3, WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint) this.items.SerializedSize());
            this.items.WriteTo(output);
        }

        /// <summary>
        /// Unlike the other readers here, this one doesn't clear memoizedSerializedSize before its
        /// loop. Every field it reads goes through a setter, and the setter clears it.
        /// </summary>
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed this_)
        {
            SCAcknowledgeOrder result = (SCAcknowledgeOrder) this_;
            while (true)
            {
                uint num = input.ReadTag();
                OrderForm field;
                RewardMsg msg;
                uint num2 = num;
                switch (num2)
                {
                    case 0:
                        return result;

                    case 8:
                        result.retCode = input.ReadInt32();
                        break;

                    // 0x12 = 2 << 3 | 2. ReadMessage reads the length prefix and fills a fresh
                    // OrderForm from that many bytes. Assigning it replaces the earlier orderForm,
                    // so if field 2 appears twice the last one is kept whole rather than merged.
                    case 0x12:
                        field = new OrderForm();
                        input.ReadMessage(field);
                        result.orderForm = field;
                        break;

                    // 0x1a = 3 << 3 | 2, read into a new RewardMsg that replaces any earlier items
                    // in the same way.
                    case 0x1a:
                        msg = new RewardMsg();
                        input.ReadMessage(msg);
                        result.items = msg;
                        break;
                    default: { input.SkipField(num); break; }
                }
            }
        }

        /// <summary>
        /// A nested message is checked only once its has-flag is raised. The default instances that
        /// WriteTo still sends are not checked.
        /// </summary>
        public override bool IsInitialized()
        {
            if (this.hasOrderForm && !this.orderForm.IsInitialized())
            {
                return false;
            }
            if (this.hasItems && !this.items.IsInitialized())
            {
                return false;
            }
            return true;
        }
    }
    /// <summary>
    /// A reply with retCode (1, int32) and a repeated list of OrderForm entries (2). Each entry is
    /// written as its own length-delimited field-2 record, in list order, and MergeFrom appends
    /// each record it reads to the list.
    /// </summary>
    [Serializable]
    public class SCGetOrders : PacketDistributed
    {
        public const int RETCODE_FIELD_NUMBER = 1;
        private bool hasRetCode_;
        private int retCode_;
        public const int ORDERS_FIELD_NUMBER = 2;
        /// <summary>
        /// Each element becomes one field-2 record on the wire; the list can be empty, and then
        /// only retCode, if flagged, is written.
        /// </summary>
        private PopsicleList<OrderForm> orders_ = new PopsicleList<OrderForm>();
        private int memoizedSerializedSize = -1;

        public bool hasRetCode
        {
            get
            {
                return this.hasRetCode_;
            }
        }

        /// <summary>
        /// ret goes through retCode and shares its flag and the cache reset.
        /// </summary>
        public int ret { get { return retCode; } set { retCode = value; } }
        public int retCode
        {
            get
            {
                return this.retCode_;
            }
            set
            {
                this.SetRetCode(value);
            }
        }

        public void SetRetCode(int value)
        {
            this.hasRetCode_ = true;
            memoizedSerializedSize = -1;
            this.retCode_ = value;
        }

        /// <summary>
        /// This is a read-only view. Use AddOrders to change the list; it resets the cached size.
        /// </summary>
        public IList<OrderForm> orderList { get { return orders; } }
        /// <summary>
        /// The elements reached here or through GetOrders are the stored objects themselves.
        /// Changing one clears only that OrderForm's cache, not this message's stored total.
        /// </summary>
        public IList<OrderForm> orders
        {
            get
            {
                return Lists.AsReadOnly<OrderForm>(this.orders_);
            }
        }

        /// <summary>
        /// Counts the stored list directly, so it agrees with the number of field-2 records WriteTo
        /// emits.
        /// </summary>
        public int ordersCount
        {
            get
            {
                return this.orders_.Count;
            }
        }

        /// <summary>
        /// index must lie between 0 and ordersCount - 1; otherwise the list's indexer throws.
        /// </summary>
        public OrderForm GetOrders(int index)
        {
            return this.orders_[index];
        }

        /// <summary>
        /// Appends at the end and clears the cache, so the new entry is counted on the next
        /// SerializedSize and written last.
        /// </summary>
        public void AddOrders(OrderForm value)
        {
            this.orders_.Add(value);
            memoizedSerializedSize = -1;
        }

        /// <summary>
        /// Worked example: retCode = 0 gives 2 bytes. Two orders of 9 and 200 bytes add 1 + 1 + 9 =
        /// 11 and 1 + 2 + 200 = 203, because 200 needs a two-byte length varint. The cached total
        /// is 216.
        /// </summary>
        public override int SerializedSize()
        {
            int serializedSize = this.memoizedSerializedSize;
            if (serializedSize != -1)
            {
                return serializedSize;
            }
            serializedSize = 0;
            if (this.hasRetCode)
            {
                serializedSize += CodedOutputStream.ComputeInt32Size(1, this.retCode);
            }
            using (IEnumerator<OrderForm> enumerator = this.orders.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    OrderForm current = enumerator.Current;
                    // Calling each element's SerializedSize also fills that element's cache, so
                    // WriteTo's prefix call for it returns the same number.
                    int num = current.SerializedSize();
                    serializedSize += CodedOutputStream.ComputeTagSize(2) + CodedOutputStream.ComputeRawVarint32Size((uint) num) + num;
                }
            }
            this.memoizedSerializedSize = serializedSize;
            return serializedSize;
        }

        public override void WriteTo(CodedOutputStream output)
        {
            // Computes the size first, then writes retCode if flagged and each order as tag 2,
            // length, body, in the order AddOrders stored them.
            int num = this.SerializedSize();
            if (this.hasRetCode)
            {
                output.WriteInt32(1, this.retCode);
            }
            using (IEnumerator<OrderForm> enumerator = this.orders.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    OrderForm current = enumerator.Current;
                    output.WriteTag(2, WireFormat.WireType.LengthDelimited);
                    output.WriteRawVarint32((uint) current.SerializedSize());
                    current.WriteTo(output);
                }
            }
        }

        /// <summary>
        /// Each field-2 record is read into a new OrderForm and appended through AddOrders, which
        /// clears the cache. An instance passed in with orders already keeps them and gets the new
        /// ones after.
        /// </summary>
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed this_)
        {
            SCGetOrders result = (SCGetOrders) this_;
            while (true)
            {
                uint num = input.ReadTag();
                OrderForm field;
                uint num2 = num;
                switch (num2)
                {
                    case 0:
                        return result;

                    case 8:
                        result.retCode = input.ReadInt32();
                        break;

                    case 0x12:
                        field = new OrderForm();
                        input.ReadMessage(field);
                        result.AddOrders(field);
                        break;
                    default: { input.SkipField(num); break; }
                }
            }
        }

        /// <summary>
        /// True when every element is initialized. OrderForm.IsInitialized always returns true, so
        /// this returns true for any list, an empty one included.
        /// </summary>
        public override bool IsInitialized()
        {
            using (IEnumerator<OrderForm> enumerator = this.orders.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    if (!enumerator.Current.IsInitialized())
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
    /// <summary>
    /// A reply with retCode (1, int32) and a repeated list of ProductInfo entries (2). It is built
    /// and read the same way as SCGetOrders, with each product written as a length-delimited
    /// field-2 record in list order.
    /// </summary>
    [Serializable]
    public class SCGetProductInfo : PacketDistributed
    {
        public const int RETCODE_FIELD_NUMBER = 1;
        private bool hasRetCode_;
        private int retCode_;
        public const int PRODUCT_FIELD_NUMBER = 2;
        private PopsicleList<ProductInfo> product_ = new PopsicleList<ProductInfo>();
        private int memoizedSerializedSize = -1;

        public bool hasRetCode
        {
            get
            {
                return this.hasRetCode_;
            }
        }

        /// <summary>
        /// ret and errCode both go through retCode, so all three read and write the same retCode_
        /// and flag.
        /// </summary>
        public int ret { get { return retCode; } set { retCode = value; } }
        public int errCode { get { return retCode; } set { retCode = value; } }
        public int retCode
        {
            get
            {
                return this.retCode_;
            }
            set
            {
                this.SetRetCode(value);
            }
        }

        public void SetRetCode(int value)
        {
            this.hasRetCode_ = true;
            memoizedSerializedSize = -1;
            this.retCode_ = value;
        }

        /// <summary>
        /// This is a read-only view. Use AddProduct to change the list; it resets the cached size.
        /// </summary>
        public IList<ProductInfo> products { get { return product; } }
        /// <summary>
        /// The ProductInfo objects reached here or by GetProduct are the stored ones. Changing one
        /// clears only its own cache, not this message's total.
        /// </summary>
        public IList<ProductInfo> product
        {
            get
            {
                return Lists.AsReadOnly<ProductInfo>(this.product_);
            }
        }

        /// <summary>
        /// productsCount is another name for productCount and counts the stored list directly.
        /// </summary>
        public int productsCount { get { return productCount; } }
        public int productCount
        {
            get
            {
                return this.product_.Count;
            }
        }

        /// <summary>
        /// index must lie between 0 and productCount - 1; otherwise the list's indexer throws.
        /// </summary>
        public ProductInfo GetProduct(int index)
        {
            return this.product_[index];
        }

        /// <summary>
        /// Appends at the end and clears the cache, so the product is counted next time and written
        /// last.
        /// </summary>
        public void AddProduct(ProductInfo value)
        {
            this.product_.Add(value);
            memoizedSerializedSize = -1;
        }

        /// <summary>
        /// Worked example: retCode = 0 gives 2 bytes. One product with productId = 1 and tag = 3 is
        /// 2 + 3 = 5 bytes and adds 1 + 1 + 5 = 7 as a field-2 record, so 9 is cached.
        /// </summary>
        public override int SerializedSize()
        {
            int serializedSize = this.memoizedSerializedSize;
            if (serializedSize != -1)
            {
                return serializedSize;
            }
            serializedSize = 0;
            if (this.hasRetCode)
            {
                serializedSize += CodedOutputStream.ComputeInt32Size(1, this.retCode);
            }
            using (IEnumerator<ProductInfo> enumerator = this.product.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ProductInfo current = enumerator.Current;
                    int num = current.SerializedSize();
                    serializedSize += CodedOutputStream.ComputeTagSize(2) + CodedOutputStream.ComputeRawVarint32Size((uint) num) + num;
                }
            }
            this.memoizedSerializedSize = serializedSize;
            return serializedSize;
        }

        public override void WriteTo(CodedOutputStream output)
        {
            // Computes the size first, then writes retCode if flagged and each product as tag 2,
            // its length, then its body.
            int num = this.SerializedSize();
            if (this.hasRetCode)
            {
                output.WriteInt32(1, this.retCode);
            }
            using (IEnumerator<ProductInfo> enumerator = this.product.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ProductInfo current = enumerator.Current;
                    output.WriteTag(2, WireFormat.WireType.LengthDelimited);
                    output.WriteRawVarint32((uint) current.SerializedSize());
                    current.WriteTo(output);
                }
            }
        }

        /// <summary>
        /// 0x12 is field 2 with wire type 2. Each such record becomes a new ProductInfo appended
        /// through AddProduct, and products already on the passed instance stay in front of the new
        /// ones.
        /// </summary>
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed this_)
        {
            SCGetProductInfo result = (SCGetProductInfo) this_;
            while (true)
            {
                uint num = input.ReadTag();
                ProductInfo field;
                uint num2 = num;
                switch (num2)
                {
                    case 0:
                        return result;

                    case 8:
                        result.retCode = input.ReadInt32();
                        break;

                    case 0x12:
                        field = new ProductInfo();
                        input.ReadMessage(field);
                        result.AddProduct(field);
                        break;
                    default: { input.SkipField(num); break; }
                }
            }
        }

        /// <summary>
        /// True when every product is initialized. ProductInfo.IsInitialized always returns true,
        /// so this returns true for any list, an empty one included.
        /// </summary>
        public override bool IsInitialized()
        {
            using (IEnumerator<ProductInfo> enumerator = this.product.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    if (!enumerator.Current.IsInitialized())
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
