/*
 * Handles the server reply to buying clear attempts. On success it deducts the coin price locally
 * and notifies PainkillManager. Every result is then forwarded to MainToolkit.
 */
using UModule.Net;

using com.elvitix.mo.message;

using UnityEngine;
using ElviTix.TableUtility;

/// <summary>
/// [S=>C] 购买清剿次数
/// </summary>
public class SCGetBuyClearNumHandler : IPacketHandler
{
    const int BUY_CLEAR_NUM_COST = 393;

    #region IPacketHandler 成员

    public int GetOpcode()
    {
        return (int)MessageID.SCBuyClearNum;
    }

    public void Handle(Packet packet)
    {
        SCBuyClearNum message = packet.Message as SCBuyClearNum;
        if (message.result == 0 && PainkillManager.GetInstance() != null)
        {
            PlayerManager player = PlayerManager.GetInstance();
            int numCost = TableManager.GetInstance().GetData<ConstDefinition>(BUY_CLEAR_NUM_COST).value;
            // The price comes from ConstDefinition row BUY_CLEAR_NUM_COST; for example, 500 coins
            // with a cost of 50 leaves 450. The value goes through int and back to MyInt.
            player.coin = (MyInt)((int)player.coin - numCost);
            PainkillManager.GetInstance().HandleGetBuyClearNum();
        }
        // Forwarded whatever the result, so failures also reach callers.
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCBuyClearNum, message.result, message);
    }

    #endregion
}
