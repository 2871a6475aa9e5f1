using UModule.Net;


/// <summary>
/// 游戏帧率统计
/// </summary>
public class SCRecordFPSHandler : IPacketHandler
{
	/// <summary>
	/// 游戏帧率统计消息号常量
	/// </summary>
	public int GetOpcode()
	{
		// Fixed opcode; the reply needs no handling.
		return 10138;
	}

	/// <summary>
	/// 统计游戏帧率
	/// </summary>
	/// <param name="pkt"></param>
	public void Handle(Packet pkt)
	{
	}
}
