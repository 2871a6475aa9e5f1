// Stand-in for the game's server: billing. There is no store here, so no order is ever paid:
// an order's state is always inactive (not paid) and acknowledging it delivers nothing.
namespace GameServer
{
    using com.elvitix.mo.message;

    public partial class Server
    {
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
