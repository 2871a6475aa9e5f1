/*
 * Holds one promotional goods entry as a protocol buffer message of eleven optional 32-bit integer
 * fields. Each Set method raises the field's presence flag and clears the cached size. Several
 * lower-case aliases, including three for field 1, read and write through those same setters.
 * SerializedSize and WriteTo handle only flagged fields, in field-number order. MergeFrom reads
 * varint tags 8 to 88 into the instance passed as its second argument.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.DescriptorProtos;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.Serialization;
using pb = global::Google.ProtocolBuffers;
namespace com.elvitix.mo.message {
  #region Messages

  /// <summary>
  /// These constants match the literal numbers in SerializedSize, WriteTo and the MergeFrom tags.
  /// Renumbering a field means changing all of them.
  /// </summary>
  [global::System.Serializable]
  public class PromotionGoods : PacketDistributed {
    #region Field Numbers
    public const int GOODS_ID_FIELD_NUMBER = 1;
    public const int ACT_GROUP_FIELD_NUMBER = 2;
    public const int GOODS_TYPE_FIELD_NUMBER = 3;
    public const int GOOD_ID_FIELD_NUMBER = 4;
    public const int PRICE_TYPE_FIELD_NUMBER = 5;
    public const int PRICE_VALUE_FIELD_NUMBER = 6;
    public const int GOODS_INUM_FIELD_NUMBER = 7;
    public const int DISCOUNT_FIELD_NUMBER = 8;
    public const int GOODS_LIMIT_FIELD_NUMBER = 9;
    public const int BOUGHT_COUNT_FIELD_NUMBER = 10;
    public const int VIP_LIMIT_FIELD_NUMBER = 11;
    #endregion

    /// <summary>
    /// A field is sent only when its flag is true. Once set, it is sent even with the value 0.
    /// </summary>
    private bool hasGoods_id;
    private int goods_id_;
    private bool hasAct_group;
    private int act_group_;
    private bool hasGoods_type;
    private int goods_type_;
    private bool hasGood_id;
    private int good_id_;
    private bool hasPrice_type;
    private int price_type_;
    private bool hasPrice_value;
    private int price_value_;
    private bool hasGoods_inum;
    private int goods_inum_;
    private bool hasDiscount;
    private int discount_;
    private bool hasGoods_limit;
    private int goods_limit_;
    private bool hasBought_count;
    private int bought_count_;
    private bool hasVip_limit;
    private int vip_limit_;

    public PromotionGoods() {
    }

    public bool HasGoods_id {
      get { return hasGoods_id; }
    }
    /// <summary>
    /// goodsId, goodsIndex and logicID all read and write field 1. Setting any one of them changes
    /// what the other two and Goods_id return.
    /// </summary>
    public int goodsId { get { return Goods_id; } set { Goods_id = value; } }
    public int goodsIndex { get { return Goods_id; } set { Goods_id = value; } }
    public int logicID { get { return Goods_id; } set { Goods_id = value; } }
    public int Goods_id {
      get { return goods_id_; }
      set { SetId(value); }
    }
    public void SetId(int value) {
      hasGoods_id = true;
      memoizedSerializedSize = -1;
      goods_id_ = value;
    }

    public bool HasAct_group {
      get { return hasAct_group; }
    }
    public int Act_group {
      get { return act_group_; }
      set { SetActGroup(value); }
    }
    public void SetActGroup(int value) {
      hasAct_group = true;
      memoizedSerializedSize = -1;
      act_group_ = value;
    }

    public bool HasGoods_type {
      get { return hasGoods_type; }
    }
    /// <summary>
    /// Alias of Goods_type, field 3.
    /// </summary>
    public int rewardType { get { return Goods_type; } set { Goods_type = value; } }
    public int Goods_type {
      get { return goods_type_; }
      set { SetGoodsType(value); }
    }
    public void SetGoodsType(int value) {
      hasGoods_type = true;
      memoizedSerializedSize = -1;
      goods_type_ = value;
    }

    public bool HasGood_id {
      get { return hasGood_id; }
    }
    /// <summary>
    /// id reaches field 4 (Good_id), not field 1 (Goods_id); the two backing names differ by one
    /// letter.
    /// </summary>
    public int id { get { return Good_id; } set { Good_id = value; } }
    public int Good_id {
      get { return good_id_; }
      set { SetGoodsId(value); }
    }
    public void SetGoodsId(int value) {
      hasGood_id = true;
      memoizedSerializedSize = -1;
      good_id_ = value;
    }

    public bool HasPrice_type {
      get { return hasPrice_type; }
    }
    /// <summary>
    /// buyType aliases Price_type, field 5, and buyNum below aliases Price_value, field 6.
    /// </summary>
    public int buyType { get { return Price_type; } set { Price_type = value; } }
    public int Price_type {
      get { return price_type_; }
      set { SetPriceType(value); }
    }
    public void SetPriceType(int value) {
      hasPrice_type = true;
      memoizedSerializedSize = -1;
      price_type_ = value;
    }

    public bool HasPrice_value {
      get { return hasPrice_value; }
    }
    public int buyNum { get { return Price_value; } set { Price_value = value; } }
    public int Price_value {
      get { return price_value_; }
      set { SetPriceValue(value); }
    }
    public void SetPriceValue(int value) {
      hasPrice_value = true;
      memoizedSerializedSize = -1;
      price_value_ = value;
    }

    public bool HasGoods_inum {
      get { return hasGoods_inum; }
    }
    /// <summary>
    /// Alias of Goods_inum, field 7.
    /// </summary>
    public int count { get { return Goods_inum; } set { Goods_inum = value; } }
    public int Goods_inum {
      get { return goods_inum_; }
      set { SetGoodsNum(value); }
    }
    public void SetGoodsNum(int value) {
      hasGoods_inum = true;
      memoizedSerializedSize = -1;
      goods_inum_ = value;
    }

    public bool HasDiscount {
      get { return hasDiscount; }
    }
    /// <summary>
    /// discount differs from Discount only in letter case; both reach field 8.
    /// </summary>
    public int discount { get { return Discount; } set { Discount = value; } }
    public int Discount {
      get { return discount_; }
      set { SetDiscount(value); }
    }
    public void SetDiscount(int value) {
      hasDiscount = true;
      memoizedSerializedSize = -1;
      discount_ = value;
    }

    public bool HasGoods_limit {
      get { return hasGoods_limit; }
    }
    /// <summary>
    /// maxBuyCount aliases Goods_limit, field 9, and boughtCount below aliases Bought_count, field
    /// 10.
    /// </summary>
    public int maxBuyCount { get { return Goods_limit; } set { Goods_limit = value; } }
    public int Goods_limit {
      get { return goods_limit_; }
      set { SetGoodsLimit(value); }
    }
    public void SetGoodsLimit(int value) {
      hasGoods_limit = true;
      memoizedSerializedSize = -1;
      goods_limit_ = value;
    }

    public bool HasBought_count {
      get { return hasBought_count; }
    }
    public int boughtCount { get { return Bought_count; } set { Bought_count = value; } }
    public int Bought_count {
      get { return bought_count_; }
      set { SetBoughtCount(value); }
    }
    public void SetBoughtCount(int value) {
      hasBought_count = true;
      memoizedSerializedSize = -1;
      bought_count_ = value;
    }

    public bool HasVip_limit {
      get { return hasVip_limit; }
    }
    /// <summary>
    /// Field 11 has no lower-case alias in this class.
    /// </summary>
    public int Vip_limit {
      get { return vip_limit_; }
      set { SetVipLimit(value); }
    }
    public void SetVipLimit(int value) {
      hasVip_limit = true;
      memoizedSerializedSize = -1;
      vip_limit_ = value;
    }

    /// <summary>
    /// -1 marks an uncomputed size. Once computed it stays until a field changes, which resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    // The group the goods are sold in, under the name the client reads.
    public int weight { get { return Act_group; } set { SetActGroup(value); } }
    /// <summary>
    /// Every field is an int32 with a one-byte tag, so each flagged field costs 1 byte plus its
    /// varint. Price_value 100 costs 2 bytes and Price_value 1000 costs 3. A negative Discount
    /// costs 11, because a negative int32 is written as a ten-byte varint.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (hasGoods_id) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, Goods_id);
      }
      if (hasAct_group) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, Act_group);
      }
      if (hasGoods_type) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, Goods_type);
      }
      if (hasGood_id) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, Good_id);
      }
      if (hasPrice_type) {
        size += pb::CodedOutputStream.ComputeInt32Size(5, Price_type);
      }
      if (hasPrice_value) {
        size += pb::CodedOutputStream.ComputeInt32Size(6, Price_value);
      }
      if (hasGoods_inum) {
        size += pb::CodedOutputStream.ComputeInt32Size(7, Goods_inum);
      }
      if (hasDiscount) {
        size += pb::CodedOutputStream.ComputeInt32Size(8, Discount);
      }
      if (hasGoods_limit) {
        size += pb::CodedOutputStream.ComputeInt32Size(9, Goods_limit);
      }
      if (hasBought_count) {
        size += pb::CodedOutputStream.ComputeInt32Size(10, Bought_count);
      }
      if (hasVip_limit) {
        size += pb::CodedOutputStream.ComputeInt32Size(11, Vip_limit);
      }
      memoizedSerializedSize = size;
      return size;
    }
    /// <summary>
    /// Writes the same flagged fields in the same order that SerializedSize counts. Calling
    /// SerializedSize first fills the cache.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = this.SerializedSize();
      if (hasGoods_id) {
        output.WriteInt32(1, Goods_id);
      }
      if (hasAct_group) {
        output.WriteInt32(2, Act_group);
      }
      if (hasGoods_type) {
        output.WriteInt32(3, Goods_type);
      }
      if (hasGood_id) {
        output.WriteInt32(4, Good_id);
      }
      if (hasPrice_type) {
        output.WriteInt32(5, Price_type);
      }
      if (hasPrice_value) {
        output.WriteInt32(6, Price_value);
      }
      if (hasGoods_inum) {
        output.WriteInt32(7, Goods_inum);
      }
      if (hasDiscount) {
        output.WriteInt32(8, Discount);
      }
      if (hasGoods_limit) {
        output.WriteInt32(9, Goods_limit);
      }
      if (hasBought_count) {
        output.WriteInt32(10, Bought_count);
      }
      if (hasVip_limit) {
        output.WriteInt32(11, Vip_limit);
      }
    }

    /// <summary>
    /// Fills and returns the object passed as extensionRegistry, and fields missing from the input
    /// keep their values. No reset of the cached size is needed up front, because every case below
    /// stores through a setter that clears it.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, 
	PacketDistributed extensionRegistry) {
      PromotionGoods returnMessage = (PromotionGoods)extensionRegistry;
      while (true) {
        // Every field here is a varint, so each tag is the field number shifted left by three: 8
        // is field 1, 48 is field 6 and 88 is field 11.
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return returnMessage;
          }
          case 8: {
            returnMessage.Goods_id = input.ReadInt32();
            break;
          }
          case 16: {
            returnMessage.Act_group = input.ReadInt32();
            break;
          }
          case 24: {
            returnMessage.Goods_type = input.ReadInt32();
            break;
          }
          case 32: {
            returnMessage.Good_id = input.ReadInt32();
            break;
          }
          case 40: {
            returnMessage.Price_type = input.ReadInt32();
            break;
          }
          case 48: {
            returnMessage.Price_value = input.ReadInt32();
            break;
          }
          case 56: {
            returnMessage.Goods_inum = input.ReadInt32();
            break;
          }
          case 64: {
            returnMessage.Discount = input.ReadInt32();
            break;
          }
          case 72: {
            returnMessage.Goods_limit = input.ReadInt32();
            break;
          }
          case 80: {
            returnMessage.Bought_count = input.ReadInt32();
            break;
          }
          case 88: {
            returnMessage.Vip_limit = input.ReadInt32();
            break;
          }
          default: {
            input.SkipField(tag);
            break;
          }
        }
      }
    }
    /// <summary>
    /// No field is required, so any instance is complete.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }

  }

  #endregion


}
