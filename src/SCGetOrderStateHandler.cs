/*
 * When the order state returns success, sends a CSSyncAtt to the game server with opcode 10305.
 * The packet lists four player attribute ids, 1004 offset by 0, 3, 77 and 94. On error it shows
 * the message.
 */
using UnityEngine;

using UModule;
using UModule.Net;
using com.elvitix.mo.message;

public class SCGetOrderStateHandler: IPacketHandler
{
    public int GetOpcode()
    {
        return 10613;
    }
    
    public void Handle(Packet message)
    {
		var msg = message.Message as SCGetOrderState;

		if(msg.Error == (int)ErrorCode.Success)
		{
			CSSyncAtt packet = (CSSyncAtt)PacketDistributed.CreatePacket(MessageID.CSSyncAtt);
			packet.AddPlayerAttIDArray(1004 + 0);
			packet.AddPlayerAttIDArray(1004 + 3);
			packet.AddPlayerAttIDArray(1004 + 77);

			packet.AddPlayerAttIDArray(1004 + 94);

			NetworkManager.Instance.SendToGameServer(10305,packet );
		}
		else
		{
			MsgCenter.ShowMessage(msg.Error);
		}
    }
}
