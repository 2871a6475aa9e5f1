/*
 * Applies the server's answer about which region the player belongs to, keeping
 * GameDefines.belongRegionM and TableManager's region-separated tables in step. When the region is
 * first set, changes or is cleared, the data pool is released and the tables are rebuilt. Result 0
 * carries a region, -1 means none, and any other code is shown as an error.
 */
using UModule.Net;
using com.elvitix.mo.message;

public class SCGetRegionBelongInfoHandlers : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCGetRegionBelongInfo;
    }
    public void Handle(Packet pkt)
    {
        SCGetRegionBelongInfo msg = pkt.msg as SCGetRegionBelongInfo;
		int statusCode = 0;
		if (msg.result == 0)
		{
			if (GameDefines.belongRegionM == null)
			{
				GameDefines.belongRegionM = msg.reply;
                ElviTix.TableUtility.TableManager.GetInstance().ReleaseDataPool();
                ElviTix.TableUtility.TableManager.GetInstance().BuildRegionSeparateTable();
			}
			else if (GameDefines.belongRegionM.serverId != msg.reply.serverId)
			{
                ElviTix.TableUtility.TableManager.GetInstance().ReleaseDataPool();
				GameDefines.belongRegionM = msg.reply;
                ElviTix.TableUtility.TableManager.GetInstance().BuildRegionSeparateTable();
			}
		}
		else if (msg.result == -1)
		{
			if (GameDefines.belongRegionM != null)
			{
                ElviTix.TableUtility.TableManager.GetInstance().ReleaseDataPool();
				GameDefines.belongRegionM = null;
			}
            // On -1 the tables are rebuilt even when no region was stored before, with
            // belongRegionM left null.
            ElviTix.TableUtility.TableManager.GetInstance().BuildRegionSeparateTable();
		}
		else
		{
			// Only this branch reports a nonzero status to listeners; -1 is passed on as 0, just
			// like a success.
			statusCode = msg.result;
			MsgCenter.ShowMessage(msg.result);
		}
		MainToolkit.instance.OnRecievedNetMsg(MessageID.SCGetRegionBelongInfo, statusCode, msg);
    }
}
