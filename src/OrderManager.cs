/*
 * Keeps the client's product catalog and its cache of payment orders behind one shared instance
 * that is created on first use. InitProduct fills the catalog from a server reply, keeping only
 * products priced in the currency in use and offered on the current channel. BuyProduct turns a
 * catalog product into order JSON for the SDK pay call. Order forms passed to UpdateOrders add or
 * refresh cached orders and raise new_order or stat_changed events. The handler that OnEnterGame
 * registers for those events acknowledges delivering orders and drops them from the cache, so
 * OnEnterGame must run before the events are handled; Destroy empties the tables and listeners.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;//需要引入dll  Newtonsoft.json.dll
using Newtonsoft.Json.Linq;
using UnityEngine;

public class OrderManager
{

    /// <summary>
    /// Flag values are powers of two, so they can be combined. UpdateOrder raises new_order and
    /// stat_changed, and OrderMessageCenter reuses update_complish and acknowledged as its own
    /// event numbers.
    /// </summary>
    public enum OrderNotify
    {
        none = 0,
        new_order = 1,//新增 order
        stat_changed = 2,//order 状态改变
        pay_callback = 4,
        update_complish = 8,
        acknowledged = 16,
    }

    /// <summary>
    /// An amount in one currency. default(Price), with currency none and value 0, is what the
    /// lookups below return when no matching price exists.
    /// </summary>
    public struct Price
    {
        public Currency currency;

        public double value;

        // The price under the names the recharge window uses: the amount, and the currency as
        // its 1-based number.
        public double s4NewPrice { get { return value; } }
        public int s4PriceType { get { return (int)currency; } }

        public Price(Currency cur, double val)
        {
            currency = cur;
            value = val;
        }

        /// <summary>
        /// Reads the optional keys currency and value; a missing key leaves none or 0. Any
        /// exception while reading is logged with the object's text, and both fields are reset to
        /// none and 0.
        /// </summary>
        public Price(JObject obj)
        {
            try
            {
                JToken val;
                if (obj.TryGetValue("currency", out val))
                {
                    // The currency may be its number or its enum name: 2 becomes usd, and the text
                    // "usd" goes through Enum.Parse. Enum.Parse matches names case-sensitively, so
                    // text that names no member throws and ends in the catch below.
                    if (val.Type == JTokenType.Integer)
                    {
                        currency = (Currency)val.ToObject<int>();
                    }
                    else
                    {
                        currency = (Currency)System.Enum.Parse(typeof(Currency), val.ToObject<string>());
                    }
                }
                else
                {
                    currency = Currency.none;
                }

                if (obj.TryGetValue("value", out val))
                {
                    // A JSON float is read directly as double; any other token type, including an
                    // integer, goes through double.Parse on its text.
                    if (val.Type == JTokenType.Float)
                    {
                        value = val.ToObject<double>();
                    }
                    else
                    {
                        value = double.Parse(val.ToObject<string>());
                    }
                    
                }
                else
                {
                    value = 0;
                }
            }
            catch (Exception e)
            {
                LogManager mgr = LogManager.GetInstance();
                if (mgr)
                {
                    mgr.LogException(obj.ToString() + " cannot be parsed to Price", e, LogManager.ModuleFilter.Default, null);
                }
                currency = Currency.none;
                value = 0;
            }
        }

        /// <summary>
        /// Writes both fields as JSON strings, e.g. usd and 6.5 give
        /// {"currency":"usd","value":"6.5"}. Price(JObject) can read that form back, since a string
        /// value goes through double.Parse and the currency name through Enum.Parse.
        /// </summary>
        public override string ToString()
        {
            string str = string.Format("\"currency\":\"{0}\",\"value\":\"{1}\"", currency.ToString(), value.ToString());
            return "{" + str + "}"; 
        }
    };


    /// <summary>
    /// A catalog entry built from a server product message. Its prices are kept in message order,
    /// and currencyTag holds one bit per currency the product may be shown in. price,
    /// ShouldShowPrice and the InitProduct filter all test that mask against the currency in use.
    /// The text properties look their strings up by number on each access.
    /// </summary>
    public class Product
    {
        Price[] _prices;

        #region Properties
        int _id;
        public int id
        {
            get { return _id; }
            private set { _id = value; }
        }

        string _bundleId;
        public string bundleId
        {
            get { return _bundleId; }
            private set { _bundleId = value; }
        }

        int _productNameId;
        public int productNameId
        {
            get { return _productNameId; }
            private set { _productNameId = value; }
        }

        public string productName
        {
            get { return Strings.LookUpDictionary(productNameId); }
        }

        string _icon;
        public string icon
        {
            get { return _icon; }
            private set { _icon = value; }
        }

        public Price price
        {
            get
            {
                if (_prices == null || _prices.Length == 0)
                {
                    return default(Price);
                }

                // Returns the first price, in message order, whose currency is the currency in use
                // and has its bit in currencyTag; a product with no such price yields
                // default(Price).
                for (int i=0;i<_prices.Length;i++)
                {
                    if (ShouldShowPrice(_prices[i].currency))
                    {
                        return _prices[i];
                    }
                }
                return default(Price);
            }
        }

        // The product under the names the recharge window uses.
        public int product_id { get { return id; } }
        public string month_card { get { return productName; } }
        public string content { get { return descriptionStr; } }
        /// <summary>
        /// Formats with at most two decimals and no trailing zeros: 6.5 gives "6.5", 6 gives "6",
        /// 6.499 gives "6.5".
        /// </summary>
        public string mincoin { get { return price.value.ToString("0.##"); } }
        public int vipLevel { get { return rechargeTag; } }
        public int state { get { return tag; } }

        /// <summary>
        /// Unlike price, ignores currencyTag and the currency in use: it returns the first stored
        /// price in cur even if that price is not marked for showing.
        /// </summary>
        public Price PriceOf(Currency cur)
        {
            if (_prices == null )
            {
                return default(Price);
            }

            for (int i = 0; i < _prices.Length; i++)
            {
                if (_prices[i].currency == cur)
                {
                    return _prices[i];
                }
            }

            return default(Price);
        }

        int _rechargeTag;
        public int rechargeTag
        {
            get { return _rechargeTag; }
            private set { _rechargeTag = value; }
        }

        int _order;
        public int order
        {
            get { return _order; }
            private set { _order = value; }
        }

        int _buyLimitation;
        public int buyLimitation
        {
            get { return _buyLimitation; }
            private set { _buyLimitation = value; }
        }

        int _tag;
        public int tag
        {
            get { return _tag; }
            private set { _tag = value; }
        }

        int _notifyIcon;
        public int notifyIcon
        {
            get { return _notifyIcon; }
            private set { _notifyIcon = value; }
        }

        public string notifyIconName
        {
            get { return Strings.LookUpDictionary(notifyIcon); }
        }

        int _description;
        public int description
        {
            get { return _description; }
            private set { _description = value; }
        }

        public string descriptionStr
        {
            get { return Strings.LookUpDictionary(description); }
        }

        int _attachment;
        public int attachment
        {
            get { return _attachment; }
            private set { _attachment = value; }
        }

        int _currencyTag;
        public int currencyTag
        {
            get { return _currencyTag; }
            private set { _currencyTag = value; }
        }

        string _channels;
        public string channels
        {
            get { return _channels; }
            private set { _channels = value; }
        }

        #endregion
        /// <summary>
        /// Reads msg.price either as a JSON array of price objects, each with optional show and
        /// channel keys, or as a bare number; the other fields are copied as they are.
        /// </summary>
        public Product(com.elvitix.mo.message.ProductInfo msg)
        {
            id = msg.id;
            bundleId = msg.bundleId;
            productNameId = msg.productNameId;
            icon = msg.icon;
            // A bare number such as 6.5 deserializes to a value that is not a JArray, so array is
            // null and the else branch below reads it.
            JArray array = JsonConvert.DeserializeObject(msg.price) as JArray;
            if (array != null && array.Count > 0)
            {
                _prices = new Price[array.Count];
                for (int i = 0; i < _prices.Length; ++i)
                {
                    JObject data = array[i] as JObject;
                    _prices[i] = new Price(data);
                    JToken tab;
                    if (data.TryGetValue("show", out tab) && tab.ToObject<bool>())
                    {
                        // Each currency's bit sits at its enum number. A shown cny price sets 1 <<
                        // 1 = 2 and a shown usd price sets 1 << 2 = 4, so a product showing both
                        // has currencyTag 6.
                        currencyTag |= 1 << (int)_prices[i].currency;
                    }
                    if (data.TryGetValue("channel", out tab))
                    {
                        // channels collects the price entries' channel names as one comma-joined
                        // string. A name is skipped when the string already contains it as text,
                        // e.g. with channels "ab" the name "a" is not appended.
                        string channel = tab.ToObject<string>();
                        if (string.IsNullOrEmpty(this.channels))
                        {
                            this.channels = channel;
                        }
                        else if (!this.channels.Contains(channel))
                        {
                            this.channels += ("," + channel);
                        }
                    }
                }

                // With no price marked to show, the mask would stay 0 and InitProduct would drop
                // the product; setting the first price's bit keeps the product for that currency.
                if (currencyTag == 0)
                {//_prices[0] 将做显示
                    currencyTag = 1 << (int)_prices[0].currency;
                }
            }
            else //返回数据非json数组
            {
                double price = 0;
                // A bare number is taken to be in the currency in use, e.g. "6" gives one price of
                // 6 in that currency with its bit set. Text that fails TryParse leaves no prices
                // and currencyTag 0.
                if (double.TryParse(msg.price, out price))
                { 
                    _prices = new Price[1];
                    _prices[0] = new Price(GRoot.Instance.m_UseCurrency, price);
                    currencyTag = 1 << (int)GRoot.Instance.m_UseCurrency;
                }
            }
    
            rechargeTag = msg.rechargeTag;
            buyLimitation = msg.buyLimitation;
            order = msg.order;
            tag = msg.tag;
            notifyIcon = msg.notifyIcon;
            description = msg.description;
            // int.TryParse writes 0 into _attachment when the text is not a whole number, so a
            // missing or non-numeric attachment reads as 0.
            int.TryParse(msg.attachment, out _attachment);
        }

        /// <summary>
        /// True only when cur is the currency in use and its bit is in currencyTag. Example with
        /// currencyTag 6 (cny and usd) and usd in use: flag is 4, so usd gives 6 &amp; 4 &amp; 4 =
        /// 4, true, while cny gives 6 &amp; 2 &amp; 4 = 0, false.
        /// </summary>
        public bool ShouldShowPrice(Currency cur)
        {
            int flag = 1 << (int)GRoot.Instance.m_UseCurrency;
            //当前设置使用货币 对应价格 该货币 不在货币标志位内  或  物品本身 不包含该货币价格 则不显示
            return (currencyTag & (1 << (int)cur) & flag) == 0 ? false : true;
        }

        /// <summary>
        /// An empty channel list matches every channel, and an empty channel matches every product.
        /// Otherwise a substring test decides, so "a" matches channels "ab,c".
        /// </summary>
        public bool MatchChannel(string channel)
        {
            return string.IsNullOrEmpty(this.channels) || string.IsNullOrEmpty(channel) || this.channels.Contains(channel);
        }
    }


    /// <summary>
    /// The numbers are bit positions in Product.currencyTag, so none is bit 0 (value 1) and twd is
    /// bit 4 (value 16). A new member must stay below 32 to fit the int mask.
    /// </summary>
    public enum Currency
    {
        none = 0,
        cny = 1,//人民币
        usd = 2,//美元
        krw = 3,
        twd = 4,
    };



    /// <summary>
    /// One payment order as the client sees it. It stores only the product id and resolves the
    /// product, its name and its price through the shared catalog on each access, so those read as
    /// empty or default when the catalog lacks the id. Fields are filled from a server order form
    /// or from JSON. Acknowledge sends at most one acknowledgement for a delivering order until the
    /// next Update.
    /// </summary>
    public class OrderObject
    {
        string _orderId;
        com.elvitix.mo.message.OrderState _state;
        long _timeStamp;
        int _productId;
        string _payWay;
        string _payWayName;
        bool _isAcknowledging; //true:确认这条订单
        #region Properties

        public string orderId
        {
            get { return _orderId; }
        }

        public com.elvitix.mo.message.OrderState state
        {
            get { return _state; }
        }

        public long timeStamp
        {
            get { return _timeStamp; }
        }

        public Product product
        {
            get { return OrderManager.instance.GetProductInfoById(_productId); }
        }

        public Price price
        {
            get { return product != null ? product.price : default(Price); }
        }

        public SDKDefines.SDKOrderForm payMoney { get { return sdkOrderForm; } }
            
        public int productId
        {
            get { return _productId; }
        }

        public string productName
        {
            get { return product != null ? product.productName : string.Empty; }
        }

        public string payWay
        {
            get { return _payWay; }
        }

        public string payWayName
        {
            get { return _payWayName; }
        }

        /// <summary>
        /// True means the order is ready for Acknowledge: it has an id, it is delivering, and no
        /// acknowledgement has been sent since the last Update.
        /// </summary>
        public bool isAcknowledging
        {
            get { return !_isAcknowledging && _state == com.elvitix.mo.message.OrderState.delivering && !string.IsNullOrEmpty(orderId); }
        }

        #endregion

        /// <summary>
        /// An order not yet known to the server: no order id, state inactive, created now. A null
        /// product leaves the product id at 0.
        /// </summary>
        public OrderObject(Product prod)
        {
            if (prod != null)
            {
                _productId = prod.id;
            }
            _state = com.elvitix.mo.message.OrderState.inactive;
            _timeStamp = JDateTime.instance.nowTicks;
        }
        /// <summary>
        /// payWay is set before Update because Update(OrderForm) does not touch it, so orders built
        /// from forms keep the current platform as their pay way.
        /// </summary>
        public OrderObject(com.elvitix.mo.message.OrderForm form)
        {
            _state = com.elvitix.mo.message.OrderState.inactive;
            _timeStamp = JDateTime.instance.nowTicks;

            //default
            _payWay = SDKManager.instance.curPlatform;

            Update(form);
        }
        public OrderObject(string json)
        {
            _state = com.elvitix.mo.message.OrderState.inactive;
            _timeStamp = JDateTime.instance.nowTicks;

            JObject obj = JsonConvert.DeserializeObject<JObject>(json);
            Update(obj);
        }

        /// <summary>
        /// Returns false and sends nothing unless isAcknowledging holds. Otherwise it marks the
        /// order, so a second call sends nothing until Update clears the mark, and requests
        /// CSAcknowledgeOrder for this order id.
        /// </summary>
        public bool Acknowledge()
        {
            if (!isAcknowledging)
            {
                return false; 
            }
            
            _isAcknowledging = true;

            com.elvitix.mo.message.CSAcknowledgeOrder msg =
                PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSAcknowledgeOrder) as com.elvitix.mo.message.CSAcknowledgeOrder;
            msg.orderId = orderId;
            MainToolkit.instance.Request(msg, com.elvitix.mo.message.MessageID.SCAcknowledgeOrder);

            return true;
        }

        /// <summary>
        /// Overwrites only the fields whose keys are present; absent keys keep their old values.
        /// The acknowledgement mark is always cleared.
        /// </summary>
        public void Update(JObject obj)
        {
            JToken val;
            if (obj.TryGetValue("orderId", out val))
            {
                _orderId = val.ToObject<string>();
            }

            // productId wins over bundleId; a bundleId with no catalog entry leaves the product id
            // unchanged.
            if (obj.TryGetValue("productId", out val))
            {
                _productId = val.ToObject<int>();
            }
            else if (obj.TryGetValue("bundleId", out val)) 
            {
                Product prod = OrderManager.instance.GetProductInfoByBundleId(val.ToObject<string>());
                if (prod != null)
                {
                    _productId = prod.id;
                }
            }

            if (obj.TryGetValue("state", out val))
            {
                _state = (com.elvitix.mo.message.OrderState)val.ToObject<int>();
            }

            if (obj.TryGetValue("createTime", out val))
            {
               _timeStamp = val.ToObject<long>();
            }

            if (obj.TryGetValue ("payWay", out val))
            {
                _payWay = val.ToObject<string>();
            }

            if (obj.TryGetValue ("payWayName", out val))
            {
                _payWayName = val.ToObject<string>();
            }

            _isAcknowledging = false;//初始化为false即可，会查询多次
        }

        public void Update(com.elvitix.mo.message.OrderForm form)
        {
            // The form's bundleId is read as the numeric product id. int.Parse throws
            // FormatException on text that is not a whole number, before any field is changed.
            int id = int.Parse(form.bundleId);
            _productId = id;
            _state = (com.elvitix.mo.message.OrderState)form.state;
            _timeStamp = form.createTime;
            _orderId = form.orderId;
            _isAcknowledging = false;
        }

        /// <summary>
        /// Builds a new JObject on each access. orderId, productName, price and priceType are
        /// always written, as "", 0 and "none" when the product is unknown. productId and bundleId
        /// appear only when the product is in the catalog, and payWay and payWayName only when set.
        /// </summary>
        public JObject jsonObject
        {
            get
            {
                JObject data = new JObject();
                var prod = product;
                data.Add("orderId", orderId);
                if (prod != null)
                { 
                    data.Add("productId", prod.id);
                    data.Add("bundleId", prod.bundleId);
                }
                data.Add("productName", productName);
                data.Add("state", (int)state);
                data.Add("createTime", timeStamp);
                Price pri = price;
                data.Add("price", pri.value);
                data.Add("priceType", pri.currency.ToString());
                if (!string.IsNullOrEmpty(payWay)) {
                    data.Add("payWay", payWay);
                }
                if (!string.IsNullOrEmpty(payWayName))
                {
                    data.Add("payWayName", payWayName);
                }
                return data;
            }
        }

        public SDKDefines.SDKOrderForm sdkOrderForm
        {
            get
            {
                Price pri = price;

                // orderStat is 0 for a finished order and 1 for every other state. The price and
                // its currency are the product's displayed price, so an unknown product gives "0"
                // and "none".
                var form = new SDKDefines.SDKOrderForm
                {
                    extraInfo = orderId,
                    productPrice = pri.value.ToString(),
                    productId = productId.ToString(),
                    productName = productName,
                    itemInfo = default(SDKDefines.SDKItemInfo),
                    payName = payWay,
                    orderStat = (state == com.elvitix.mo.message.OrderState.finished) ? 0 : 1,
                    productMoneyType = pri.currency.ToString()
                };

                return form;
            }
        }

    };

    /// <summary>
    /// Selects orders by state, treating states as bit flags: an order matches when its state
    /// shares a bit with targetState, and filterOut inverts the result. A null order is always
    /// rejected, even with filterOut set.
    /// </summary>
    public class OrderStateFilter : IFilter<OrderObject>
    {
        bool _filterOut;
        com.elvitix.mo.message.OrderState _targetState;
        public OrderStateFilter()
        {
            filterOut = false;
            // With all sixteen low bits set, the default matches any state that has a nonzero
            // value in those bits.
            targetState = (com.elvitix.mo.message.OrderState)UInt16.MaxValue;
        }

        public OrderStateFilter(bool fOut, com.elvitix.mo.message.OrderState tarState)
        {
            filterOut = fOut;
            targetState = tarState;
        }

        #region Properties

        public bool filterOut
        {
            get { return _filterOut; }
            set { _filterOut = value; }
        }

        public com.elvitix.mo.message.OrderState targetState
        {
            get { return _targetState; }
            set { _targetState = value; }
        }
        #endregion
        #region IFilter

        public bool FilterTarget(OrderObject src)
        {
            if (src == null)
            {
                return false;
            }

            // Example: with filterOut false and target delivering, delivering orders are kept.
            // With filterOut true and the same target, orders whose state shares no bit with
            // delivering are kept.
            bool match = (src.state & _targetState) != 0;

            return match ^ filterOut;
        }
        #endregion

    }

    #region member

    CallbackToolkit _callbackKit;
    /// <summary>
    /// _orderDic caches orders by order id until they are acknowledged. _productInfoDic is the
    /// catalog by product id and holds only products that passed the InitProduct filter.
    /// </summary>
    Dictionary<string, OrderObject> _orderDic;
    Dictionary<int, Product> _productInfoDic;
    static OrderManager _orderManager;
    /// <summary>
    /// Time stamp recorded by BuyProduct just before the SDK pay call.
    /// </summary>
    long _lastPayTime;

    #endregion

    #region Properties

    public CallbackToolkit callbackToolkit
    {
        get { return _callbackKit; }
    }

    public long lastPayTime
    {
        get
        {
            return _lastPayTime;
        }
        private set
        {
            _lastPayTime = value;
        }
    }

    long _lastUpdateStateTime;
    public long lastUpdateStateTime
    {
        get
        {
            return _lastUpdateStateTime;
        }
        private set
        {
            _lastUpdateStateTime = value;
        }
    }

    //更新本地order时间
    long _lastUpdateOrderTime;
    public long lastUpdateOrderTime
    {
        get
        {
            return _lastUpdateOrderTime;
        }
        private set
        {
            _lastUpdateOrderTime = value;
        }
    }


    /// <summary>
    /// Creates the shared instance on first access. Destroy empties it but keeps the same object,
    /// so later accesses reuse it.
    /// </summary>
    public static OrderManager instance
    {
        get
        {
            if (_orderManager == null)
            {
                _orderManager = new OrderManager();
            }
            return _orderManager;
        }
    }
    /// <summary>
    /// These aliases all return the shared instance or one of its members under other names.
    /// </summary>
    public static OrderManager Instance { get { return instance; } }
    public static OrderManager self { get { return instance; } }
    public CallbackToolkit mMessageCenter { get { return callbackToolkit; } }
    public long lastBuyTime { get { return lastPayTime; } }
    public long lastRequestOrderTime { get { return lastUpdateStateTime; } }
    public long mReqHandleUpdateOrder { get { return lastUpdateOrderTime; } }

    /// <summary>Events the order handlers send on callbackToolkit, beside OrderNotify's.</summary>
    public class OrderMessageCenter
    {
        /// <summary>
        /// MSG_UPDATE_ORDERS shares the number 8 and MSG_NEW_FINISHED_ORDER the number 16 with
        /// OrderNotify, so both names denote the same event numbers.
        /// </summary>
        public enum OrderMessage
        {
            MSG_UPDATE_ORDERS = OrderNotify.update_complish,
            MSG_NEW_FINISHED_ORDER = OrderNotify.acknowledged,
        }
    }
    public static OrderManager shareManager { get { return instance; } }
    public static OrderManager GetInstance() { return instance; }
    #endregion
    OrderManager()
    {
        _orderDic = new Dictionary<string, OrderObject>();
        _productInfoDic = new Dictionary<int, Product>();
        _callbackKit = new CallbackToolkit();
    }

    /// <summary>
    /// Adds or replaces catalog entries by id for products priced in the currency in use and
    /// matching the current channel. A reply with a nonzero errCode changes nothing, and products
    /// already in the catalog but absent from this reply stay.
    /// </summary>
    public void InitProduct(com.elvitix.mo.message.SCGetProductInfo msg)
    {
        if (msg.errCode == 0)
        {
            string targetChannel = SDKManager.CurrentChannel.ToString();
            int filter = 1 << (int)GRoot.Instance.m_UseCurrency;
            for (int i = 0; i < msg.productsCount; i++)
            {
                com.elvitix.mo.message.ProductInfo productMsg = msg.products[i];
                Product prod = new Product(productMsg);
                if ((prod.currencyTag & filter) != 0 && prod.MatchChannel(targetChannel))
                { //过滤掉不支持的代币
                    _productInfoDic[productMsg.id] = prod; 
                }
            }
        }
    }

    /// <summary>
    /// Registers one handler for both new_order and stat_changed, so any new or changed order is
    /// offered for acknowledgement. It then acknowledges orders already cached as delivering.
    /// </summary>
    public void OnEnterGame()
    {
        callbackToolkit.AddEventListener(OnOrderStateChanged, (int)OrderNotify.new_order);
        callbackToolkit.AddEventListener(OnOrderStateChanged, (int)OrderNotify.stat_changed);
        _lastUpdateOrderTime = JDateTime.instance.nowTicks;

        AcknowledgeAll();
        ErrorHandler.AddNoResend(com.elvitix.mo.message.MessageID.CSGetOrders);
        ErrorHandler.AddNoResend(com.elvitix.mo.message.MessageID.CSAcknowledgeOrder);
    }

    /// <summary>
    /// Does nothing when no instance was created. Otherwise it clears orders, catalog and listeners
    /// and undoes OnEnterGame's no-resend registrations, leaving the instance for reuse.
    /// </summary>
    public static void Destroy()
    {
        if (_orderManager != null)
        {
            _orderManager._orderDic.Clear();
            _orderManager._productInfoDic.Clear();
            _orderManager._callbackKit.Clear();
            ErrorHandler.RemoveNoResend(com.elvitix.mo.message.MessageID.CSGetOrders);
            ErrorHandler.RemoveNoResend(com.elvitix.mo.message.MessageID.CSAcknowledgeOrder);
        }
    }

    public Product GetProductInfoById(int id)
    {
        Product prod;
        if (_productInfoDic.TryGetValue(id, out prod))
        {
            return prod;
        }
        return null;
    }

    /// <summary>
    /// Scans the catalog and returns the first product with this bundle id in dictionary order.
    /// Null or empty input, or no match, gives null.
    /// </summary>
    public Product GetProductInfoByBundleId(string bundle)
    {
        if (string.IsNullOrEmpty(bundle))
        {
            return null;
        }

        foreach (var prod in _productInfoDic.Values)
        {
            if (prod.bundleId == bundle)
            {
                return prod;
            }
        }
        return null;
    }



    /// <summary>
    /// Appends to the caller's collection without clearing it; a null filter adds every catalog
    /// product.
    /// </summary>
    public void GetProducts(ICollection<Product> prods, IFilter<Product> filter)
    {
        if (prods == null)
        {
            return;
        }
        foreach (var prod in _productInfoDic.Values)
        {
            if (filter == null || filter.FilterTarget(prod))
            {
                prods.Add(prod);
            }
        }
    }

    /// <summary>
    /// Each of the three download methods sends one CSGetOrders request with a different field set
    /// (a minimum time stamp, a state mask or an order id) and SCGetOrders as the expected reply.
    /// </summary>
    public void DownloadAllOrders(long minTimeStamp)
    {
        com.elvitix.mo.message.CSGetOrders msg =
            PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSGetOrders) as com.elvitix.mo.message.CSGetOrders;
        msg.minTimeStamp = minTimeStamp;
        MainToolkit.instance.Request(msg, com.elvitix.mo.message.MessageID.SCGetOrders);
    }

    public void DownloadOrdersWithState(com.elvitix.mo.message.OrderState state, MainToolkit.RecieveNetMsgBrodcast callback = null)
    {
        // The request time is recorded when the request is sent, and UpdateOrders records it again
        // once forms have been merged.
        _lastUpdateStateTime = JDateTime.instance.nowTicks;
        com.elvitix.mo.message.CSGetOrders msg =
            PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSGetOrders) as com.elvitix.mo.message.CSGetOrders;
        msg.filterBits = (int)state;
        MainToolkit.instance.Request(msg, com.elvitix.mo.message.MessageID.SCGetOrders, callback);
    }

    public void DownLoadOrderWithId(string orderId)
    {
        com.elvitix.mo.message.CSGetOrders msg =
            PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSGetOrders) as com.elvitix.mo.message.CSGetOrders;
        msg.orderId = orderId;
        MainToolkit.instance.Request(msg, com.elvitix.mo.message.MessageID.SCGetOrders);
    }

    //确认所有delivering中的订单
    public void AcknowledgeAll()
    {
        // GetOrders returns a new list, so removing entries from _orderDic inside the loop leaves
        // this list intact. An order is removed only when Acknowledge actually sent a request.
        var orderList = GetOrders(new OrderStateFilter(false, com.elvitix.mo.message.OrderState.delivering));
        if (orderList != null)
        {
            for (int i = orderList.Count - 1; i >= 0; --i)
            {//使用倒序遍历 防止 remove造成正常遍历添加
                if (orderList[i].Acknowledge())
                { //移除正在确认的订单
                    _orderDic.Remove(orderList[i].orderId);
                }
            }
        }
    }

    public bool IsLocked(Product prod)
    {
        // && binds tighter than ||: a null product is locked, and so is a product with rechargeTag
        // 4 that the player has recharged at least once.
        if (prod == null || prod.rechargeTag == 4 && PlayerManager.GetInstance().GetRechargeCount(prod.id) > 0) {
            return true;
        }
        return false;
    }
    public void BuyProduct(int productId)
    {
        // Purchases go ahead only while the Loading UI flag is set; otherwise the call does
        // nothing.
        if (!UIStat.HasAnyFlags((ulong)UIFlag.Loading)) {
            return;
        }

        Product prod = GetProductInfoById(productId);
        if (prod == null)
        {
            return;
        }

        // Product id 9 is refused when the player's MaskLV has the bit with value 32 set.
        if (prod.id == 9 && (PlayerManager.GetInstance().MaskLV & 32) != 0 ) {
            return;
        }

        // The order is a local OrderObject without an id, used only to produce the JSON handed to
        // the SDK. It is not added to the order cache.
        OrderObject order = new OrderObject(prod);
        lastPayTime = JDateTime.instance.nowTicks;
        SDKManager._doPay(order.jsonObject.ToString());
    }

    /// <summary>
    /// The callback id is checked only for emptiness; any non-empty id triggers a download of
    /// delivering orders.
    /// </summary>
    public void PayCallback(string callbackId)
    {
        if (string.IsNullOrEmpty(callbackId))
        {
            return;
        }

        DownloadOrdersWithState(com.elvitix.mo.message.OrderState.delivering);
    }

    /// <summary>
    /// Merges one server form into the cache and returns the cached order, or null for a null form
    /// or an empty order id.
    /// </summary>
    public OrderObject UpdateOrder(com.elvitix.mo.message.OrderForm form)
    {
        if (form == null || string.IsNullOrEmpty(form.orderId))
        {
            return null;
        }

        OrderObject order;
        if (_orderDic.TryGetValue(form.orderId, out order))
        { //id相同的order仅更新数据，填入缓存
            var prevState = order.state;
            order.Update(form);
            // stat_changed is raised only when the state actually changed, so a repeated identical
            // form does not reach the acknowledgement handler again.
            if (prevState != order.state)
            {
                callbackToolkit.NotifyCacheEvent((int)OrderNotify.stat_changed, order);
            }
        }
        else
        { //使用新的结构，记录，表示新的调用		
            // The order is cached before new_order is raised, so OnOrderStateChanged can find it
            // and remove it by id. The returned order stays usable after that removal.
            order = new OrderObject(form);
            _orderDic[order.orderId] = order;
            callbackToolkit.NotifyEvent((int)OrderNotify.new_order, order);
        }
        LogHelper.Log("update order to:" + order.jsonObject.ToString());
        return order;
    }

    //netMgr订单变化
    public void UpdateOrders(IList<com.elvitix.mo.message.OrderForm> forms)
    {
        if (forms == null || forms.Count == 0)
        {
            return;
        }

        for (int i = 0; i < forms.Count; ++i)
        {
            UpdateOrder(forms[i]);
        }

        // Set after all forms are merged. A null or empty list returns early and leaves the time
        // unchanged.
        lastUpdateStateTime = JDateTime.instance.nowTicks;
    }

    //事件将order从buffer中消除
    void OnOrderStateChanged(int type, object src, params object[] objs)
    {
        // Handler for new_order and stat_changed. It tries to acknowledge the order and removes it
        // from the cache only when an acknowledgement request was sent, so orders that are not
        // delivering stay cached.
        OrderObject order = src as OrderObject;
        if (order != null && order.Acknowledge())
        { //只有 确认时 才从cache中移除
            _orderDic.Remove(order.orderId);
        }
    }


    public OrderObject FindOrderById(string orderId)
    {
        OrderObject order;
        if (!string.IsNullOrEmpty(orderId) && _orderDic.TryGetValue(orderId, out order))
        {
            return order;
        }
        return null;
    }

    /// <summary>
    /// Returns a new list of the cached orders, never null. Filtering runs in reverse so that
    /// RemoveAt does not shift items not yet visited, and a null filter keeps all of them.
    /// </summary>
    public List<OrderObject> GetOrders(IFilter<OrderObject> filter)
    {

        List<OrderObject> list = new List<OrderObject>();
        list.AddRange(_orderDic.Values);

        if (filter != null)
        {
            for (int i = list.Count - 1; i >= 0; --i)
            {
                OrderObject order = list[i];
                if (!filter.FilterTarget(order))
                {
                    list.RemoveAt(i);
                }
            }
        }
        return list;
    }
}
