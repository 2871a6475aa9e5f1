/*
 * Applies each attribute change from a successful pet evolution reply to the player. A failure is
 * only logged as an error, not shown, and the result always reaches MainToolkit.
 */
using UModule.Net;
using com.elvitix.mo.message;

public class SCPetComposeRetHandlers : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCPetComposeRet;
    }

    public void Handle(Packet pkt)
    {
		SCPetComposeRet msg = pkt.msg as SCPetComposeRet;
		if (msg.result == 0)
		{
			for (int j = 0; j < msg.atts.Count; j++)
			{
				AttStruct attInfo = msg.atts[j];
			    HeroToolkit.SetPlayerAttribute(attInfo, false);
			}
		}
		else
		{
			string info = string.Format("宠物进化失败(error:{0})", msg.result);
            LogManager.GetInstance().LogError("Net:<< "+info,LogManager.ModuleFilter.Default,null);
		}
		MainToolkit.instance.OnRecievedNetMsg(MessageID.SCPetComposeRet, msg.result, msg);
	}
}
