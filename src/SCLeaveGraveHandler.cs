/*
 * Handles the reply to leaving the boss fight. GraveManager.UpdateFightResult gets the scene's
 * isSelectGraveBoss flag and the packet, MainToolkit is notified, and a non-zero error is shown
 * last. The fight result is applied even when the reply carries an error.
 */
using ElviTix.Sociaty;
using UModule.Net;

/// <summary>
/// 离开Boss战
/// </summary>
public class SCLeaveGraveHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCLeaveGrave; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCLeaveGrave packet = data.p as com.elvitix.mo.message.SCLeaveGrave;
        GraveManager.instance.UpdateFightResult(DataManager.Instance.mSceneData.isSelectGraveBoss, packet);
        MainToolkit.s_instance.OnRecievedNetMsg(com.elvitix.mo.message.MessageID.SCLeaveGrave, packet.err_code, packet);
        if (packet.err_code != 0)
        {
            MsgCenter.ShowMessage(packet.err_code);
        }
    }
}
