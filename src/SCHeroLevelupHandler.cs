/*
 * Handles the server's hero level-up reply: any task data it carries goes to the task provider,
 * then the message and its result code are forwarded to the main toolkit.
 */
using UModule.Net;
using com.elvitix.mo.message;

public class SCHeroLevelupHandler : IPacketHandler
{
    public SCHeroLevelupHandler()
    {
    }
    
    public int GetOpcode()
    {
        return (int)MessageID.SCHeroLevelup;
    }
    
    public void Handle(Packet s)
    {
		SCHeroLevelup message = s.message as SCHeroLevelup ;
        
		if (message.taskDatasCount > 0)
        {
			TaskDataProvider.Instance.UpdateDatas(message.taskDatas);
        }

		MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCHeroLevelup, (uint)message.result, message);
    }
}
