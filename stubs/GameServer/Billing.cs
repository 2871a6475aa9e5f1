// Stand-in for the game's server: billing. It lists the products the recharge window offers,
// but there is no store here, so no order is ever paid: an order's state is always inactive (not
// paid) and acknowledging it delivers nothing.
namespace GameServer
{
    using com.elvitix.mo.message;

    public partial class Server
    {
        /// <summary>
        /// The recharge products: id, price text, the diamonds they would give and the Dictionary
        /// ids of their name and description.
        /// </summary>
        public static readonly int[][] Products = { new int[] { 1, 6, 60, 240585, 240587 }, new int[] { 2, 30, 300, 240586, 240587 } };

        [Handles(MessageID.CSGetProductInfo)]
        private void GetProductInfo(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetProductInfo ret = Request.New<SCGetProductInfo>(MessageID.SCGetProductInfo);
            foreach (int[] product in Products)
            {
                ProductInfo info = Request.New<ProductInfo>(MessageID.ProductInfo);
                info.SetProductId(product[0]);
                info.SetGoods_price(product[1].ToString());
                info.SetGoods_type((int)PlayerAttType.player_diamond);
                info.SetGoods_amount(product[2]);
                info.productNameId = product[3];
                info.description = product[4];
                ret.AddProduct(info);
            }
            ret.retCode = 0;
            request.Reply(ret);
        }

        [Handles(MessageID.CSGetOrderState)]
        private void GetOrderState(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetOrderState ret = Request.New<SCGetOrderState>(MessageID.SCGetOrderState);
            ret.RetCode = 0;
            ret.OrderState = OrderState.inactive.ToString();
            request.Reply(ret);
        }

        [Handles(MessageID.CSAcknowledgeOrder)]
        private void AcknowledgeOrder(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSAcknowledgeOrder asked = request.Message<CSAcknowledgeOrder>();
            SCAcknowledgeOrder ret = Request.New<SCAcknowledgeOrder>(MessageID.SCAcknowledgeOrder);
            OrderForm order = Request.New<OrderForm>(MessageID.OrderForm);
            order.orderId = asked.OrderId;
            order.state = (int)OrderState.inactive;
            ret.orderForm = order;
            ret.retCode = 0;
            request.Reply(ret);
        }
    }
}
